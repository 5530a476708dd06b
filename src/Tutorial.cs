/*
 * At Awake, shows either the PC or the mobile tutorial graphics according to the device set in the
 * inspector, and hides the other. Any other device value leaves both unchanged.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public DEVICE device;

    public GameObject pcGraphics;
    public GameObject MobileGraphics;
// Use this for initialization
	void Awake () {
        if(device == DEVICE.pc)
        {
            SetVisible(MobileGraphics, false);
            SetVisible(pcGraphics, true);
        }
        else if (device == DEVICE.mobile)
        {
            SetVisible(MobileGraphics, true);
            SetVisible(pcGraphics, false);

        }

	}

    private void SetVisible(GameObject _Object,bool _visible)
    {
        _Object.SetActive(_visible);
    }
}
