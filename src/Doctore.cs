using UnityEngine;
using System.Collections;

public class Doctore : Enemy
{
	public Transform[] teleportPoints;				// points for Doctore to teleport to
	public ParticleSystem attackParticle;			// Particle effect when attacking
	public ParticleSystem teleportEnterParticle;	// Particle when teleporting in
	public ParticleSystem teleportExitParticle;		// Particle when teleporting out

	public GameObject head;							// For me to track lol.

	public Collider2D trigger;						// Reference to enemy's invurenablity trigger.

	[Header("Doctore Settings")]
	public int maxHitsBeforeTeleport = 2;
	public float secsBeforeTeleport = 4;			// Time before Doctore teleports
	public float tpHeightOffset = 1;				// Height above	teleport point so Doctore doesn't fall into ground.
	
	public float attack1Delay = 2.08f;			// Attack delays for attacks
	public float attack2Delay = 1.45f;
	public float attack3Delay = 2.15f;
	
	public float teleportEnterDelay = 1;		// Delay for entering and exiting times when teleporting
	public float teleportExitDelay = 1;

    /// <summary>
    /// -1 means no teleport has happened yet, so every point is a candidate. After the first
    /// teleport the previous point is left out.
    /// </summary>
    int currentTP = -1;                         // stores last teleport point (so Doctore doesn't spawn in the same position)
	int hitCounter;								// Counter for number of times hit
	float teleportTimer;						// Timer for number of seconds count before teleport
	bool teleportInProgress;					// Is a teleport happening?
	
	// Use this for initialization
	void Start ()
	{		
		InitVars();						// Initialize all starting variables
	}
	
