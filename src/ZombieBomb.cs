using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy that explodes a set delay after the player comes within its box-shaped trigger area.
/// </summary>
public class ZombieBomb : Enemy
{
	public float bombRadius = 2.0f;							// how big is the bombs radius - used in explosion testing.	
	public float bombAttackDelay = 2.0f;					// how long should this object take to explode (after being activated).
	public int bombDamage = 100;							// how much damage does this object explode with.
	public int bombDamageIncreasePerLevel = 10;				// how much damage will be added onto the damage per level.
	public LayerMask bombLayerMask;							// which layers should receive the blast.
	public int bombBoundx = 5;								// how close the player needs to be - along x axis of bomb - for it to activate (conditions must be met along y axis too).
	public int bombBoundY = 2;								// how close the player needs to be - along y axis of bomb - for it to activate (conditions must be met along x axis too).
	public CameraShakeSettings cameraShakeSettings;			// adjust how and if this object should shake the camera on explosion.
	/// <summary>
	/// Set when the countdown starts so Update does not start a second DelayedDeath coroutine while
	/// the first is waiting.
	/// </summary>
	bool boomInProgress = false;							// is we already exploding.
	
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

			//check to see if we should explode
			if(aggroTimer > 0 && !boomInProgress && ShouldWeBlowUp())
				StartCoroutine (DelayedDeath());
		}
		else {
			//disable anim
			anim.enabled = false;
		}
	}

	//how much damage to cause
	public int GetBombDamage()
	{
		// Levels 0 and 1 get the base damage only. Level 3 gives 100 + 10 * 3 = 130.
		if (level > 1)
			return bombDamage + (bombDamageIncreasePerLevel * level);

		return bombDamage;
	}

	//whether we should exlode based on location of this object and player
	public bool ShouldWeBlowUp()
	{
		// The trigger is a box of half-width bombBoundx and half-height bombBoundY, separate from
		// bombRadius, which sets the blast area.
		Transform playerTransform = gameManager.currentPlayerChar.transform;

		//X Axis
		bool withinBoundX = false;
		//ifplayer is hiding on left behind this object - or if righ - by exact bomb radii
		if (playerTransform.position.x < this.transform.position.x && playerTransform.position.x > this.transform.position.x - bombBoundx)
			withinBoundX = true;
		else if (playerTransform.position.x > this.transform.position.x && playerTransform.position.x < this.transform.position.x + bombBoundx)
			withinBoundX = true;

		//Y Axis
		if (!withinBoundX)
			return false;

		//player is on top or bottom
		bool withinBoundY = false;
		//if player is above or below this object - within the bomb's y bound
		if (playerTransform.position.y > this.transform.position.y && playerTransform.position.y < this.transform.position.y + bombBoundY)
			withinBoundY = true;
		else if (playerTransform.position.y < this.transform.position.y && playerTransform.position.y > this.transform.position.y - bombBoundY)
			withinBoundY = true;
		
		if (!withinBoundY)
			return false;
		//are we currently not stunned
		if (stunned)
			return false;

		return true;
	}

	void OnDestroy()
	{
		if (survivalMode) {
			if(GameObject.FindWithTag("SurvivalManager") != null)
				GameObject.FindWithTag("SurvivalManager").GetComponent<SurvivalManager>().EnemyDied();
		}
	}
	
	// Die a few seconds after calling this method
	public IEnumerator DelayedDeath()
	{
		// Set before waiting so later frames see the countdown as already running.
		boomInProgress = true;
		yield return new WaitForSeconds (bombAttackDelay);
		// Death runs after the delay even if the player has left the area.
		Death ();
	}

	//add bomb effects and overwrite playerdeath
	public override void Death()
	{		
		//explosion sound effects
		MasterAudio.FireCustomEvent ("BombZombieExplosion");
		
		//test for bomb radius
		Collider2D [] victims;
		
		Vector2 explosionPos = new Vector2 (transform.position.x, transform.position.y);
		
		// Only colliders on bombLayerMask with a z-depth between -2 and 2 are returned.
		victims = Physics2D.OverlapCircleAll (explosionPos, bombRadius, bombLayerMask, -2f, 2f);
		
		//apply effect to each victim found
		for (int i = 0; i < victims.Length; i++) 
		{			
			//apply to player
			if(victims[i].tag == "Player")
				victims[i].gameObject.GetComponent<Player>().Hurt(GetBombDamage());
			
			//apply to enemies
			if(victims[i].tag == "Enemy" && victims[i].gameObject != this.gameObject)
				victims[i].gameObject.GetComponent<Enemy>().Hurt(GetBombDamage());
		}

		// base.Death runs after the blast, so victims are hurt while this object's state is still
		// intact.
		base.Death ();

		//add camera shake
		gameManager.cameraGame.GetComponent<CameraShake>().Shake (cameraShakeSettings.cameraShakeIntensity, cameraShakeSettings.cameraShakeDecay);
	}
}
