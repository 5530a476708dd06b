using UnityEngine;

public class WeaponSkin : MonoBehaviour 
{
	public Transform spawnPoint;
	/// <summary>
	/// RangedSmoke also spawns smoke at the first left flash.
	/// </summary>
	public ParticleSystem[] muzzleFlashL;
	public ParticleSystem[] muzzleFlashR;
	public GameObject swordTrail;
	public Weapon parent;

	// The skin's collider, switched on by the close-combat events, hands what it touches to its weapon.
	void OnTriggerEnter2D(Collider2D _other)
	{
		parent.MeleeDamage(_other);
	}
}
