/*
 * A collectible key, tracked per level in PlayerPrefs. Collecting it sets the level's flag and
 * adds one to the world's key total. If the level already holds its key, the key is destroyed at
 * Awake.
 */
using UnityEngine;

public class WorldKey : MonoBehaviour {

    public WORLD world;

    private string worldKeysString;
    private string keyString;

	void Awake ()
    {
        worldKeysString = "World" + world.ToString() + "Keys";
        keyString = Application.loadedLevelName + "Keys";

        if (!PlayerPrefs.HasKey(keyString))
        {
            PlayerPrefs.SetInt(keyString, 0);
        }

        // A flag of 1 means this level's key was already given, whether by this key or by
        // NextLevelTrigger.
        if (PlayerPrefs.GetInt(keyString) == 1)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            GiveKey();
        }
    }

    private void GiveKey()
    {
        PlayerPrefs.SetInt(keyString, 1);
        PlayerPrefs.SetInt(worldKeysString, PlayerPrefs.GetInt(worldKeysString) + 1);
        Destroy(gameObject);
    }

}
