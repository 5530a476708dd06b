using UnityEngine;
using System.Collections;



public class BossTrex : Boss
{
	public float shieldRechargeTimer;				// Timer to measure time elapsed since shield dead.

	public float shieldRechargeTime = 5;			// Time it takes for the shield to recharge.

	public float attackDelay = 2;					// Time between fire events for ranged attack.

	public int numberOfRangedShots = 3;				// How many shots to perform before ending the attack.

	public Transform meleeRange;					// The height range in which the player is at melee range.

	public float bulletOffsetRandomRange = .3f;		// Offset range for the projectiles.

	public float meleeAttackEffectsDelay;			// Delay for the player to be hit by the melee attack.

	public int randomGrowlChance = 2;				// The chance in percentage, from 0 to 10, to random growl when hurt.

	public float deathParticleDelay=1;				// This float will take the amount of time in seconds for the particle to spawn.
	public float deathTrembleDelay = 1;             // Delay for the spawn trembling prcoess
	public float wakeUpEffectsDelay = 2;			// This float is the time required for the particle and shaking to active after appearing

	public float damageEffectsWait = .1f;			// This float tweaks how long Dharl will 'flash' on a hit.
	public float damageEffectsBlink = .1f;			// This float tweaks the timing when un-transparenting the sprite.

	public float wakeUpShakeDecay = 1;				// Decay in amount of time for the wakeUp shake.
	public float wakeUpShakeIntensity = 2;			// Intensity of shake for the wakeUp shake.

	public float growlShakeDecay = 1;				// Decay in amount of time for the random growl shake.
	public float growlShakeIntensity = 2;			// Intensity of shake for the the random growl shake.

	public float rangedShakeDecay = 1;				// Decay in amount of time for when firing the ranged attack.
	public float rangedShakeIntensity = 1;			// Intensity of shake when firing the ranged attack.

	public float meleeShakeDecay = 1;				// Decay in amount of time for when swinging the melee attack.
	public float meleeShakeIntensity = 1;			// Intensity of shake when swinging the melee attack.

	public float deathGrowlShakeDecay = 1;			// Decay in amount of time when the T-Rex is dying (to create suspense).
	public float deathGrowlShakeIntensity = 2;		// Intensity in amount of shake when the T-Rex is dying.

	public float deathTrembleShakeDecay = 1;        // Decay in amount of time when trembling during the large shake before the death.
	public float deathTrembleShakeIntensity = 1;    // Intensity of shake duing tremble.

	public float deathExplosionShakeDecay = 1;		// Decay in amount of time when the T-Rex is dead.
	public float deathExplosionShakeIntensity = 1;  // Intensity when the T-Rex is dead.

	public Projectile bullet;						// Projectile to be used as the bullet.
	public Transform bulletSpawnPoint;				// This has the spawning location for the bullet.

	public ParticleSystem shieldDeathParticle;		// Particle effects when the T-Rex's shield is dead.

	public SpriteRenderer shieldTex;				// The actual rendered shield sprite.
	public SpriteRenderer shieldInvincible;			// When the shield is invincible, the shield current texture is enabled.
	public Animator shieldAnim;						// Animator for the shield.

	public Transform meleePoint1;					// Hit radius calculation coordinate #1.
	public Transform meleePoint2;					// Hit radius calculation coordinate #2.
	public LayerMask meleeLayerMask;				// Melee attack will hit only these layers.
	public ParticleSystem meleeAttackParticle;		// Particle effects when the melee attack hits the target.

	public ParticleSystem rangedChannelingParticle;	// Channeling particle.
	public ParticleSystem rangedShootParticle;		// Ranged attack particles when firing.

	public ParticleSystem bossDeathParticle;		// Particle effect played when the boss dies.

	protected DamageEffect.DamageEffectScript damageEffects;	// Reference so we can read the blinking effect of the sprite.

	/// <summary>
	/// Starts at -6 so FiringDelayTimer sees a value below -5 on its first call and loads
	/// attackDelay; any value at or above -5 would skip that load and the first cooldown would run
	/// from this number instead.
	/// </summary>
	private float attackTimer = -6;						// The timer which counts the time between each fire event.
	private bool attackInProgress;						// Bool flag for attacking.

	private bool shieldSet;								// To check whether the shield is set or not.

	private int shootCounter;							// Shot counter.

	private bool isSleeping =true;						// This is to allow him to sleep initially until the sequence is completed before doing the attack sequence.

	private bool isDead;								// Is t he T-Rex dead?

	private bool isRangedAttackInProgress;				// Is ranged attack in progress at the moment?

