/*
 * A door between worlds whose locks open one per available key. Progress and the key count are
 * kept in PlayerPrefs under per-world names. Start restores the locks already opened. Update then
 * spends one stored key per frame on the next lock until all locks are open, and then removes the
 * door collider.
 */
using UnityEngine;

public class WorldChangeDoor : MonoBehaviour {

    public WORLD world;
    public Collider2D doorCollider;
    public GameObject[] locks;

    private int locksOpen;
    private string lockNumberString;
    private HashIDs hash;
    private string keysString;
    private bool isPlayerInTrigger;

	void Start ()
    {
        lockNumberString = "World" + world.ToString() + "Locks";
        keysString = "World" + world.ToString() + "Keys";

        if (PlayerPrefs.HasKey(lockNumberString))
        {
            locksOpen = PlayerPrefs.GetInt(lockNumberString);
        }
        else
        {
            // locksOpen is still 0 here, so a world seen for the first time starts with no locks
            // opened.
            PlayerPrefs.SetInt(lockNumberString, locksOpen);
        }

        if(!PlayerPrefs.HasKey(keysString))
        {
            PlayerPrefs.SetInt(keysString, 0);
        }

        if (locksOpen > 0)
        {
            for (int i = 0; i < locksOpen; i++)
            {
                locks[i].SetActive(false);
            }

            if(locksOpen >= locks.Length)
            {
                doorCollider.gameObject.SetActive(false);
            }
        }
	}

    // Update is called once per frame
    void Update()
    {
        // This is checked before the key count, so a fully opened door never spends further keys.
        if (locksOpen >= locks.Length)
        {
            doorCollider.gameObject.SetActive(false);
            isPlayerInTrigger = false;
        }
        else if (PlayerPrefs.GetInt(keysString) >= 1)
        {
            OpenLock();
        }
    }

    private void OpenLock()
    {
        locks[locksOpen].SetActive(false);
        locksOpen++;
        PlayerPrefs.SetInt(lockNumberString, locksOpen);
        PlayerPrefs.SetInt(keysString, PlayerPrefs.GetInt(keysString) - 1);
        if(locksOpen >= locks.Length)
        {
            doorCollider.gameObject.SetActive(false);
        }
    }
}
