/*
 * Adds smoke to Ranged shots. If the current mk is listed in mksToShowSmokeParticle, smoke for the
 * firing side appears at the first left muzzle flash, turned ±90° about y, before the normal shot
 * runs.
 */
using UnityEngine;

public class RangedSmoke : Ranged 
{
	public ParticleSystem smokeParticleL;
	public ParticleSystem smokeParticleR;

	public int[] mksToShowSmokeParticle;
	
	public override void Shoot(DIRECTION _dir){
		
		// Every matching entry spawns its own smoke, so an mk listed twice spawns smoke twice.
		for(int i=0; i< mksToShowSmokeParticle.Length;i++){
			if(GetWeaponMK(weaponLevel) == mksToShowSmokeParticle[i]){
				
				if(_dir == DIRECTION.left)
					GameObject.Instantiate(smokeParticleL,mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashL[0].transform.position,Quaternion.Euler(new Vector3(0f,-90f,0f)));
				
				if(_dir == DIRECTION.right)
					GameObject.Instantiate(smokeParticleR,mkStatsPerLevel[GetWeaponMK(weaponLevel)].mkWeaponSkin.muzzleFlashL[0].transform.position,Quaternion.Euler(new Vector3(0f,90f,0f)));
			
				
					
			}
		}
		base.Shoot(_dir);
	}
}