	// Use this for physics (called before Update())
	void FixedUpdate()
	{
        if (!IsEnemySafeToDisable())
        {
            TeleportController();       // Teleport if necessary
            PlayerDetector();           // Detect if player is close to aggro
            TriggerDetector();          // Detect whether to turn around
            AggroControl();             // Control aggro of enemy
            HorizontalAxisControl();    // Apply velocity based on axix of enemy
            SoundControl();             // Play sounds (if any)
		
			AOEAttackController();		// This is for where Doctore can fire from a distance but only using AOE
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This runs controller for Doctore based on current frame
		curState = anim.GetCurrentAnimatorStateInfo(0);

        if (!IsEnemySafeToDisable())
        {
            DamageControl();        // Control hurting and death
			
			anim.enabled = true;
			
			// If  Doctore is visible and in combat, he will stay alert until he is fought.
			if ( renderer.IsVisibleFrom(gameManager.cameraGame) && aggroTimer > 0 )
			{
				aggroTimer = alertTime;
			}
        }
		else
		{
			anim.enabled = false;
		}
	}
	
	void AOEAttackController()
	{
		// Only use AOE attacks if Doctore can't see the player.
		if ( aggroTimer >0 && !teleportInProgress && !IsPlayerInSight() )
		{
			RangeCombat();		// Attacking code re-used from enemy's "RangeCombat".
		}
	}
	
	void TeleportController()
	{
		// If is in battle (aggro), use teleporting.
		if (aggroTimer > 0)
		{
			// If Doctore is hit too many times or the teleport timer expires, he will teleport.
			if ( hitCounter > maxHitsBeforeTeleport && curState.nameHash == hash.idleState && !teleportInProgress )
			{
				StartTeleporting();
			}
			// Teleports also happen if the teleport timer expires before player can kick his butt.
			// It's a last resort escape route.
			if ( teleportTimer > secsBeforeTeleport && curState.nameHash == hash.idleState)
			{
				if ( !teleportInProgress )
				{
					StartTeleporting();
				}
			}
			else
			{
				teleportTimer += Time.deltaTime; 
			}
		}
		else	// Reset teleport parameters if aggro is not active.
		{
			TeleportReset();
		}
	}
	
	void StartTeleporting()
	{
		teleportInProgress = true;	// bool to flag that teleportation is currently happening
		
		// If Doctore is alerted and it's time to teleport.

        TeleportReset();
		
		Transform[] possibleTPs;							// new array of desination transforms for teleport
		
		// The candidate array is one shorter than teleportPoints once a point has been used. With
		// only one teleport point it becomes empty and the indexing below fails; the logic needs
		// at least two points.
		if (currentTP == -1)								// If currentTP is -1, the teleportPoints array is kept the same.
			possibleTPs = new Transform[teleportPoints.Length];

		else												// If the currentTP is not -1, the current teleport point is then removed from the array to prevent spawning into the same point.
			possibleTPs = new Transform[teleportPoints.Length-1];
		
		int j = 0;											// Initialise counter to transform the Transform[] array
		
		for (int i = 0; i < teleportPoints.Length; i++)		// Go through entire Transform[] array and create a new array of teleport points.
		{
			if ( i != currentTP )							// Check if i (counter) is not equal to currentTP..
			{
				possibleTPs[j] = teleportPoints[i];			// If true, then the current tp, i is added to the new array.
				j++;										// ensures all the tp added to the new array are pushed up one.
			}
		}
		
		int index = Random.Range(0, possibleTPs.Length);	// Randomly select a number from the array of teleport points

		Transform destTransform = possibleTPs[index];		// Destination transform for Doctore.
		
		// The index is found by reference match. If the same Transform appears twice in
		// teleportPoints, the last matching index is stored.
		for (int i = 0; i < teleportPoints.Length; i++)		// Goes through all the possible teleporting points.
		{
			if ( teleportPoints[i] == destTransform )		// Checks which one of the teleportpoints in all possible ones matches the one that was chosen from the possible ones.
			{
				currentTP = i;								// currentTP is used to store the last teleport point, so that Doctore doesn't appear in the same place.
			}
		}
		
		Vector3 destVector = new Vector3(destTransform.position.x, (destTransform.position.y+tpHeightOffset), destTransform.position.z);	// create destination variable for teleport which adds a height offset so that Doctore doesn't spawn underground.

        StartCoroutine(Teleport(destVector));								// Coroutine to handle teleporting
	}
	
	IEnumerator Teleport(Vector3 _Destination) // Handle teleporting by change position of dude
	{ 
		// Enter teleport
		Instantiate(teleportEnterParticle, transform.position, Quaternion.identity);	// Teleport particle
		
		// The position moves while the enemy is hidden. The second particle then marks the
		// arrival, and the enemy reappears 0.3 seconds after it.
		SetInvisible(true);	

		transform.position = _Destination;

		// Exit teleport
		yield return new WaitForSeconds(teleportEnterDelay);	// Wait for delay before adding additional particle effect 

		Instantiate(teleportExitParticle, _Destination, Quaternion.identity);		// Teleport particle deploys at new location.

		yield return new WaitForSeconds(.3f);	// Wait for delay before enabling sprite at new location.

		SetInvisible(false);

		teleportInProgress = false; 			// teleport is done, reset bool.
	}
	
	void SetInvisible(bool _Invisible)			// Method used for turning Doctore on and off.
	{
		Renderer [] _renderers = GetComponentsInChildren<Renderer>();
            
		if ( _Invisible )												// If the dude's supposed to turn invisible..
		{
			for ( int i = 0; i < _renderers.Length; i++ )				// For each individual renderer in children..
			{
				_renderers[i].enabled = false;							// Disable.
			}

			collider2D.enabled = false;									// Disable collider first.
			
			trigger.enabled = false;									// Disable trigger reference.

			shieldTex.enabled = false;									// Disable shield.

			healthBarComponent.Hide(true);								// Hide health bar.
		}
		else															// If the dude is supposed to turn to visible..
		{
			for ( int i = 0; i < _renderers.Length; i++ )				// For each individual renderer in children.
			{
				_renderers[i].enabled = true;							// Enable.
			}

			healthBarComponent.Hide(true);								// Ensure health bar is hidden first
			healthBarComponent.Hide(false);								// Restore health bar visibility

			collider2D.enabled = true;									// Enable collider.

			trigger.enabled = true;

			shieldTex.enabled = true;									// Enable shield.
		}
	}
	
	void TeleportReset() // Method to reset variables related to teleporting
	{
		teleportTimer = 0;
		
		hitCounter = 0;
	}
	
	protected override void RangeCombat()
	{
		// Count down to shoot again.
		if (rangedAttackInProgress)
		{
			// This only runs when AOEAttackController calls it, which requires aggro and the
			// player being out of sight. Within that, the cooldown has to finish before another
			// attack can start.
			FiringDelayTimer(WEAPONTYPE.oneHanded, ref rangedAttackInProgress, ref rangedFiringDelayTime);
		}
        
		// Can fire using ranged attacks if player is not in melee range and aggro timer > 0.
		if (rangedAttackEnabled && !teleportInProgress && !rangedAttackInProgress)
		{
			int _numAttackType = ChooseDoctoreAttackType(); // First choose attack type

			anim.SetInteger(hash.rangedAnimID, _numAttackType); // Controls attack type for fly ranged
			anim.SetTrigger(hash.rangedTrigger);				// Start ranged attack anim.
			
			// Spawn in effects and create weapon
			StartCoroutine( Attack( rangedWeapon.GetComponent<DoctoreWeapon>(), _numAttackType) );
		
			rangedAttackInProgress = true;						// Ranged attack is now in progress, needs to fire delay cool down
		}
	}
	
	IEnumerator Attack(DoctoreWeapon _weapon, int _attackType)
	{
		// Delay handling for each attack type
		float _delay = 0;
		
		// Any attack type other than 0 to 2 gets no charge-up delay and fires immediately.
		switch (_attackType)
		{
		case 0:
			_delay = attack1Delay;
			break;
		case 1:
			_delay = attack2Delay;
			break;
		case 2:
			_delay = attack3Delay;
			break;
		}
		
		yield return new WaitForSeconds(_delay);	// Wait for delay before playing particles, this also creates charge up time for weapon
		
		attackParticle.Play();
		
		MasterAudio.FireCustomEvent("DoctoreAttack");

		_weapon.DoctoreAttack(_attackType, dir);	// Pass object receiver type for handling, attack type for attack and dir for accuracy
	}
	
	int ChooseDoctoreAttackType()
	{
		// Melee range is checked first, so a player who is both close and visible gets attack type
		// 0.
		if ( playerInMeleeRange )
			return 0;		// Attack type for melee attack
		else if ( IsPlayerInSight() )
			return 1;		// Attack type for accurate shot at player
		else
			return 2;		// Attack type for multiple shots after player when not in sight
	}

    void OnDestroy()
    {
        // If in survivalMode and there are enemies left, detect how many and count down.
        if (survivalMode && GameObject.FindWithTag("SurvivalManager") != null)
            GameObject.FindWithTag("SurvivalManager").GetComponent<SurvivalManager>().EnemyDied();
    }
	
	public override void Hurt(int _damage)
	{
		base.Hurt(_damage);			// Handle core hurt function first
		
		// The counter increases after base.Hurt runs, so it also counts hits that the base
		// handling may ignore. TeleportReset sets it back to zero.
		hitCounter++;
	}
	
	public override void Death()
	{
        // The parent must have a DestroyOnDemand component. Destruction is scheduled 0.1 seconds
        // later, so base.Death still runs on the live object first.
        transform.parent.GetComponent<DestroyOnDemand>().DestroyMe(0.1f);		// Destroy enemy		
		base.Death();												// Handle core death function
	}
}