	private CameraShake camShake;						// Reference to CameraShake.

	// Use this for initialization
	void Start ()
	{
		InitVars();

		damageEffects = GetComponent<DamageEffect.DamageEffectScript>();

		RiseAndShine();

		camShake = gameManager.cameraGame.GetComponent<CameraShake>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( !isDead )
		{
			curState = anim.GetCurrentAnimatorStateInfo(0);
	
		    // Shoot is not called anywhere in this class, so the counter only grows when Shoot is
		    // called from outside, presumably by an animation event. Once it reaches
		    // numberOfRangedShots the stance ends and the count starts again from zero.
		    if ( shootCounter >= numberOfRangedShots)
		    {
		        shootCounter = 0;							// Reset counter.

		        anim.SetTrigger(hash.endShootingTrigger);	// End ranged stance.
		    }

			// Runs once, the first time the animator reaches idle after the wake-up sequence.
			// Until then isSleeping blocks every attack and the invincible shield sprite stays on.
			if ( !shieldSet && curState.nameHash == hash.idleState )
			{
				shieldSet = true;							// This is to set the shield.

				shieldInvincible.gameObject.SetActive(false);// Disable the invincible shield sprite.

				shieldTex.gameObject.SetActive(true);		// Enable the shield sprite.

				isSleeping = false;							// Tell update that he's done sleeping.
			}
			
			// Both attacks are chosen only when no attack is running and the boss is awake. In
			// every other frame the cooldown timer advances, and that includes the sleeping
			// frames.
			if ( !attackInProgress && !isSleeping )				// If boss is not sleeping at the moment..
			{
				if ( IsPlayerInMeleeRange() )
				{
					// Melee can cut into the ranged stance as well as idle. MeleeAttack clears the
					// ranged flag and stops channeling so the stance is left cleanly.
					if ( curState.nameHash == hash.idleState || curState.nameHash == hash.rangedState )		// And if the player is in melee range.
						MeleeAttack();									// Start melee attack.
				}
				else												// If player not in melee range..
				{
					RangedAttack();										// Start ranged attack.
				}
			}
			else												// If there is an attack in progress, start the attack delay timer.
			{
				FiringDelayTimer();
			}


			// The recharge timer only runs while the shield is at zero or below. RestoreShield
			// resets it, so with shieldRechargeTime 5 the shield returns about 5 seconds after it
			// breaks.
			if ( currentShield <= 0 )							// If shield is dead..
			{
				if ( shieldRechargeTimer >= shieldRechargeTime)	// If the timer is bigger than the shield recharge time then it is time to recharge
				{
					RestoreShield();							// Restore shield.
				}
				else											// Else if the timer is not yet bigger, then start to calculate.
				{
					shieldRechargeTimer += Time.deltaTime;
				}
			}

		}
	}

	private void RestoreShield()
	{
		if ( isDead ) return;

	    currentShield = GetBaseShield();

	    shieldRechargeTimer = 0;
	        
	    shieldTex.gameObject.SetActive(true);
	}

	private void MeleeAttack()
	{
		if ( isDead ) return;

		isRangedAttackInProgress = false;

		if ( rangedChannelingParticle.isPlaying )	// Stop channeling particle.
			rangedChannelingParticle.Stop();
	    
		anim.SetTrigger(hash.meleeTrigger);			// Do melee attack animation.

		MasterAudio.FireCustomEvent("BossMeleeAttack");

		StartCoroutine(MeleeAttackEffects(meleeAttackEffectsDelay));

        attackInProgress = true;					// Tell Update that the boss is attacking.
	}

	IEnumerator MeleeAttackEffects(float _delay)
    {
		yield return new WaitForSeconds(_delay);	// Wait for delay before playing particles, this also causes prep time.

		// The hit box is the axis-aligned rectangle spanned by the two points, and it is sampled
		// once after the delay. Only the first collider found is checked, so another layer-mask
		// collider inside the box can hide the player.
		Collider2D _collider = Physics2D.OverlapArea (meleePoint1.position, meleePoint2.position, meleeLayerMask);	// Calculate hit into collider.
	    
	    if ( _collider != null && _collider.tag == "Player" )	// If the collider hits the player..
		{
			_collider.gameObject.GetComponent<Player>().Hurt(GetMeleeDamage());				// Hurt the player.

			// While the particle is still playing from an earlier hit, the damage still applies
			// but the particle and the shake are skipped.
			if ( !meleeAttackParticle.isPlaying )						// If the particle is not yet playing..
			{
				meleeAttackParticle.Play();								// Play.

				camShake.Shake(meleeShakeIntensity, meleeShakeDecay);	// Shake on every hit.s
			}
		}
    }

