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
}
