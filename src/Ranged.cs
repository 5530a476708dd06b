/*
 * Ranged weapons that fire projectiles and can also strike in close combat. Setup picks a level
 * and fills the magazine. Shoot then spends one bullet, can shake the camera, plays the muzzle
 * flashes of the current mk skin on the firing side, and launches a projectile that carries the
 * level's damage. weaponLevel indexes weaponStatsPerLevel and cameraShakeSettings directly, while
 * GetWeaponMK maps the same level to an mkStatsPerLevel entry.
 */
using UnityEngine;

[System.Serializable] public struct CameraShakeSettings
{
	public float cameraShakeIntensity;
	public float cameraShakeDecay;
}

public enum BULLETCOLDETECTIONTYPE
{
	OnTriggerEnter,
	LargeRay,
	SmallRays,
}

public enum RANGEDTYPE
{
	pistol = 0,
	rifle = 1,
}

public class Ranged : Weapon
{
	/// <summary>
	/// Indexed by weaponLevel, not by mk, so it needs one entry per level whenever shake is on.
	/// </summary>
	public CameraShakeSettings[] cameraShakeSettings;
	public RANGEDTYPE rangedType;
	public GameObject projectile;
	public bool enableCameraShake = true;
	public float bulletSpeed =  20f;

	public float cQCAttackDelay = 1.0f;
	
	
	/// <summary>
	/// Finds gameManager early, because Shoot and MeleeDamage both use it.
	/// </summary>
	void Awake(){
		Init();
	}
	
	/// <summary>
	/// The level is set before the reload, because the magazine size comes from that level's mk.
	/// </summary>
	public void Setup(int _level){
		weaponLevel = _level;
		ReloadMagazine();
	}


	public virtual void Shoot(DIRECTION _dir){


			// The count can go below zero here, because refilling is left to CheckForReload.
			currentAmmountOfBullets --;
		
			GameObject tempProjectile =  null;

			if(enableCameraShake == true)
				gameManager.cameraGame.GetComponent<CameraShake> ().Shake(cameraShakeSettings[weaponLevel].cameraShakeIntensity,cameraShakeSettings[weaponLevel].cameraShakeDecay);

			if(_dir == DIRECTION.left){
				for(int i = 0; i < mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashL.Length;i++){
					mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashL[i].Play();
				}
			}
			//Play MuzzleFlash
			if(_dir == DIRECTION.right){
				for(int i = 0; i < mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashR.Length;i++){
					mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashR[i].Play();
				}
			}

			if(_dir == DIRECTION.left)
			{
				// Left shots are turned 180° about z and move at -bulletSpeed on x, while right
				// shots keep no rotation and move at +bulletSpeed.
				tempProjectile = Instantiate(projectile,mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.spawnPoint.position,Quaternion.Euler(new Vector3(0,0,180))) as GameObject;
				tempProjectile.GetComponent<Rigidbody2D>().velocity = new Vector2(-bulletSpeed,0);
			}
			
			if(_dir == DIRECTION.right)
			{
				tempProjectile = Instantiate(projectile,mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.spawnPoint.position,Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
				tempProjectile.GetComponent<Rigidbody2D>().velocity = new Vector2(bulletSpeed,0);
			}

			Projectile tempProjectileScript = tempProjectile.GetComponent<Projectile>();

			// The projectile receives the level's base damage and a link back to this weapon.
			tempProjectileScript.SetWeaponBaseDamage(GetDamage());

			tempProjectileScript.parentWeapon = this;
		
	}
	
	/// <summary>
	/// Enemies take a fifth of GetDamage by integer division, so 23 becomes 4, while environment
	/// objects and bosses take 1. After a hit, the skin's collider is switched off so that one
	/// strike lands only once. Other tags are ignored.
	/// </summary>
	public override void MeleeDamage(Collider2D _Other){
		if(_Other.tag =="Enemy"){
			
			Enemy enemy = _Other.GetComponent<Enemy>();
			
			enemy.CQCHURT(GetDamage() / 5,0);
			gameManager.hudManager.ShowEnemyBar(enemy);

			mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.gameObject.collider2D.enabled = false;
		}else if(_Other.tag =="EnemyEnvironment"){
			_Other.GetComponent<EnemyEnvironment>().Hurt(1);
			mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.gameObject.collider2D.enabled = false;
		}else if(_Other.tag =="Boss"){
			Boss boss = _Other.GetComponent<Boss>();
			gameManager.hudManager.ShowEnemyBar(boss);
			boss.Hurt(1);
			mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.gameObject.collider2D.enabled = false;
		}
	}
	
	public int GetDamage(){
		// Damage Calculation
		
		return weaponStatsPerLevel[weaponLevel].baseDamagePerLevel;
	}
	
	public void CheckForReload(){
		if(currentAmmountOfBullets <= 0)
			ReloadMagazine();
	}
	
	public void ReloadMagazine(){
		currentAmmountOfBullets = mkStatsPerLevel[GetWeaponMK(weaponLevel)].magazineSize;
	}
	
	public float GetCurrentFiringRate(){
		//Calculate Reload time
		if(currentAmmountOfBullets <= 0)
			return weaponStatsPerLevel[weaponLevel].firingRate + mkStatsPerLevel[GetWeaponMK(weaponLevel)].reloadTime;
		else
			return weaponStatsPerLevel[weaponLevel].firingRate;
	}
}
