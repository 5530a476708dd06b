using UnityEngine;

/// <summary>
/// World state stores helpful information/data for the world we are currently playing in
/// this class gets missions per world etc from level loader
/// </summary>
public class WorldState : MonoBehaviour
{
	/// <summary>
	/// Points to the most recently awoken WorldState and is null before any Awake runs.
	/// </summary>
	public static WorldState get;

	public int worldCompletionLevel;

	public MissionsPerWorld[] activeWorlds;

	void Awake()
	{
		get = this;
		//check if the player prefs already stored a world completion value (our highest progress in terms of completing bosses)
		if(PlayerPrefs.HasKey("WorldCompletionLevel"))
		{
			// A saved value overrides the inspector value. The inspector only seeds the first run.
			worldCompletionLevel = PlayerPrefs.GetInt("WorldCompletionLevel");
		}
		else
		{
			// we store the current world completion level
			PlayerPrefs.SetInt("WorldCompletionLevel", worldCompletionLevel);
		}
	}

	public int GetWorldCompletionLevel()
	{
		// worldCompletionLevel 1 with a world value of 2 gives 2.
		// note that world 1 has the value 1 so we don't need +1
		return worldCompletionLevel + (int)GameManager.get.world - 1;
	}

	public void UpgradeWorld()
	{
		worldCompletionLevel++;

		PlayerPrefs.SetInt("WorldCompletionLevel", worldCompletionLevel);

		//delete all keys of old missions so they can be recollected
		for(int i = 0; i < activeWorlds.Length; i++)
		{
			//delete world keys
			string worldKeys = "World" + activeWorlds[i].world.ToString() + "Keys";
			PlayerPrefs.DeleteKey(worldKeys);

			//delete world locks
			string worldLocks = "World" + activeWorlds[i].world.ToString() + "Locks";
			PlayerPrefs.DeleteKey(worldLocks);

			//delete all levels inside
			for(int j = 0; j < activeWorlds[i].numberOfMissions; j++)
			{
				// The key is the world value, then "00", then the 1-based mission index. World 2,
				// mission 3 gives "2003Keys" and "2003"; mission 12 gives "20012".
				string missionKeys = ((int)activeWorlds[i].world).ToString() + "00" + (j + 1).ToString() + "Keys";
				PlayerPrefs.DeleteKey(missionKeys);

				string missionCompletion = ((int)activeWorlds[i].world).ToString() + "00" + (j + 1).ToString();
				PlayerPrefs.DeleteKey(missionCompletion);
			}
		}
		Application.LoadLevel("MainMenu");
	}

}