	private void RangedAttack()
	{
		// The ranged flag stays set from the idle trigger until Shoot, a melee attack or a shield
		// break clears it. That keeps a second channel from starting while the current one is
		// charging.
		if ( isDead || isRangedAttackInProgress ) return;

		if (curState.nameHash == hash.idleState)	// If the boss is idling and player not in melee range..
	    {
	        anim.SetTrigger(hash.rangedTrigger);	// Start ranged attack stance.
	            
			rangedChannelingParticle.Play();

			MasterAudio.FireCustomEvent("BossPreRangedAttack");

			isRangedAttackInProgress = true;		// Tell Update that the boss is getting ready to fire.

	        attackInProgress = true;				// Tell Update that the boss is attacking.
	    }
	}

	private void Shoot()
	{
		if ( isDead ) return;

		MasterAudio.FireCustomEvent("BossRangedAttack");

		rangedShootParticle.Play(); // Play particle.
	        
		// Each shot lands at a random point inside a circle of radius bulletOffsetRandomRange
		// around the spawn point. With 0.3 the offset is never more than 0.3 units.
		Vector2 _offSet = Random.insideUnitCircle * bulletOffsetRandomRange;	// Create random vector2 in the range designated.
	        
	        
		Vector3 _spawnOffset = new Vector3(_offSet.x, _offSet.y, 0);		// Convert vector2 to to vector3 and apply random offset.
	        
		
		Projectile _bullet = Instantiate(bullet, bulletSpawnPoint.position + _spawnOffset, Quaternion.identity) as Projectile; // Spawn the projectile.

		_bullet.bulletDamage = GetBaseRangedDamage();							// Set the damage.

		shootCounter++;															// Increase attack counter.
	        
		camShake.Shake(rangedShakeIntensity, rangedShakeDecay);					// Camera Shake.

		isRangedAttackInProgress = false;										// Tell update ranged attack is done.
	}
	
	public void FiringDelayTimer()
    {
		if ( isDead ) return;

		// Any value below -5 is the "idle" sentinel. The first call after an attack starts loads
		// attackDelay, and after that the timer counts down once per frame.
		if ( attackTimer < -5 )														// This means they've attacked and just begun the attack delay..
			attackTimer = attackDelay;												// So set the timer to delay the next attack.
			    
		if ( attackTimer >= 0 )
			attackTimer -= Time.deltaTime;										// Then increase the timer for the next attack.
		else if ( attackTimer < 0  )												// If the timer is reset, the dharl is free to do another type of attack.
		{
			attackInProgress = false;												// Set bool for attack, to be able to attack again.

			attackTimer = -6;														// Reset attack timer to tell when the attack has been done and still resetting the shoot delay.
		}
    }

	void RiseAndShine()
	{ 
		anim.SetTrigger(hash.wakeUpTrigger);	// The trex's awakening sequence..
            
		StartCoroutine(RiseAndShineEffects(wakeUpEffectsDelay));	// Play the effects after small delay.
	}

    IEnumerator RiseAndShineEffects(float _delay)
    {
		yield return new WaitForSeconds(_delay);			// Wait for effect start.

		MasterAudio.FireCustomEvent("BossWakeUp");

		camShake.Shake(wakeUpShakeIntensity, wakeUpShakeDecay);		// Shake.
    }

