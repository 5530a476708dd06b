using UnityEngine;

/// <summary>
/// Centralized string reference collection for unity Layers.
/// </summary>
public class Layers : MonoBehaviour
{
	/// <summary>
	/// Each value must exactly match a layer name defined in the project.
	/// </summary>
	public const string collidable = "Collidable";
	public const string player = "Player";
	public const string enemy = "Enemy";
	public const string enemyStunned = "EnemyStunned";
	public const string survivalBase = "SurvivalBase";
}
