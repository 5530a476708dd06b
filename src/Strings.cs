/*
 * Shared string constants referenced instead of literals; a value used as a lookup key must stay
 * unchanged, since anything stored or matched under the old spelling would no longer be found.
 */
using UnityEngine;

/// <summary>
/// Centralized string reference collection, so typos can be avoided.
/// </summary>
public class Strings : MonoBehaviour
{
	public const string xP = "XP";
	public const string lVl = "LVL";
	public const string currentMelee = "currentMelee";
	public const string currentOneHanded = "currentOneHanded";
	public const string currentTwoHanded = "currentTwoHanded";
	public const string souls = "Souls";
	public const string locks = "Locks";
	public const string keys = "Keys";
	public const string playerStat = "PlayerStat";
	public const string soulStone = "SoulStone";
	public const string health = "Health";
	public const string time = "Time";
}
