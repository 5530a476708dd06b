/*
 * Holds MasterAudio custom event names as compile-time constants, so callers such as
 * MasterAudio.FireCustomEvent(SoundEvents.levelWon) share one spelling instead of repeating
 * literals.
 */
using UnityEngine;

/// <summary>
/// Centralized string reference collection for MasterAudio Events
/// </summary>
public class SoundEvents : MonoBehaviour 
{
	/// <summary>
	/// Each value must exactly match a custom event name set up in MasterAudio, because the string
	/// itself is what gets looked up. Renaming a constant only touches code, but changing its value
	/// breaks the match with the event.
	/// </summary>
	public const string zombieVoices = "ZombieVoices";
	public const string weaponSwitchTwoHanded = "WeaponSwitchTwoHanded";
	public const string weaponSwitchDual = "WeaponSwitchDual";
	public const string zombieBulletHits = "ZombieBulletHits";
	public const string oh = "OH";
	public const string th = "TH";
	public const string melee = "Melee";
	public const string armorDamage = "ArmorDamage";
	public const string armorDeath = "ArmorDeath";
	public const string shieldDamage = "ShieldDamage";
	public const string shieldDeath = "ShieldDeath";
	public const string doctoreAttack = "DoctoreAttack";
	public const string enemyDeath = "EnemyDeath";
	public const string wallHit = "WallHit";
	public const string crystalDamage = "CrystalDamage";
	public const string crystalDeath = "CrystalDeath";
	public const string potDeath = "PotDeath";
	public const string potDamage = "PotDamage";
	public const string bombZombieExplosion = "BombZombieExplosion";
	public const string moneyPickUp = "MoneyPickUp";
	public const string healthPickUp = "HealthPickUp";
	public const string skillLevelUp = "SkillLevelUp";
	public const string weaponLevelUp = "WeaponLevelUp";
	public const string weaponMkLevelUp = "WeaponMkLevelUp";
	/// <summary>
	/// Fired by BossDoor.EnablePortal when the boss portal opens.
	/// </summary>
	public const string levelWon = "LevelWon";
	public const string bossWakeUp = "BossWakeUp";
	public const string bossDeath = "BossDeath";
	public const string bossMeleeAttack = "BossMeleeAttack";
	public const string bossRangedAttack = "BossRangedAttack";
	public const string bossGrowl = "BossGrowl";
	public const string bossPreRangedAttack = "BossPreRangedAttack";
	public const string bossBulletExp = "BossBulletExp";
	public const string doctoreBulletHit = "DoctoreBulletHit";
}
