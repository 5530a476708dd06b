/*
 * Drives a 2D enemy: Controlers reads its surroundings through line casts and a foot point check,
 * sets flags for walls, pits, blocking allies and the player in reach, and from them starts
 * attacks, aggro and turns. MovementControl then turns those flags into speed, position and
 * animator floats. InitVars must run first, because it fills the manager, animator and hash
 * references and creates the damage text and ranged weapon that later calls use. Damage enters
 * through Hurt, CQCHURT, StartBleeding and SlowDown. It is taken from shield, then armor, then
 * health, and ends in Death, which detaches effects and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
	//Settings that change per instance
	//public
	[Header("Common Settings")]
	[Tooltip("You can change this poor zombies name, you have that power... but you're still all singing, all dancing crap of the world!")]
	public string enemyName = "Zombie";
	/// <summary>
	/// The Range attribute only limits the Inspector; InitVars adds world progress on top, so the
	/// level read by the stat getters can exceed 10.
	/// </summary>
	[Range(1, 10)]
	public int level = 1;
	public bool meleeAttackEnabled = true;
	public bool rangedAttackEnabled;
	public bool hasArmor;
	public bool hasShield;
	/// <summary>
	/// Passed to SoulSpawner.StartSpawning on death together with the count from GetSoulsToSpawn.
	/// </summary>
	public int soulRandomOffestPercent = 5;
	/// <summary>
	/// Base stats; the Get* methods add statIncreasePerLevel times level to these once level is
	/// above 1.
	/// </summary>
	public EnemyData statsPerLevel;
	public EnemyData statIncreasePerLevel;

	/// <summary>
	/// Percent chance checked in HealthDrop; the roll is 0 to 99 compared with &lt;=, so 40 passes
	/// on 41 of the 100 values.
	/// </summary>
	public int healthDropChance = 40;
	public int healthDropAmmount = 15;
	public int healthDropRndPercentAdd = 15;

	[Header("Advanced Settings")]
	public DIRECTION startingDirection = DIRECTION.right;
	[Tooltip("If true will not collide with other enemies, also Yo mama is Fat")]
	public bool canRunThroughEnemies;

	/// <summary>
	/// Levels added per world completion level in InitVars: completion 2 with stepping 10 turns
	/// level 1 into 21.
	/// </summary>
	public int levelStepping = 10;
	public float speedDampTime;

	[Header("P3rRS0n@||ItY C0иTrOL P_N_L START")]
	public float meleeAttackDelay = 1f;
	public float rangedAttackDelay = 1f;
	/// <summary>
	/// The three speeds are targets that currentHSpeedG eases toward in MovementControl, not values
	/// it takes at once.
	/// </summary>
	public float hSpeedG = 5f;
	public float aggroHSpeedG = 12f;
	public float slowHSpeedG = 3f;
	/// <summary>
	/// While aggroed the enemy sprints for aggroRunDuration seconds, then walks for aggroRunCD
	/// seconds before sprinting again; with 2 and 4 the cycle is 6 seconds.
	/// </summary>
	public float aggroRunDuration = 2f;
	public float aggroRunCD = 4f;
	/// <summary>
	/// Seconds of aggro given each time the player is seen, a hit lands, or a blocked ally calls
	/// MaxOutAggro.
	/// </summary>
	public float alertTime = 3f;
	public bool canStun = true;
	/// <summary>
	/// Percent chance for CQCHURT; the roll uses &lt;=, so 10 stuns on 11 of the 100 values.
	/// </summary>
	public int stunChance = 10;
	public float stunnedTime = 4f;

	public GameObject weapon;
	public GameObject[] heads;
	public GameObject rangedRoot;
	public Transform feetRayStart;
	public Transform feetRayEnd;
	public Transform lineOfSightRayStart;
	public Transform lineOfSightRayEnd;
	public Transform FeetRayTriggerEnd;
	public Transform damageTextRoot;
	public LayerMask TriggerLayers;
	public ParticleSystem deathParticle;
	public ParticleSystem shieldDeathParticle;
	public ParticleSystem armorDeathParticle;
	public ParticleSystem meleeAttackParticle;
	public ParticleSystem loseBodyPartsParticle;
	public GameObject stunParticle;
	public SoulSpawner soulSpawner;
	public SoulSpawner healthSpawner;
	public ParticleSystem bloodL;
	public ParticleSystem bloodR;
	
	[Header("P3rRS0n@||ItY C0иTrOL P_N_L END")]
	public float bleedDelay = .2f;
	
	public float damageEffectsWait = 0.1f;
	public float damageEffectsBlink = 0.1f;
	private float currentHSpeedG = 5f;
	/// <summary>
	/// Hurt plays the body-part particle when a 0 to 99 roll is above 100 minus this, so 25 passes
	/// on the values 76 to 99.
	/// </summary>
	public int boneHitParticleChance = 25;
	
	[Header("Master Settings")]
	public DIRECTION defaultDirection = DIRECTION.right;
	/// <summary>
	/// Half-width and half-height in world units of the box around the player outside which
	/// IsEnemySafeToDisable can return true.
	/// </summary>
	public int boundx = 15;
	public int boundy = 9;
	public Color damageTextColor = Color.white;
	public float damageTextStayDelay = 1.0f;
	public bool shouldSwitchHands = true;

	public HealthBar healthBarComponent;
	public HUDText damageText;

	public Collider2D meleeCollider;
	public SpriteRenderer[] meleeHands;
	public SpriteRenderer[] rangedHands;
	public SpriteRenderer armorBodyTex;
	public SpriteRenderer armorHeadTex;
	public SpriteRenderer shieldTex;
	public Animator shieldAnim;

	//hidden
	[HideInInspector]public bool survivalMode;
	
	//Hidden Variables
	protected Animator anim;
	protected AnimatorStateInfo curState;
	protected HashIDs hash;
	protected GameManager gameManager;
	public enum zombieHands{
		melee,ranged
	}
	
	protected int   horizontalAxis;
	
	protected bool  playerInMeleeRange;
	
	/// <summary>
	/// Anything below -5 is the idle value FiringDelayTimer replaces with the weapon delay on the
	/// next attack.
	/// </summary>
	protected float meleeFiringDelayTime = -6f;
	protected float rangedFiringDelayTime = -6f;
	protected float aggroTimer;
	protected bool  forceAggroCountdown;
	protected bool  enemyInFrontDuringAggro;
	
	protected bool  meleeAttackInProgress;
	protected bool  rangedAttackInProgress;
	
	protected bool  pathEndPitfall;
	protected bool  pathEndWall;
	protected Ranged rangedWeapon;
	protected bool  inRangedShootingMode;
	
	protected float flipDelay = 0.1f;
	protected float flipTimer;
	
	protected float stunnedTimer;
	
	protected float aggroRunDurationTimer;
	protected float aggroRunWaitTimer;
	protected bool  aggroRunBool;
	
	protected float slowRunWaitTimer;
	protected bool  slowRunBool;

	protected bool  isBleeding;
	protected float bleedTimer;
	protected int   bleedCounter;
	protected float bleedDelayCounter;
	
	/// <summary>
	/// Seconds the damage text stays visible; MovementControl hides it once the value drops below
	/// zero and parks it at -201, so it is hidden only once until StartDamageText sets 5 again.
	/// </summary>
	protected float damageTextTimer = 1f;
	
	protected int   bleedDamage;
	
	//FX scripts
	protected DamageEffect.DamageEffectScript damageEffects;
	
	//Variables needed by other scripts
	[HideInInspector] public int currentHealth;
	[HideInInspector] public int currentArmor;
	[HideInInspector] public int currentShield;
	[HideInInspector] public bool stunned;
	
	//real protected:
	protected UIFollowTarget damageTextFollow;
	/// <summary>
	/// Its integer value is copied into horizontalAxis and used as the factor of horizontal
	/// movement.
	/// </summary>
	protected DIRECTION dir;
	private bool pathEndTimerBool;
	
	protected void InitVars(){
		//get ref to FX scripts
		damageEffects = GetComponent<DamageEffect.DamageEffectScript>();
		
		// Progress scaling happens once here, before the Get* calls below, which all read level.
		level += WorldState.get.GetWorldCompletionLevel()*levelStepping;
		
		dir = defaultDirection;
		// SetUpDamageText and the player position checks need gameManager, so it is set before
		// them.
		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
		horizontalAxis = (int)dir;
		
		// Shield and armor start at zero when disabled, which lets Hurt fall through to health and
		// lets StartBleeding apply.
		currentHealth = GetHealth();
		
		if(hasArmor){
			currentArmor = GetArmor();
		}else{
			currentArmor = 0;
			if(armorBodyTex!=null) armorBodyTex.gameObject.SetActive(false);
			if(armorHeadTex!=null) armorHeadTex.gameObject.SetActive(false);
		}
		
		if(hasShield){
			currentShield = GetShield();
		}else{
			currentShield = 0;
			if(shieldTex!=null) shieldTex.gameObject.SetActive(false);
		}

		if(rangedAttackEnabled){
			// Spawning here sets rangedWeapon before SwitchHands or RangeCombat reach it.
			SpawnRangedWeapon();
		}else{
			if(shouldSwitchHands) SwitchHands(zombieHands.melee);
		}
		
		SetUpDamageText();
		
		SelectRandomHead();
		
		//start facing
		if(startingDirection == DIRECTION.left && dir == DIRECTION.right){
			FlipChar();
		}else if(startingDirection == DIRECTION.right && dir == DIRECTION.left){
			FlipChar();
		}		
	}
	
	protected void SelectRandomHead(){
		// Integer Random.Range excludes the upper bound, so the index is 0 to Length-1 and exactly
		// one head stays active; an empty array leaves the loop with nothing to do.
		int currentIndex = Random.Range(0 ,heads.Length);

		for(int i = 0; i < heads.Length; i++){
			if(i == currentIndex){
				heads[i].SetActive(true);
			}else{
				heads[i].SetActive(false);
			}
		}
	}
	
	public int GetHealth(){
		// Base plus increment times level; level 1 or below returns the base alone. With health
		// 100 and increment 10, level 2 gives 120 and level 3 gives 130.
		if(level > 1){
			return (statsPerLevel.health + statIncreasePerLevel.health*level);
		}else{
			return (statsPerLevel.health);
		}
	}
	
	/// <summary>
	/// Same formula for a given level, so callers can read stats for any level without changing
	/// this enemy.
	/// </summary>
	public int GetHealth(int _level){
		if(_level > 1){
			return (statsPerLevel.health + statIncreasePerLevel.health*_level);
		}else{
			return (statsPerLevel.health);
		}
	}
	
	public int GetArmor(){
		if(level > 1){
			return (statsPerLevel.armor + statIncreasePerLevel.armor*level);
		}else{
			return (statsPerLevel.armor);
		}
	}
	
public int GetArmor(int _level){
		if(_level > 1){
			return (statsPerLevel.armor + statIncreasePerLevel.armor*_level);
		}else{
			return (statsPerLevel.armor);
		}
	}
	public int GetShield(){
		if(level > 1){
			return (statsPerLevel.shield + statIncreasePerLevel.shield*level);
		}else{
			return(statsPerLevel.shield);
		}
	}
	
	public int GetShield(int _level){
		if(_level > 1){
			return(statsPerLevel.shield + statIncreasePerLevel.shield*_level);
		}else{
			return(statsPerLevel.shield);
		}
	}

	public int GetMeleeDamage(){
		if(level > 1){
			return(statsPerLevel.meleeDamage + statIncreasePerLevel.meleeDamage*level);
		}else{
			return(statsPerLevel.meleeDamage);
		}
	}

	/// <summary>
	/// Souls dropped by Death, scaled like the other stats.
	/// </summary>
	public int GetSoulsToSpawn(){
		if(level > 1){
			return(statsPerLevel.soulsDropped + statIncreasePerLevel.soulsDropped*level);
		}else{
			return(statsPerLevel.soulsDropped);
		}
	}
	
	public int GetMeleeDamage(int _level){
		if(_level > 1){
			return(statsPerLevel.meleeDamage + statIncreasePerLevel.meleeDamage*_level);
		}else{
			return(statsPerLevel.meleeDamage);
		}
	}
	
	public int GetRangedDamage(){
		if(level > 1){
			return(statsPerLevel.rangedDamage + statIncreasePerLevel.rangedDamage*level);
		}else{
			return(statsPerLevel.rangedDamage);
		}
	}
	
	public int GetRangedDamage(int _level){
		if(_level > 1){
			return(statsPerLevel.rangedDamage + statIncreasePerLevel.rangedDamage*_level);
		}else{
			return(statsPerLevel.rangedDamage);
		}
	}

	protected void SetUpDamageText(){
		// The prefab field is replaced by its instance, which is parented under the manager's
		// world UI root and not under this enemy, so DestroyEnemy destroys it separately.
		damageText = Instantiate(damageText) as HUDText;
		damageTextFollow = damageText.GetComponent<UIFollowTarget>();
		// The follow script maps damageTextRoot from the game camera into the UI camera so the
		// text tracks the enemy on screen.
		damageTextFollow.uiCamera = gameManager.cameraUI;
		damageTextFollow.gameCamera = gameManager.cameraGame;
		damageTextFollow.target = damageTextRoot;
		damageText.transform.parent = gameManager.WorldUIRoot;
		damageText.gameObject.SetActive(false);
	}
	
	//Controlers go into Update() area
	protected void Controlers(){
		// PathEndDetector and TriggerDetector set the pit and wall flags that AggroControl reads,
		// and HorizontalAxisControl runs after every call that may flip dir, so movement uses the
		// new facing.
		PathEndDetector();
		// PlayerDetector sees playerInMeleeRange as left by the previous TriggerDetector call.
		PlayerDetector();
		TriggerDetector();
		SurvivalBaseAttackControl();
		AggroControl();
		HorizontalAxisControl();
		SoundControl();
		StunControl();
	}
	
	//Movement goes into FixedUpdate() area
	protected void MovementControl(){
		if(damageTextTimer > 0){
			damageTextTimer -= Time.deltaTime;
		}
		
		// The -200 bound skips the parked -201 value, so the hide runs only once.
		if(damageTextTimer < 0 && damageTextTimer > -200f){
			damageText.gameObject.SetActive(false);
			damageTextTimer = -201f;
		}
		
		// The timers below advance only while moving, so slow and sprint durations pause while the
		// enemy attacks or is blocked.
		if(IsMovementAllowed()){
			//aggro run cooldown
			if(aggroRunWaitTimer > 0){
				aggroRunWaitTimer -= Time.deltaTime;
			}
			if(aggroRunDurationTimer > 0){
				aggroRunDurationTimer -= Time.deltaTime;
			}
			if(slowRunWaitTimer > 0){
				slowRunWaitTimer -= Time.deltaTime;
			}
			
			// A slow effect overrides the aggro sprint until its timer runs out.
			if(slowRunBool){
				// Lerp by 2*deltaTime closes that fraction of the remaining gap each step, so
				// speed eases toward the target.
				currentHSpeedG = Mathf.Lerp (currentHSpeedG, slowHSpeedG, 2f * Time.deltaTime);
				anim.SetFloat(hash.speedFloat, 0.5f, speedDampTime, Time.deltaTime);
				if(slowRunWaitTimer <= 0){
					slowRunBool = false;
					slowRunWaitTimer = 0f;
				}
			}else{
				if(aggroTimer > 0){
					// A sprint starts when the cooldown is over and ends when its duration is used
					// up, which restarts the cooldown.
					if(aggroRunWaitTimer <= 0 && !aggroRunBool){
						aggroRunBool = true;
						aggroRunDurationTimer = aggroRunDuration;
					}
					
					if(aggroRunDurationTimer <= 0 && aggroRunBool){
						aggroRunWaitTimer = aggroRunCD;
						aggroRunBool = false;
					}
					
					if(aggroRunBool){
						currentHSpeedG = Mathf.Lerp (currentHSpeedG, aggroHSpeedG, 2f * Time.deltaTime);
						anim.SetFloat(hash.speedFloat, 0.5f, speedDampTime, Time.deltaTime);
					}else{
						currentHSpeedG = Mathf.Lerp (currentHSpeedG, hSpeedG, 2f * Time.deltaTime);
						anim.SetFloat(hash.speedFloat, 0.2f, speedDampTime, Time.deltaTime);
					}
				}else{
					// Leaving aggro clears the sprint state, so the next aggro begins with a
					// sprint at once.
					aggroRunBool = false;
					aggroRunDurationTimer = 0;
					aggroRunWaitTimer = 0;
					
					currentHSpeedG = Mathf.Lerp (currentHSpeedG, hSpeedG, 2f * Time.deltaTime);
					anim.SetFloat(hash.speedFloat, 0.2f, speedDampTime, Time.deltaTime);
				}
			}
			
			// Position changes only in the locomotion animator state, so attack and hit animations
			// hold the enemy in place; forceAggroCountdown also holds it at a wall or pit edge.
			if(curState.nameHash == hash.locomotionState){
				if(!forceAggroCountdown){
					transform.position = new Vector3(transform.position.x + (currentHSpeedG * Time.deltaTime * horizontalAxis), transform.position.y, transform.position.z);
				}
			}
			
			if(dir == DIRECTION.left){
				anim.SetFloat(hash.directionFloat,(horizontalAxis * -1),speedDampTime, Time.deltaTime);
			}
			if(dir == DIRECTION.right){
				anim.SetFloat(hash.directionFloat,horizontalAxis,speedDampTime, Time.deltaTime);
			}
		}else{
			// Any blocking flag stops the walk animation at once, without damping.
			anim.SetFloat(hash.speedFloat,0f);
			anim.SetFloat(hash.directionFloat,0f);
		}
	}
	
	protected bool IsMovementAllowed(){
		if(playerInMeleeRange){
			return false;
		}else if(inRangedShootingMode){
			return false;
		}else if(forceAggroCountdown){
			return false;
		}else if(enemyInFrontDuringAggro){
			return false;
		}
		return true;
	}
	
	protected void FlipChar(){
		// A stunned enemy never turns.
		if(stunned) return;
		
		// While flipTimer is positive a call only subtracts deltaTime, so the cooldown advances
		// only on frames that ask for a flip; this stops an enemy at an edge from turning back and
		// forth every frame.
		if(flipTimer <= 0){
			flipTimer = flipDelay;
			if(dir == DIRECTION.left){
				dir = DIRECTION.right;
				RotateChar(DIRECTION.right);
			}else if(dir == DIRECTION.right){
				dir = DIRECTION.left;
				RotateChar(DIRECTION.left);
			}
		}else{
			flipTimer -= Time.deltaTime;
		}
	}
	
	protected void RotateChar(DIRECTION _dir){
		// The sprite faces defaultDirection at scale 1, so facing the other way mirrors it with x
		// scale -1.
		if(_dir == DIRECTION.right){
			if(defaultDirection == DIRECTION.right){
				gameObject.transform.localScale = new Vector3 (1f,1f,1f);
			}else if(defaultDirection == DIRECTION.left){
				gameObject.transform.localScale = new Vector3 (-1f,1f,1f);
			}
		}
		if(_dir == DIRECTION.left){
			if(defaultDirection == DIRECTION.right){
				gameObject.transform.localScale = new Vector3 (-1f,1f,1f);
			}else if(defaultDirection == DIRECTION.left){
				gameObject.transform.localScale = new Vector3 (1f,1f,1f);
			}
		}
	}
	
	protected void AggroControl(){
		// While aggroed the enemy turns toward the player whenever the player is behind it.
		if(aggroTimer >  0){
			if(gameObject.transform.position.x > gameManager.currentPlayerChar.transform.position.x && dir == DIRECTION.right){
				FlipChar();
			}
			if(gameObject.transform.position.x < gameManager.currentPlayerChar.transform.position.x && dir == DIRECTION.left){
				FlipChar();
			}
			
			aggroTimer -= Time.deltaTime;
		}else{
			if(forceAggroCountdown){
				forceAggroCountdown = false;
			}
		}
		
		// At a wall or pit while aggroed, movement stops and PlayerDetector stops renewing
		// aggroTimer, so the aggro runs out instead of holding the enemy at the edge.
		if(pathEndWall || pathEndPitfall){
			if(aggroTimer > 0){
				forceAggroCountdown = true;
			}
		}else{
			if(forceAggroCountdown){
				forceAggroCountdown = false;
			}
		}
	}
	
	//Method to check if the enemy is safe to be disables outside the bounds of the level by the GameController script - there will be a lot of 'em at some point 
	public bool IsEnemySafeToDisable(){
		// Survival enemies are never reported as safe to disable.
		if(survivalMode) return false;
		
		Transform playerT = gameManager.currentPlayerChar.transform;
		// Example: boundx 15, player at x 4, enemy at x 20 is outside because 20 > 19, and is safe
		// only if no longer aggroed.
		if(transform.position.x > playerT.position.x + boundx || transform.position.x < playerT.position.x - boundx || transform.position.y > playerT.position.y + boundy || transform.position.y < playerT.position.y - boundy){
			if(aggroTimer <= 0f){
				return true;
			}else{
				return false;
			}	
		}else{
			return false;
		}
	}
	
	protected void PathEndDetector(){
		// OverlapPoint finds no collider when nothing on the Collidable layer is under the foot
		// point, meaning a drop ahead.
		if(!Physics2D.OverlapPoint(feetRayEnd.position,(1 << LayerMask.NameToLayer("Collidable")))){
			// An idle enemy turns back at the edge; an aggroed one keeps facing the player and is
			// held by AggroControl instead.
			if(aggroTimer <= 0){
				FlipChar();
			}
			pathEndPitfall = true;
		}else{
			if(pathEndPitfall){
				pathEndPitfall = false;
			}
		}
	}
	
	protected void TriggerDetector(){
		// A single cast ahead at foot height finds the nearest ally, wall or player among
		// TriggerLayers.
		RaycastHit2D info = Physics2D.Linecast(feetRayStart.position, FeetRayTriggerEnd.position, TriggerLayers);
		if(info.transform != null){
			if(info.transform.gameObject.layer == LayerMask.NameToLayer("Enemy") || info.transform.gameObject.layer == LayerMask.NameToLayer("EnemyStunned")){
				// Skips its own collider and objects tagged EnemyEnvironment.
				if(info.transform.gameObject != gameObject && info.transform.tag != "EnemyEnvironment"){
					// Idle enemies turn away from an ally ahead, except in survival mode, where
					// they keep walking toward the base.
					if(aggroTimer <= 0){
						//not aggroed
						if(!survivalMode){
							FlipChar();
						}
						enemyInFrontDuringAggro = false;
						
					}else{
						//aggroed
						if(!info.transform.gameObject.GetComponent<Enemy>().stunned && !canRunThroughEnemies){
							enemyInFrontDuringAggro = true;
							if(IsPlayerInSight()){
								info.transform.gameObject.GetComponent<Enemy>().MaxOutAggro();
							}
						}else if(info.transform.gameObject.GetComponent<Enemy>().stunned || canRunThroughEnemies){
							enemyInFrontDuringAggro = false;
						}
					}
				}
			}else{
				enemyInFrontDuringAggro = false;
			}
			
			// Wall, player and anything else are exclusive outcomes for the same hit; an ally
			// lands in the last branch, which clears the melee and wall flags.
			if(info.transform.gameObject.layer == LayerMask.NameToLayer("Collidable")){
				if(aggroTimer <= 0){
					FlipChar();
				}
				pathEndWall = true;
			}else if(info.transform.gameObject.layer == LayerMask.NameToLayer("Player") && !stunned){
				playerInMeleeRange = true;
				MeleeCombat();
				if(pathEndWall){
					pathEndWall = false;
				}
			}else{
				playerInMeleeRange = false;
				if(pathEndWall){
					pathEndWall = false;
				}
			}
		}else{
			if(enemyInFrontDuringAggro){
				enemyInFrontDuringAggro = false;
			}
			if(playerInMeleeRange)playerInMeleeRange = false;
			if(pathEndWall)pathEndWall = false;
		}
	}
	
	protected bool IsPlayerInSight(){
		//pitch range check
		float range = 6.0f;
		
		//pull transform to player char
		Transform playerT = gameManager.currentPlayerChar.transform;
		
		if(transform.position.y - range > playerT.position.y){
			return false;
		}else if(playerT.position.y > transform.position.y + range){
			return false;
		}
		
		// The player must lie between the two sight points on the facing side; a cast on the
		// Player layer then confirms it, and RaycastHit2D converts to true when it hit something.
		if(dir == DIRECTION.left)
			if(lineOfSightRayEnd.position.x < playerT.position.x)
				if(playerT.position.x < lineOfSightRayStart.position.x)
					return 	Physics2D.Linecast(lineOfSightRayStart.position, lineOfSightRayEnd.position, (1 << LayerMask.NameToLayer("Player")));
		
		if(dir == DIRECTION.right)
			if(lineOfSightRayStart.position.x < playerT.position.x)
				if(playerT.position.x < lineOfSightRayEnd.position.x)
					return 	Physics2D.Linecast(lineOfSightRayStart.position, lineOfSightRayEnd.position, (1 << LayerMask.NameToLayer("Player")));
					
		return false;
	}
	
	protected void PlayerDetector(){
		if(IsPlayerInSight()){
			// While held at a path end, seeing the player does not renew aggro.
			if(!forceAggroCountdown){
				aggroTimer = alertTime;
			}
			// Ranged fires when melee is disabled or the player is out of melee reach.
			if((!playerInMeleeRange || !meleeAttackEnabled) && rangedAttackEnabled && !stunned){
				inRangedShootingMode = true;
				RangeCombat();
			}else{
				inRangedShootingMode = false;
			}
		}else {
			if(inRangedShootingMode){
				inRangedShootingMode = false;
			}
		}
	}
	
	//Check for the survival base DAMN IM LAZY as HELL>>>>>>>>>>>!!!!!!!!!!!!!!
	protected bool isEnemyInSurvivalBaseRangedRange(){
		
		// Uses the same sight segment as IsPlayerInSight, without its height window or facing
		// check.
		if(Physics2D.Linecast(lineOfSightRayStart.position, lineOfSightRayEnd.position, (1 << LayerMask.NameToLayer("SurvivalBase")))){
			return true;
		}else{
			return false;
		}
	}
	
	//Check for the survival base DAMN IM LAZY as HELL>>>>>>>>>>>!!!!!!!!!!!!!!
	protected bool isEnemyInSurvivalBaseMeleeRange(){
		if(Physics2D.Linecast(feetRayStart.position, FeetRayTriggerEnd.position, (1 << LayerMask.NameToLayer("SurvivalBase")))){
			return true;
		}else{
			return false;
		}
	}
	
	protected DIRECTION GetSurvivalBaseDirection(){
		// Looks the base up by tag on every call.
		Transform survivalLimit = GameObject.FindWithTag("SurvivalBase").transform;
		
		if(gameObject.transform.position.x > survivalLimit.transform.position.x){
			return DIRECTION.left;
		}else{
			return DIRECTION.right;
		}
	}
	
	//Control for Survival base
	protected void SurvivalBaseAttackControl(){
		if(survivalMode){
			// Base attacks run only while not chasing the player; otherwise the normal detectors
			// drive combat.
			if(aggroTimer <= 0){
				if(!playerInMeleeRange && rangedAttackEnabled && isEnemyInSurvivalBaseRangedRange() && !stunned){
					inRangedShootingMode = true;
					RangeCombat();
				}else{
					inRangedShootingMode = false;
				}
				
				// Reuses playerInMeleeRange so movement stops while hitting the base.
				if(isEnemyInSurvivalBaseMeleeRange() && !stunned){
					playerInMeleeRange = true;
					MeleeCombat();
				}
				
				// Turns to face the base; FlipChar's cooldown spaces these calls.
				if(dir != GetSurvivalBaseDirection()){
					FlipChar();
				}
			}
		}
	}
	
	public void HorizontalAxisControl(){
		horizontalAxis = (int)dir;
	}
	
	public void SwitchHands(zombieHands _zombieHands){
		switch(_zombieHands){
		case zombieHands.melee:
			// Expects at least two entries in each hand array; the weapon skin is touched only
			// when ranged is enabled, since only then is rangedWeapon set.
			meleeHands[0].enabled = true;
			meleeHands[1].enabled = true;
			rangedHands[0].enabled = false;
			rangedHands[1].enabled = false;
			if(rangedAttackEnabled){
				rangedWeapon.mkStatsPerLevel[0].mkWeaponSkin.renderer.enabled = false;
			}
			break;
		case zombieHands.ranged:
			meleeHands[0].enabled = false;
			meleeHands[1].enabled = false;
			rangedHands[0].enabled = true;
			rangedHands[1].enabled = true;
			if(rangedAttackEnabled){
				rangedWeapon.mkStatsPerLevel[0].mkWeaponSkin.renderer.enabled = true;
			}
			break;
		default:
			break;
		}
	}
	
	protected void MeleeCombat(){		
		// Called on every frame the target is in reach: the first call starts the attack, later
		// calls tick the delay until FiringDelayTimer clears the flag.
		if(meleeAttackInProgress){
			FiringDelayTimer(WEAPONTYPE.melee,ref meleeAttackInProgress, ref meleeFiringDelayTime);
		}

		if(meleeAttackEnabled && !meleeAttackInProgress){
			if(shouldSwitchHands) SwitchHands(zombieHands.melee);
			// Integer range 0 to 2 picks one of three melee animations.
			anim.SetInteger(hash.meleeRandomInt,Random.Range(0,3));
			anim.SetTrigger(hash.meleeTrigger);
			
			meleeAttackInProgress = true;
		}
	}
	
	public void MeleeColliderControl(string _state){
		// Any other string is ignored.
		if(_state == "enable"){
			meleeCollider.enabled = true;
		}
		if(_state == "disable"){
			meleeCollider.enabled = false;
		}
			
	}
	
	protected void SpawnRangedWeapon(){
		//instantiate
		weapon = Instantiate(weapon) as GameObject;
		//parent to the ranged root
		weapon.transform.parent = rangedRoot.transform;
		//set position to be safe
		weapon.transform.localPosition = new Vector3(0,0,0);
		//reset rotation
		weapon.transform.localRotation = Quaternion.identity;
		
		rangedWeapon = weapon.GetComponent<Ranged>();
		
		if(rangedAttackEnabled){
			if(shouldSwitchHands) SwitchHands(zombieHands.ranged);
		}else{
			if(shouldSwitchHands) SwitchHands(zombieHands.melee);
		}
	}
	
	protected virtual void RangeCombat(){
		if(rangedAttackInProgress){
			// oneHanded selects rangedAttackDelay in FiringDelayTimer.
			FiringDelayTimer(WEAPONTYPE.oneHanded,ref rangedAttackInProgress,ref rangedFiringDelayTime);
		}
		
		if(rangedAttackEnabled && !rangedAttackInProgress){
			if(shouldSwitchHands) SwitchHands(zombieHands.ranged);
			anim.SetInteger(hash.rangedAnimID,rangedWeapon.WeaponAnimID);
			anim.SetTrigger(hash.rangedTrigger);
			
			// Damage goes into the weapon's first level entry just before each shot, so it follows
			// this enemy's level.
			rangedWeapon.weaponStatsPerLevel[0].baseDamagePerLevel = GetRangedDamage();
			rangedWeapon.Shoot(dir);

			rangedAttackInProgress = true;
		}
	}
	
	public void MaxOutAggro(){
		aggroTimer = alertTime;
	}
	
	/// <summary>
	/// The timer has three states. Below -5 means idle, and the weapon's delay is loaded. From 0 up
	/// it counts down. Between -5 and 0 the attack has finished: _attackInProgress is cleared and the timer
	/// goes back to the idle value -6.
	/// </summary>
	public void FiringDelayTimer(WEAPONTYPE _weaponType, ref bool _attackInProgress, ref float _timer){
		if(_timer < -5){
			switch(_weaponType){
			case WEAPONTYPE.melee:
				_timer = meleeAttackDelay;
				break;
			case WEAPONTYPE.oneHanded:
				_timer = rangedAttackDelay;
				break;
			default:
				break;
			}
		}
		
		// Example: delay 1 and deltaTime 0.02 load 1, and after about 50 calls the value drops
		// below 0 and the next call ends the attack; it advances only while the caller keeps
		// calling.
		if(_timer >= 0f){
			_timer -= Time.deltaTime;
		}else if(_timer < 0){
			_attackInProgress = false;
			_timer = -6f;
		}
	}
	
	
	//Damage control
	public void DamageControl(){
		// Bleed ticks happen only while this is called.
		BleedControl();
	}
	
	public virtual void Hurt(int _damage){
		// Any hit, even one the shield takes fully, renews aggro.
		aggroTimer = alertTime;
		anim.SetTrigger(hash.hitTrigger);
		
		//bullet hits
		if(hasShield && currentShield > 0){
			currentShield -= _damage;
			shieldAnim.SetTrigger(hash.hitTrigger);
			if(currentShield <= 0){
				shieldDeathParticle.Play();
				shieldTex.gameObject.SetActive(false);
				MasterAudio.FireCustomEvent("ShieldDeath");
			}else{
				MasterAudio.FireCustomEvent("ShieldDamage");
			}
		}else if(hasArmor && currentArmor > 0){
			//damage blink effect
			damageEffects.Blink(damageEffectsWait, damageEffectsBlink);
			
			currentArmor -= _damage;
			if(currentArmor <= 0){
				StartCoroutine(ArmorDeath());
				MasterAudio.FireCustomEvent("ArmorDeath");
			}else{
				MasterAudio.FireCustomEvent("ArmorDamage");
			}
		}else{
			//damage blink effect
			damageEffects.Blink(damageEffectsWait, damageEffectsBlink);
			
			//bleed
			if(dir == DIRECTION.left){
				if(transform.position.x < gameManager.currentPlayerChar.transform.position.x){
					bloodR.Play();
				}else{
					bloodL.Play();
				}
			}
			
			if(dir == DIRECTION.right){
				if(transform.position.x > gameManager.currentPlayerChar.transform.position.x){
					bloodL.Play();
				}else{
					bloodR.Play();
				}
			}
			
			currentHealth -= _damage;
			
			//Take random body part
			if(loseBodyPartsParticle!=null && Random.Range(0,100) > (100-boneHitParticleChance)){
				loseBodyPartsParticle.Play();
			}
			
			MasterAudio.FireCustomEvent("ZombieBulletHits");
		}
		
		//death stuff, once: only the hit that takes the last health
		if(currentHealth <= 0 && currentHealth + _damage > 0){
			Death();
		}
		
		//Add to the damage text if damage is greater then 0
		if (_damage > 0)
			StartDamageText (_damage);
	}
	
	//Armor death
	IEnumerator ArmorDeath(){
		// The armor sprites are hidden 0.1 seconds after the particle starts.
		armorDeathParticle.Play();
		
		yield return new WaitForSeconds(.1f);
		armorBodyTex.gameObject.SetActive(false);
		armorHeadTex.gameObject.SetActive(false);
	}

	//Displays the damage text that the player inflicted
	public void StartDamageText(int _damage)
	{
		// MovementControl counts this down and hides the text after 5 seconds.
		damageTextTimer = 5;
		damageText.gameObject.SetActive(true);
		damageText.Add(_damage.ToString (), damageTextColor, damageTextStayDelay);
	}
	
	//Sets off the stun to the enemy that the player has hit
	public void CQCHURT(int _damage, int _stunChanceModifier = 0){
		// Stun is rolled before the damage; the stunned flag lets aggroed allies pass this enemy
		// in TriggerDetector.
		if(canStun && Random.Range(0,100) <= (stunChance + _stunChanceModifier)){
			anim.SetBool(hash.stunnedBool,true);
			stunned = true;
			
			stunParticle.SetActive(true);
			stunnedTimer = stunnedTime;
			
			// StunControl restores the Enemy layer when the timer ends.
			gameObject.layer = LayerMask.NameToLayer ("EnemyStunned");
		}
		
		Hurt(_damage);
	}
	
	//Slows down the enemy
	public void SlowDown(float _time, int _chance){
		// A chance of 0 still passes on a roll of 0; a new slow replaces the running timer.
		if(Random.Range(0,100) <= _chance){
			slowRunBool = true;	
			slowRunWaitTimer = _time;
		}
	}
	
    //Bleed controls
	public void StartBleeding(int _damage, float _time){
		// Bleeding starts only once shield and armor are gone or absent; a new call overwrites the
		// damage and time but not the tick counters.
		if((!hasArmor || currentArmor <= 0) && (!hasShield || currentShield <= 0)){
			bleedTimer = _time;
			
			isBleeding = true;
			
			bleedDamage = _damage;
		}
	}
	
	protected void BleedControl(){
		if(isBleeding){
			if(bleedTimer <= 0){
				bleedTimer = 0;
				isBleeding = false;
				
				bleedCounter = 0;
				bleedDelayCounter = 0;
				return;
			}
			
			// bleedDelayCounter holds elapsed seconds and bleedCounter the ticks done, so one tick
			// fires on the first call and about one each whole second after.
			bleedDelayCounter += Time.deltaTime;
			if(bleedDelayCounter > bleedCounter){
				bleedCounter++;
				// Each tick goes through Hurt, so it renews aggro, shows damage text and can kill.
				Hurt(bleedDamage);
			}
			
			if(bleedTimer > 0){
				bleedTimer -= Time.deltaTime;
			}
		}
	}
	
	public void StunControl(){
		if(stunned){
			if(stunnedTimer <= 0){
				stunned = false;
				anim.SetBool(hash.stunnedBool, false);
				
				stunParticle.SetActive(false);
				
				gameObject.layer = LayerMask.NameToLayer ("Enemy");
				// Re-enables the 2D collider on recovery.
				collider2D.enabled = true;							
			}else{
				stunnedTimer -= Time.deltaTime;
			}
		}
	}
	
	public virtual void Death(){
		//detach and play the death particle
		deathParticle.transform.parent = null;
		deathParticle.gameObject.transform.localScale = new Vector3(1f,1f,1f);
		deathParticle.Play();
		deathParticle.GetComponent<DestroyOnDemand>().DestroyMe(0.5f);
		
		//start soul spawing
		soulSpawner.transform.parent = null;
		soulSpawner.StartSpawning(GetSoulsToSpawn(), soulRandomOffestPercent, true);
		HealthDrop();
		MasterAudio.FireCustomEvent("EnemyDeath");
		DestroyEnemy(0f);
	}
	
	//Random health drop
	protected void HealthDrop(){
		if(healthSpawner != null && Random.Range(0,100) <= healthDropChance){
			healthSpawner.transform.parent = null;
			healthSpawner.StartSpawning(healthDropAmmount, healthDropRndPercentAdd, true);
		}
	}
	
	public void DestroyEnemy(float _delay){
		// The damage text lives under the world UI root, so it is destroyed here as well.
		Destroy(damageText.gameObject, _delay);
		Destroy(gameObject, _delay);
	}
	
	protected void SoundControl(){
		// Fires the voice event on every call while any camera renders this object.
		if(this.renderer.isVisible){
			MasterAudio.FireCustomEvent("ZombieVoices");
		}
	}
}
