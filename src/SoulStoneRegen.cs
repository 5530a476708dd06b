using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// A crystal whose health and last-touch time are saved in PlayerPrefs under keys built from
/// uniqueName. Its health regrows with real UTC time, including while the game is closed.
/// uniqueName must differ between stones, or they share saves.
/// </summary>
public class SoulStoneRegen : SoulStone
{
	public string uniqueName;								// unique identifier for this soul stone - used for saving and loading.
	public float minutesToRegrow = 60.0f;					// amount of time it will take for this object to regain its full health.
	string lastTimeString;									// what was the last time this game object was directly touched (as a string - for saving and loading).
	string timeString;										// name of the playerpref string variable to use for the previous variable.
	string healthString;									// name of the playerpref string variable to use for the savedHealth variable.
	DateTime lastTime;										// what was the last time this game object was directly touched (as DateTime).
	TimeSpan timePassed;									// how much time has passed since the last time this game object has been touched - should be UTC time based (accounts for offline time).
	int savedHealth;

	void Awake()
	{
		//set up strings
		timeString = "SoulStone" + uniqueName + "Time";
		healthString = "SoulStone" + uniqueName + "Health";

		//if no prefs are present, make new prefs
		if (!PlayerPrefs.HasKey (timeString))
			PlayerPrefs.SetString (timeString, DateTime.UtcNow.ToString (CultureInfo.InvariantCulture));

		//load string and convert to DateTime
		lastTimeString = PlayerPrefs.GetString (timeString);
		// Written and read in the invariant culture, so a change of the device's culture keeps it.
		lastTime = DateTime.Parse (lastTimeString, CultureInfo.InvariantCulture);

		//if we havent set up the health, set it as its current health
		if(!PlayerPrefs.HasKey(healthString))
			PlayerPrefs.SetInt (healthString, health);

		//get save healt for this soul stone
		savedHealth = PlayerPrefs.GetInt(healthString);

		//calculate new health and apply from last touch to now - save it
		currentHealth = CalculateHealthRegen ();
		// Saved on load only once full: a floored partial point saved with a fresh time would be
		// lost. Regrowth is otherwise measured from the last hit.
		if (currentHealth >= health)
			SaveSoulStone (currentHealth);
		
		// Init runs after currentHealth is loaded, so the sprite and collider reflect the regrown
		// health rather than full health.
		Init ();
	}

	// Automatically sort visual by its associated percent - so you can put the stats in any order you want in the inspector.
	protected override void Init()
	{
		System.Array.Sort (visualPerDamagePercent, 
		                   delegate(EnemyEnviromentDamageStats _stats1, EnemyEnviromentDamageStats _stats2) 
		                   {
			return _stats1.healthPercent.CompareTo(_stats2.healthPercent);
		}
		);

		// Unlike the base Init, this does not reset currentHealth, so the loaded value is kept.
		SetSprite ();

		//if we are down on health, disable colliders
		if (currentHealth <= 0)
			collider2D.enabled = false;
	}

	// How much health this particular soul stone should have right now - calculated over how much time has passed since the last time this object was touched.
	int CalculateHealthRegen()
	{
		//get time now
		DateTime timeNow = DateTime.UtcNow;

		//see how much time has passed based on UTC for both timeNow and last time
		timePassed = timeNow.Subtract (lastTime);
		// A negative value means the clock is now earlier than the saved time. Health is then left
		// as saved instead of shrinking.
		float minutesPassed = (float)timePassed.TotalMinutes;

		//abort if player is set to past
		if (minutesPassed < 0)
			return savedHealth;

		//how much health should be gained in this time
		float percentGained = minutesPassed * 100.0f / minutesToRegrow;	// how much percent should have passed based on passed minutes and how much minutes it should take to refill.	
		// Example: 10 max health, 60 minutes to regrow, 30 minutes passed and 3 saved gives 50%
		// gained, so 3 + 5 = 8.
		float healthGained = savedHealth + (health * percentGained) / 100.0f;

		//don't exceed max health
		if (healthGained > health)
			healthGained = health;

		// The value is capped at max health, then floored, so a partial point is lost until the
		// next full one.
		return Mathf.FloorToInt(healthGained);
	}

	// How to save this particular soul stone.
	void SaveSoulStone(int _health)
	{
		PlayerPrefs.SetString (timeString, DateTime.UtcNow.ToString (CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt (healthString, _health);
	}
	
	//spawn souls and die
	public override void Hurt(int _damage)
	{
		//play particle effect for impact
		if (damageParticle != null)
			damageParticle.Play();

		currentHealth -= 1;
		// Saved before the visuals and death handling, so the hit persists even if later steps
		// throw.
		SaveSoulStone (currentHealth);

		//update visuals
		SetSprite ();

		//spawn souls
		soulSpawner.StartSpawning (GetSouls (), soulsAddedPerWorldLevel, false);

		if (currentHealth <= 0)
		{
			MasterAudio.FireCustomEvent("CrystalDeath");
			Death ();
		}
		else {
			MasterAudio.FireCustomEvent("CrystalDamage");
		}
	}

	void Update()
	{
	}
}
