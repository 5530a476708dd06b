/*
 * Shared enums and inspector-serializable structs used across gameplay, weapons, enemies, bosses,
 * controls and survival waves. Most are plain data holders with no behaviour. Some enums carry
 * explicit values that other code relies on: DIRECTION uses -1 and 1, and WORLD starts at 1 rather
 * than 0.
 */
using UnityEngine;

public enum PLAYERCHARS
{
	washington
}

public enum PLAYERSTAT{
	health,melee,pistol,rifle
}

public enum MELEEWEAPONS{
	saber,knightSword,katana
}

public enum ONEHANDEDWEAPONS{
	pistol
}

public enum TWOHANDEDWEAPONS{
	rifle
}


/// <summary>
/// Values start at 1, so casting 0 to WORLD gives no named member.
/// </summary>
public enum WORLD{
	boston = 1, darkfrontier = 2, inferno = 3
}

[System.Serializable] public struct MissionsPerWorld{
	public WORLD world;
	public int numberOfMissions;
}

public enum MELEETYPE
{
	sword,axe
}

public enum DIRECTION
{
	/// <summary>
	/// Ranged reads left as a negative x velocity and right as a positive one, so the values match
	/// the sign of travel.
	/// </summary>
	left = -1,
	right = 1
}

public enum MODE
{
	twohanded,	// equals 0
	dual		// equals 1
}

public enum FIRINGMODE
{
	single,auto,charge,melee
}

[System.Serializable] public struct JumpStrength
{
	public float firingTime;
	public float strength;
}

[System.Serializable] public struct EnemyEnviromentDamageStats
{
	public Sprite visualSprite;
	public int healthPercent;
}

[System.Serializable]
public struct FreezeTimeVars
{
	public float freezeScale;
	public float freezeDuration;
	public float delay;
}

// Boss
[System.Serializable] public struct BossData{
	public int meleeDamage;
	public int rangedDamage;
	public int shield;
	public int health;
	public int armor;
	public int soulsDropped;
}

// ENEMY
public enum TEXTCOLOR{
	active,inActive
}

[System.Serializable] public struct EnemyData{
	public int health;
	public int armor;
	public int shield;
	public int meleeDamage;
	public int rangedDamage;
	public int soulsDropped;
}

[System.Serializable] public struct PlayerStats{
	public int health;
	public int cost;
}
//Controls
public enum DEVICE{pc,mobile}

public enum Controls
{
	movement,rotation,jump,melee,oneHanded,twoHanded
}

//Survival
[System.Serializable] public struct WaveEnemyData{
	/// <summary>
	/// A reference to an Enemy, paired with the wave numbers this entry uses.
	/// </summary>
	public Enemy enemy;
	public int minWaveToAppearOn;
	public int increaseLvlEveryXWave;
}

public enum SURVIVALFEEDBACK{
	waveStart,waveEnd,gameWon,gameLost,gameStart
}