	public override void Hurt(int _damage)
	{
		if ( isDead ) return;

		// Damage during the wake-up animation is ignored completely, including any shield loss.
		if ( currentHealth <= 0 || curState.nameHash == hash.wakeUpState )	// If the boss is dead or still waking up, then don't proceed to hurt.
		    return;
	    
		// The damage from one hit is applied to the shield and, if that breaks the shield, its
		// overflow to health. For example, a shield of 3 hit for 5 goes to -2 and health loses 2.
		if ( currentShield > 0 )											// If the shield is not yet dead, play shield effects.
	    {
	        currentShield -= _damage;										// Calculate damages and subtract shield HP.

	        FreezeTime.get.StartTimeFreeze(0f, 0.01f, 0);					// Freeze time to make shots feel more impactful.
	        
			shieldAnim.SetTrigger(hash.hitTrigger);							// Play shield hurt animation.
	            
			if ( currentShield <= 0 )										// If shield just died..
	        {
	            shieldDeathParticle.Play();									// Play particle.

				shieldTex.gameObject.SetActive(false);						// Disable the shield sprite on death.

				anim.SetTrigger(hash.StunTrigger);							// Trex does a tantrum.

		        isRangedAttackInProgress = false;							// Stop firing any bullets.

				_damage = -currentShield;									// Only the overflow reaches health.
	        }
	    }

		if ( currentShield <= 0 && currentHealth > 0 )						// If the shield is dead, the boss is still alive..
	    {
			damageEffects.Blink(damageEffectsWait,damageEffectsBlink);		// Blink.

			currentHealth -= _damage;										// Remove HP.

			FreezeTime.get.StartTimeFreeze(0f,0.01f,0);						// Freeze that bish.

	        if ( curState.nameHash == hash.stunnedState )					// If the T-Rex is stunned..
	        {
				anim.SetTrigger(hash.hitStunnedTrigger);					// Hit stun animation.
	        }
			else															// Or if he's not stunned.
	        {
				anim.SetTrigger(hash.hitTrigger);							// Play hurt animation.
	        } 
	    }
	    
	    if ( currentHealth <= 0 )
	    {
			Death();
	    }
	    else
	    {
		    // Random.Range(0, 10) returns 0 to 9. With randomGrowlChance 2 the growl fires on
		    // values 8 and 9, so a 2-in-10 chance; 0 never fires and 10 always does.
		    if ( Random.Range(0, 10 ) >= 10- randomGrowlChance )						// If the health is not yet dead, random shake to scare player!
		    {
				camShake.Shake(growlShakeIntensity, growlShakeDecay);

				MasterAudio.FireCustomEvent("BossGrowl");
		    }
	    }
	}

	public void HurtShield(int _damage)
	{
		if ( isDead ) return;

		currentShield -= _damage;
	}

	void Death()
	{
		if ( isDead)
			return;

		camShake.Shake(deathGrowlShakeIntensity, deathGrowlShakeDecay);		// Camera shake for a minute before death.

		anim.SetTrigger (hash.deathTrigger);

		MasterAudio.FireCustomEvent("BossDeath");

		// Set after the death shake and trigger but before the coroutines start. Every other
		// method returns early from here on, so Death runs only once.
		isDead = true;

		StartCoroutine(DeathParticle(deathParticleDelay));					// Particle spawn for suspense before death animation.

		StartCoroutine(DeathTrembleDelay(deathTrembleDelay));				// Tremble the screen before the large shake upon death.
    }


	IEnumerator DeathTrembleDelay(float _delay)
	{
		yield return new WaitForSeconds(_delay);

		camShake.Shake(deathTrembleShakeIntensity, deathTrembleShakeDecay); // Trembling for suspense.
	}

	IEnumerator DeathParticle(float _delay)						// Script for one of the death sequences at the end of Dharl Fight.
    {
		yield return new WaitForSeconds(_delay);				// Wait for _delay before playing particle effects.

		camShake.Shake(deathExplosionShakeIntensity, deathExplosionShakeDecay);  // Camera shake.

		// Detached first because the boss object is deactivated at the end of this coroutine,
		// which would otherwise also disable the spawner and its spawning.
		soulSpawner.transform.parent = null;					// Detach from parent.
		soulSpawner.StartSpawning( GetSoulsToSpawn(), soulRandomOffestPercent, true );	// Spawn souls.

		// Detached for the same reason so the particle keeps playing after the boss is disabled.
		// The z of 3 is the depth this scene relies on to draw it in front.
		bossDeathParticle.transform.SetParent(null);			// Detach from parent.
		bossDeathParticle.transform.position = new Vector3(bossDeathParticle.transform.position.x, bossDeathParticle.transform.position.y, 3);		// Set the particle depth to be infront of T-Rex.
		bossDeathParticle.Play();								// Play death particle.

		bossDoor.EnablePortal();								// Play introduction sequence for door unlocking.

        // Deactivating the object also stops this object's remaining coroutines.
        gameObject.SetActive(false);							// Disable sprite.
    }

	private bool IsPlayerInMeleeRange()
	{
		Transform _char = gameManager.currentPlayerChar.transform;	// Reference to player character.
	    
		// The melee zone lies between meleeRange's x and the boss's x, so it only works on the
		// side where meleeRange sits to the left of the boss. Vertically it runs from 2 units
		// below meleeRange to 2 units above the boss.
		if ( _char.position.x > meleeRange.position.x)				// If the player character is within the melee range..
	    {
			if ( _char.position.x < transform.position.x )			// Player is not directly in the way.
	        {
				if ( _char.position.y > meleeRange.position.y - 2 )	// And also not too high or low relative to the boss.
	            {
					if ( _char.position.y < transform.position.y + 2)
	                {
						return true;								// Return true for melee attack.
	                }
	            }
	        }
	    }

		return false;												// Else return false.
	}
}
