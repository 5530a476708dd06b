/*
 * Shows a world-space prompt, with optional mission and cost text, that follows a given transform.
 * Awake points the follower at the main camera and hides the prompt; SetTarget shows it, retargets
 * it and fills the labels.
 */
using UnityEngine;

public class UseGUI : MonoBehaviour {

	public GameObject container;
	public UILabel missionText;
	public GameObject cost;
	public UILabel costText;
	public Color textColorActive;
	public Color textColorInActive;
	private UIFollowTargetWVSZ uiFollow;
	
	void Awake () {
		uiFollow = gameObject.GetComponent<UIFollowTargetWVSZ>();
		uiFollow.target = Camera.main.transform;
		HideGUI();
	}
	
	public void HideGUI () {
		container.SetActive(false);
	}
	
	public void ShowGUI () {
		container.SetActive(true);
	}
	
	public void SetTarget ( Transform _target, string _costText = null, string _missionText = null, TEXTCOLOR _textColor = TEXTCOLOR.active ) {
		ShowGUI();
		
		// sets the target of the GUI to follow
		uiFollow.target = _target;
		
		// cost is only shown when a cost text is given
		if (_costText != null) {
			costText.text = _costText;
			cost.SetActive(true);
		}
		else  {
			cost.SetActive(false);
		}
		
		if (_missionText != null)
			missionText.text = _missionText;
		else {
			// Without mission text the label is set to a single space, which clears any earlier
			// text.
			missionText.text = " ";
		}
		
		// TEXTCOLOR values other than these two leave the cost color as it was.
		switch ( _textColor ) 
		{
			case TEXTCOLOR.active:
			costText.color = textColorActive;
			break;
			case TEXTCOLOR.inActive:
			costText.color = textColorInActive;
			break;
		}
	}
	
}
