using UnityEngine;

public class ZombieCounter : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// Logs once at start the enemy count and the total souls they would spawn.
		Enemy[] enemys = FindObjectsOfType(typeof(Enemy)) as Enemy[];

		int soulsToSpawn = 0;

		foreach(Enemy enemy in enemys){
			soulsToSpawn += enemy.GetSoulsToSpawn();
		}


		Debug.Log(enemys.Length.ToString() + "money" + soulsToSpawn.ToString());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
