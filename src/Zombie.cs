/*
 * Enemy whose controls, movement and attacks run only while IsEnemySafeToDisable returns false;
 * otherwise its Animator is disabled.
 */
using UnityEngine;

public class Zombie : Enemy
{
	void Start ()
	{
		InitVars ();
	}

	void FixedUpdate ()
	{
		if (!IsEnemySafeToDisable())
			Controlers ();
	}
	
	void Update ()
	{
		//anim
		curState = anim.GetCurrentAnimatorStateInfo (0);
		
		if (!IsEnemySafeToDisable()) {
			//movements
			MovementControl();
			//attacks
			DamageControl();
			//enable anim
			anim.enabled = true;
		}
		else {
			//disable anim
			anim.enabled = false;
		}
	}

	void OnDestroy()
	{
		// Survival mode counts deaths through the tagged SurvivalManager; the null check skips
		// this when none exists.
		if (survivalMode) {
			if(GameObject.FindWithTag("SurvivalManager") != null)
				GameObject.FindWithTag("SurvivalManager").GetComponent<SurvivalManager>().EnemyDied();
		}
	}
}
