/*
 * Unity tag names as constants. Each value must equal a tag defined in the project, because checks
 * such as BossDoor's _other.tag == Tags.player are plain string equality.
 */
using UnityEngine;

/// <summary>
/// Centralized string reference collection for unity tags.
/// </summary>
public class Tags : MonoBehaviour
{
	public const string enemy = "Enemy";
	public const string enemyTrigger = "EnemyTrigger";
	public const string meleeRoot = "MeleeRoot";
	public const string oneHandedRoot = "OneHandedRoot";
	public const string twoHandedRoot = "TwoHandedRoot";
	/// <summary>
	/// Matches the "GameController" literal that BossDoor and BackgroundParallaxAlt pass to
	/// FindWithTag.
	/// </summary>
	public const string gameController = "GameController";
	public const string player = "Player";
	public const string enemyEnvironment = "EnemyEnvironment";
	public const string boss = "Boss";
	public const string survivalManager = "SurvivalManager";
	public const string survivalBase = "SurvivalBase";
	public const string ignoreDamageEffects = "IgnoreDamageEffects";
	public const string weapon = "Weapon";
	public const string meleeTrail = "MeleeTrail";
}
