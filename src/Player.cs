/*
 * Runs a 2D player character: initVars must run first, since it fills the animator, the hash IDs,
 * the game manager, the control gates and the kickback table that every later routine reads. Each
 * frame the protected routines turn input into a move flag and rigidbody velocity, into jump
 * phases judged against the animator state, and into melee or ranged attacks. Each attack runs a
 * cooldown held in a timer field, where a value below -5 means idle, and ranged shots also start
 * the Shooting coroutine, which ramps velocity offsets that SpeedControlGravity adds to movement.
 * Health stays between zero and the base value for the current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Player : MonoBehaviour
{
    //=================================PLAYER PROPERTIES=========================================================
    [HideInInspector]
    public int playerLevel;
    public float hSpeed = 20f;
    /// <summary>
    /// Horizontal speed used as rigidbody velocity. OnTriggerStay2D swaps it to slowSpeed, and
    /// SlowSpeedControl restores it from speedDefault.
    /// </summary>
    public float hSpeedG = 365f;
    /// <summary>
    /// Seconds the jump button must be held after a jump starts to get bigJump instead of
    /// smallJump.
    /// </summary>
    public float jumpPrewarm = 0.07f;
    public float smallJump = 20f;
    public float bigJump = 25f;
    public float slowSpeed = 120f;
    /// <summary>
    /// Length of the slow in seconds, counted from the last frame spent inside an enemy trigger,
    /// because each stay callback resets the timer.
    /// </summary>
    public float slowSpeedTime = 4f;
    public float damageEffectsWait = 0.1f;
    public float damageEffectsBlink = 0.1f;
    //==========================================================================
    public float damageColorTime = 0.2f;
    protected Animator anim;
    /// <summary>
    /// Compared in JumpAllowed and JumpingControl against the locomotion, idle and jump state
    /// hashes in hash.
    /// </summary>
    protected AnimatorStateInfo curState;
    protected AnimatorStateInfo currentAttackAnimState;
    protected HashIDs hash;
    /// <summary>
    /// Signed multiplier for speed and the animator floats. initVars sets it from the integer value
    /// of dir.
    /// </summary>
    protected int horizontalAxis;
    protected DIRECTION dir;
    protected bool isPlayerJumping;
    private bool isPlayerGrounded;
    /// <summary>
    /// Position at the end of the previous JumpingControl call, used to tell a downward landing
    /// from standing still.
    /// </summary>
    protected Vector3 oldPosition;
    protected bool move;
    protected bool isOneHandedInFiringLoop;
    protected GameObject currentMelee;
    protected GameManager gameManager;
    protected Ranged oneHandedWeapon;
    protected Ranged twoHandedWeapon;
    protected Melee meleeWeapon;
    protected bool meleeAttackInProgress;
    protected bool oneHandedAttackInProgress;
    protected bool twoHandedAttackInProgress;
    protected int currentHealth;
    protected MODE mode;
    public float speedDampTime;
    protected float speedDefault;
    protected float slowSpeedTimer;
    /// <summary>
    /// Gates for every input routine, filled by SetupControls. Indexing it before initVars has run
    /// throws KeyNotFoundException.
    /// </summary>
    public System.Collections.Generic.Dictionary<Controls, bool> PlayerControls = new System.Collections.Generic.Dictionary<Controls, bool>();
    /// <summary>
    /// -6 is the idle sentinel for all three delay timers. FiringDelayTimer treats anything below
    /// -5 as "load the weapon's rate" and writes -6 back when the cooldown ends.
    /// </summary>
    protected float meleeFiringDelayTime = -6f;
    protected float oneHandedFiringDelayTime = -6f;
    protected float twoHandedFiringDelayTime = -6f;
    protected bool isPlayerNearWall;
    public PlayerStats[] playerBaseStatsPerlevel;
    [Header("SpecialEffects")]
    public FreezeTimeVars[] meleeAnimsSlomos;
    public Transform groundCheckL;
    public Transform groundCheckR;
    public Transform cQCCheckStart;
    public Transform cQCCheck;
    public Transform meleePoint1;
    public Transform meleePoint2;
    public Transform landingParticleSpawnPoint;
    public FIRINGMODE oneHandedFiringMode;
    public FIRINGMODE twoHandedFiringMode;
    public ParticleSystem poisonParticle;
    public ParticleSystem healParticle;
    public ParticleSystem soulParticle;
    public GameObject jumpParticle;
    public ParticleSystem landindParticle;
    protected DamageEffect.DamageEffectScript damageEffects;
    public SpriteRenderer backOneHanded;
    public SpriteRenderer backTwoHanded;
    public SpriteRenderer backMelee;
    public Color damagedColor;

    //=====================K1CKBA(_16
    [Header("K1ckbAck oSsMm Fy$xx")]
    public int kickbackLength_still;
    public int kickbackLength_move;
    public float kickbackForce_stillPistol;
    public float kickbackForce_movePistol;
    public float kickbackForce_stillColt;
    public float kickbackForce_moveColt;
    public float kickbackForce_stillRevolver;
    public float kickbackForce_moveRevolver;
    public float kickbackForce_stillFuturePistol;
    public float kickbackForce_moveFuturePistol;
    public float kickbackForce_stillRifle;
    public float kickbackForce_moveRifle;
    public float kickbackForce_stillWWIIRifle;
    public float kickbackForce_moveWWIIRifle;
    public float kickbackForce_stillSniperRifle;
    public float kickbackForce_moveSniperRifle;
    public float kickbackForce_stillModernRifle;
    public float kickbackForce_moveModernRifle;
    public float kickbackForce_stillAk47;
    public float kickbackForce_moveAk47;
    public float kickbackForce_stillWWIIAR;
    public float kickbackForce_moveWWIIAR;
    public float kickbackForce_stillM4;
    public float kickbackForce_moveM4;
    public float kickbackForce_stillAlienBlaster;
    public float kickbackForce_moveAlienBlaster;
    /// <summary>
    /// Velocity offsets that SpeedControlGravity adds while moving or while standing. Shooting
    /// changes them step by step, and a weapon-mode switch zeroes them.
    /// </summary>
    float kickbackAdjustment_move;
    float kickbackAdjustment_still;
    /// <summary>
    /// Keyed by weapon name for the standing force and by name plus "_M" for the moving factor.
    /// Shooting looks up the current weapon's name here.
    /// </summary>
    Dictionary<string, float> weaponArsenal = new Dictionary<string, float>();


    //===============================CORE=========================================================
    protected void initVars()
    {
        // Dictionary.Add in SetupControls and in the table below throws on a duplicate key, so
        // initVars can run only once per instance.
        damageEffects = gameObject.GetComponent<DamageEffect.DamageEffectScript>();
        friction = 0;
        mode = MODE.dual;
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        // Starts at full health for whatever playerLevel holds at this moment.
        currentHealth = GetBaseHealth();
        // Keeps the normal speed so SlowSpeedControl can restore it after the slow.
        speedDefault = hSpeedG;
        speedDampTime = 0.1f;
        dir = DIRECTION.right;
        anim = GetComponent<Animator>();
        hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
        horizontalAxis = (int)dir;

        SetupControls();
        #region weaponStuff
        weaponArsenal.Add("Pistol", kickbackForce_stillPistol);
        weaponArsenal.Add("Colt", kickbackForce_stillColt);
        weaponArsenal.Add("Revolver", kickbackForce_stillRevolver);
        weaponArsenal.Add("FuturePistol", kickbackForce_stillFuturePistol);
        weaponArsenal.Add("Rifle", kickbackForce_stillRifle);
        weaponArsenal.Add("WWIIRifle", kickbackForce_stillWWIIRifle);
        weaponArsenal.Add("SniperRifle", kickbackForce_stillSniperRifle);
        weaponArsenal.Add("ModernRifle", kickbackForce_stillModernRifle);
        weaponArsenal.Add("Ak47", kickbackForce_stillAk47);
        weaponArsenal.Add("WWIIAR", kickbackForce_stillWWIIAR);
        weaponArsenal.Add("M4", kickbackForce_stillM4);
        weaponArsenal.Add("AlienBlaster", kickbackForce_stillAlienBlaster);
        //----
        weaponArsenal.Add("Pistol_M", kickbackForce_movePistol);
        weaponArsenal.Add("Colt_M", kickbackForce_moveColt);
        weaponArsenal.Add("Revolver_M", kickbackForce_moveRevolver);
        weaponArsenal.Add("FuturePistol_M", kickbackForce_moveFuturePistol);
        weaponArsenal.Add("Rifle_M", kickbackForce_moveRifle);
        weaponArsenal.Add("WWIIRifle_M", kickbackForce_moveWWIIRifle);
        weaponArsenal.Add("SniperRifle_M", kickbackForce_moveSniperRifle);
        weaponArsenal.Add("ModernRifle_M", kickbackForce_moveModernRifle);
        weaponArsenal.Add("Ak47_M", kickbackForce_moveAk47);
        weaponArsenal.Add("WWIIAR_M", kickbackForce_moveWWIIAR);
        weaponArsenal.Add("M4_M", kickbackForce_moveM4);
        weaponArsenal.Add("AlienBlaster_M", kickbackForce_moveAlienBlaster);
        #endregion

    }

    public void UpdateSelf()
    {
        // Whether health is full is recorded under the old level before the new level is read. For
        // example, with base 100 at level 0 and health 100, moving to a level with base 120 gives
        // 120, while health 80 stays 80.
        bool needToGiveMaxHealthAfterLevelIncrease = false;
        if (currentHealth == GetBaseHealth())
        {
            needToGiveMaxHealthAfterLevelIncrease = true;
        }

        // PlayerPrefs.GetInt returns 0 when the key is absent, which selects the first stats
        // entry.
        playerLevel = PlayerPrefs.GetInt("PlayerLevel");
        if (needToGiveMaxHealthAfterLevelIncrease)
        {
            currentHealth = GetBaseHealth();
        }

    }

    /// <summary>
    /// Refreshes one cached weapon component from the game manager's current objects. The lookup
    /// covers calls made before initVars has set gameManager. Any other weapon type leaves all
    /// three references unchanged.
    /// </summary>
    public void ReCasheWeapons(WEAPONTYPE _Type) {
        if (gameManager == null) {
            gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();

        }
        switch (_Type)
        {
            case WEAPONTYPE.melee:
                meleeWeapon = gameManager.currentMelee.GetComponent<Melee>();
                break;                                    
            case WEAPONTYPE.oneHanded:                    
                oneHandedWeapon = gameManager.currentOneHanded.GetComponent<Ranged>();
                break;
            case WEAPONTYPE.twoHanded:
                twoHandedWeapon = gameManager.currentTwoHanded.GetComponent<Ranged>();
                break;
        }
    }

    private void SetupControls()
    {
        PlayerControls.Add(Controls.jump, true);
        PlayerControls.Add(Controls.movement, true);
        PlayerControls.Add(Controls.rotation, true);
        PlayerControls.Add(Controls.melee, true);
        PlayerControls.Add(Controls.oneHanded, true);
        PlayerControls.Add(Controls.twoHanded, true);
    }
    public DIRECTION characterDirection { get { return dir; } }
    public int GetBaseHealth()
    {
        // Throws IndexOutOfRangeException when playerLevel is past the end of the stats array.
        return playerBaseStatsPerlevel[playerLevel].health;
    }
    public int GetCurrentHealth()
    {
        return currentHealth;
    }
    /// <summary>
    /// Returns the remaining cooldown of the active ranged weapon as a percentage of its delay. For
    /// example, a rate of 0.5 with 0.25 left gives 50. It falls from 100 toward 0, and the cast
    /// truncates toward zero. During close-quarters contact the cQC delay is the base instead of
    /// the firing rate.
    /// </summary>
    public int GetCurrentWeaponCooldownPercent()
    {
        float _firingRate = 0;
        float _percentage = 0;
        if (mode == MODE.dual)
        {
            if (!anim.GetBool(hash.cQCBool))
            {
                _firingRate = gameManager.currentOneHanded.GetCurrentFiringRate();
            }
            else
            {
                _firingRate = gameManager.currentOneHanded.cQCAttackDelay;
            }
            // The sentinel means no cooldown is running, so the bar reads 0.
            if (oneHandedFiringDelayTime < -5)
            {
                return 0;
            }
            _percentage = oneHandedFiringDelayTime * 100 / _firingRate;
            return (int)_percentage;
        }
        if (mode == MODE.twohanded)
        {
            if (!anim.GetBool(hash.cQCBool))
            {
                _firingRate = gameManager.currentTwoHanded.GetCurrentFiringRate();
            }
            else
            {
                _firingRate = gameManager.currentTwoHanded.cQCAttackDelay;
            }
            if (twoHandedFiringDelayTime < -5)
            {
                return 0;
            }
            _percentage = twoHandedFiringDelayTime * 100 / _firingRate;
            return (int)_percentage;
        }
        // Any mode other than dual or two-handed reports 0.
        return 0;
    }
    //new movement
    protected void SpeedControl()
    {
        // Moves the transform directly, bypassing the rigidbody, unlike SpeedControlGravity, which
        // sets velocity.
        if (PlayerControls[Controls.movement])
        {
            if (InputManager.buttonsPressed[Buttons.movement])
            {
                // Damped toward the absolute axis value over speedDampTime, so the blend into the
                // run animation is gradual.
                anim.SetFloat(hash.speedFloat, Mathf.Abs(horizontalAxis), speedDampTime, Time.deltaTime);
                transform.position = new Vector3(transform.position.x + hSpeed * Time.deltaTime * horizontalAxis, transform.position.y, transform.position.z);
                if (dir == DIRECTION.left)
                {
                    // Facing left negates the axis here, which gives this float the opposite sign
                    // from the right-facing branch for the same axis.
                    anim.SetFloat(hash.directionFloat, horizontalAxis * -1, speedDampTime, Time.deltaTime);
                }
                if (dir == DIRECTION.right)
                {
                    anim.SetFloat(hash.directionFloat, horizontalAxis, speedDampTime, Time.deltaTime);
                }
            }
            else
            {
                anim.SetFloat(hash.speedFloat, 0f);
                anim.SetFloat(hash.directionFloat, 0f);
            }
        }
    }
    protected float friction;
    //===============================MOVEMENT STUFF=========================================================
    protected void MovementControl()
    {
        if (isPlayerNearWall)
        {
            move = false;
            anim.SetFloat(hash.speedFloat, 0);
            anim.SetFloat(hash.directionFloat, 0);
        }

        // Movement needs both the control gate and a held movement button. Otherwise the animator
        // floats drop to zero at once, without damping.
        if (PlayerControls[Controls.movement] && InputManager.buttonsPressed[Buttons.movement])
        {
            move = true;
        }
        else
        {
            anim.SetFloat(hash.speedFloat, 0);
            anim.SetFloat(hash.directionFloat, 0);
            move = false;
        }
    }
    /// <summary>
    /// Builds the x velocity from speed, axis and the kickback offsets, and keeps y so gravity and
    /// jump velocity are untouched. Facing right with hSpeedG 365, axis 1 and a move offset of -40
    /// gives 325. Facing left subtracts the offset instead, so a negative offset always pushes
    /// opposite to the facing.
    /// </summary>
    protected void SpeedControlGravity()
    {
        if (move)
        {
            anim.SetFloat(hash.speedFloat, Mathf.Abs(horizontalAxis), speedDampTime, Time.deltaTime);
            if (dir == DIRECTION.left)
            {
                anim.SetFloat(hash.directionFloat, horizontalAxis * -1, speedDampTime, Time.deltaTime);
                rigidbody2D.velocity = new Vector2(hSpeedG * horizontalAxis - kickbackAdjustment_move, rigidbody2D.velocity.y);
            }
            if (dir == DIRECTION.right)
            {
                anim.SetFloat(hash.directionFloat, horizontalAxis, speedDampTime, Time.deltaTime);
                rigidbody2D.velocity = new Vector2(hSpeedG * horizontalAxis + kickbackAdjustment_move, rigidbody2D.velocity.y);
            }
        }
        else
        {
            // When not moving, x velocity is just the standing offset, which is zero outside a
            // kickback ramp, so the body stops sliding sideways.
            if (dir == DIRECTION.left)
            {
                rigidbody2D.velocity = new Vector2(0 - kickbackAdjustment_still, rigidbody2D.velocity.y);
            }
            if (dir == DIRECTION.right)
            {
                rigidbody2D.velocity = new Vector2(0 + kickbackAdjustment_still, rigidbody2D.velocity.y);
            }
        }
    }
    //===============================================================

    protected bool DirectionChanged()
    {
        // Updates dir and returns true only when the facing actually changes. A held button that
        // matches the current facing returns false.
        if (PlayerControls[Controls.rotation])
        {
            if (InputManager.buttonsPressed[Buttons.right])
            {
                if (dir != DIRECTION.right)
                {
                    dir = DIRECTION.right;
                    return true;
                }
            }
            if (InputManager.buttonsPressed[Buttons.left])
            {
                if (dir != DIRECTION.left)
                {
                    dir = DIRECTION.left;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Mirrors the whole object through its x scale, so child transforms such as the ground, melee
    /// and close-quarters check points flip with it. Any other scale on the object is overwritten
    /// to 1.
    /// </summary>
    protected void RotateChar(DIRECTION _dir)
    {
        if (_dir == DIRECTION.right)
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        if (_dir == DIRECTION.left)
        {
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Left is tested first, so holding both directions gives -1.
    /// </summary>
    public int HorizontalAxisControl()
    {
        if (InputManager.buttonsPressed[Buttons.left])
        {
            return -1;
        }
        else if (InputManager.buttonsPressed[Buttons.right])
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    //=================================PLAYER TRIGGERS STUFF=========================================================

    void OnTriggerEnter2D(Collider2D _other)
    {
        if (_other.transform.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            isPlayerNearWall = true;
        }
    }

    void OnTriggerStay2D(Collider2D _other)
    {
        // The tagged collider's parent must carry an Enemy component. Each frame inside resets the
        // slow timer and applies the slow speed.
        if (_other.tag == "EnemyTrigger")
        {
            _other.transform.parent.GetComponent<Enemy>().MaxOutAggro();
            slowSpeedTimer = slowSpeedTime;
            hSpeedG = slowSpeed;
        }

        // The flag takes the result of whichever collider's stay callback runs last in the frame.
        if (_other.transform.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            isPlayerNearWall = true;
        }
        else
        {
            isPlayerNearWall = false;
        }
    }

    void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.transform.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            isPlayerNearWall = false;
        }
    }
    /// <summary>
    /// Acts only while hSpeedG equals slowSpeed exactly. For example, a 4 second timer counts down
    /// by deltaTime, then the speed returns to speedDefault. The timer then stays at or below zero.
    /// </summary>
    protected void SlowSpeedControl()
    {
        if (hSpeedG == slowSpeed)
        {
            if (slowSpeedTimer <= 0)
            {
                hSpeedG = speedDefault;
            }
            else
            {
                slowSpeedTimer -= Time.deltaTime;
            }
        }
    }
    //=============================================================================================================
    //==============================JUMPING CONTROL==========================================================
    protected bool JumpAllowed()
    {
        // Jumping is blocked while the slow is active.
        if (slowSpeedTimer > 0)
        {
            return false;
        }
        if (gameManager.isPlayerInTrigger)
        {
            return false;
        }
        if (!PlayerControls[Controls.jump])
        {
            return false;
        }
        // A jump can start only from the locomotion or idle animator states.
        if (curState.nameHash == hash.locomotionState || curState.nameHash == hash.idleState)
        {
            return true;
        }

        return false;
    }

    protected bool startJumping;
    protected float jumpTimer;

    /// <summary>
    /// Runs in three phases. Pressing jump while grounded arms it, holding measures time against
    /// jumpPrewarm, and landing is detected from ground contact and vertical motion. With
    /// jumpPrewarm 0.07, a release after 0.03 s launches smallJump, while holding to 0.07 s
    /// launches bigJump at once, before the release.
    /// </summary>
    protected void JumpingControl()
    {

        // Grounding is refreshed first because every later phase reads it.
        PlayerGroundedControl();

        // Once the animator has entered the jump state, the bools are cleared so the transition
        // does not fire again.
        if (curState.nameHash == hash.jumpState)
        {
            anim.SetBool(hash.jumpBool, false);
            anim.SetBool(hash.fallBool, false);
        }

        if (JumpAllowed())
        {
            if (InputManager.buttonsPressed[Buttons.jump] && isPlayerGrounded && !startJumping)
            {
                isPlayerJumping = true;
                // sharedMaterial is the asset shared by every collider that uses it, so this
                // friction change reaches all of them.
                collider2D.sharedMaterial.friction = 0;
                // Clears vertical speed so the launch velocity is not added to a fall or bounce.
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
                jumpTimer = 0;
                startJumping = true;
            }
        }

        if (startJumping)
        {
            if (InputManager.buttonsPressed[Buttons.jump])
            {
                jumpTimer += Time.deltaTime;
                if (jumpTimer >= jumpPrewarm)
                {
                    anim.SetBool(hash.landBool, false);
                    anim.SetBool(hash.jumpBool, true);
                    if (jumpParticle != null)
                    {
                        Instantiate(jumpParticle, landingParticleSpawnPoint.position, Quaternion.identity);
                    }
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, bigJump);
                    // Consumes the press so a held button does not arm a second jump on the next
                    // frame.
                    InputManager.buttonsPressed[Buttons.jump] = false;
                    startJumping = false;
                }
            }
            else
            {
                if (jumpTimer < jumpPrewarm)
                {
                    anim.SetBool(hash.landBool, false);
                    anim.SetBool(hash.jumpBool, true);
                    if (jumpParticle != null)
                    {
                        Instantiate(jumpParticle, landingParticleSpawnPoint.position, Quaternion.identity);
                    }
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, smallJump);
                    InputManager.buttonsPressed[Buttons.jump] = false;
                    startJumping = false;
                }
                else
                {
                    anim.SetBool(hash.landBool, false);
                    anim.SetBool(hash.jumpBool, true);
                    if (jumpParticle != null)
                    {
                        Instantiate(jumpParticle, landingParticleSpawnPoint.position, Quaternion.identity);
                    }
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, bigJump);
                    InputManager.buttonsPressed[Buttons.jump] = false;
                    startJumping = false;
                }
            }
        }

        // Leaving the ground without a jump, such as walking off a ledge, is treated as airborne
        // and plays the jump animation.
        if (!isPlayerGrounded && !isPlayerJumping)
        {
            isPlayerJumping = true;
            anim.SetBool(hash.landBool, false);
            anim.SetBool(hash.jumpBool, true);
            collider2D.sharedMaterial.friction = friction;
        }


        if (isPlayerJumping || curState.nameHash == hash.jumpState)
        {
            // Landing means grounded and lower than last frame, which also spawns the landing
            // particle. The second test accepts a vertical change under about 0.011, which covers
            // touching down without a measurable drop, and spawns no particle.
            if (isPlayerGrounded && transform.position.y < oldPosition.y)
            {
                anim.SetBool(hash.landBool, true);
                Instantiate(landindParticle, landingParticleSpawnPoint.position, landindParticle.transform.rotation);
                anim.SetBool(hash.jumpBool, false);
                isPlayerJumping = false;
                collider2D.sharedMaterial.friction = friction;
            }
            else if (isPlayerGrounded && Mathf.Abs(transform.position.y - oldPosition.y) < 0.01100001f)
            {
                anim.SetBool(hash.landBool, true);
                anim.SetBool(hash.jumpBool, false);
                isPlayerJumping = false;
                collider2D.sharedMaterial.friction = friction;
            }
        }
        // Must be the last step so the next call compares against this frame's position.
        oldPosition = transform.position;
    }

    protected void PlayerGroundedControl()
    {
        isPlayerGrounded = GroundedCheck();
    }

    /// <summary>
    /// Ground means a collider on the Collidable layer inside the box between the two check points.
    /// Only the single collider that OverlapArea returns is tested, and a trigger counts as not
    /// grounded.
    /// </summary>
    protected bool GroundedCheck()
    {
        Collider2D _hitCollider = Physics2D.OverlapArea(groundCheckL.position, groundCheckR.position, 1 << LayerMask.NameToLayer("Collidable"));
        if (_hitCollider != null)
        {
            if (!_hitCollider.isTrigger)
            {
                return true;
            }
        }
        return false;
    }
    //=======================================================================================================
    //==================================MELEE ATTACK CONTROL===============================================
    protected void MeleeControl()
    {
        // Reads animator layer 1, whose tag tells whether a melee animation is still playing.
        currentAttackAnimState = anim.GetCurrentAnimatorStateInfo(1);

        if (meleeAttackInProgress)
        {
            // The cooldown ticks before the input test, so a new attack can start in the same
            // frame the timer clears.
            FiringDelayTimer(WEAPONTYPE.melee, ref meleeAttackInProgress, ref meleeFiringDelayTime);
        }

        if (PlayerControls[Controls.melee] && InputManager.buttonsPressed[Buttons.melee])
        {
            if (mode == MODE.twohanded)
            {
                MasterAudio.FireCustomEvent("WeaponSwitchDual");
            }
            // Melee always forces dual mode, with a switch sound only when leaving two-handed
            // mode.
            mode = MODE.dual;
            gameManager.cameraGame.GetComponent<CameraShake>().MeleeShake();
            gameManager.ChangeMode(MODE.dual);
            // Needs both a finished cooldown and no melee-tagged animation running.
            if (!meleeAttackInProgress && currentAttackAnimState.tagHash != hash.meleeTag)
            {

                gameManager.cameraGame.GetComponent<CameraShake>().areWeMeleeShakin = false;
                // The integer Random.Range excludes its upper bound, so this yields 0, 1 or 2, and
                // one value picks both the animation and its slow-motion entry.
                int _randomInt = Random.Range(0, 3);
                anim.SetInteger(hash.meleeRandomInt, _randomInt);
                anim.SetTrigger(hash.meleeTrigger);
                gameManager.currentMelee.reset();
                meleeAttackInProgress = true;
                // Damage and slow motion are applied as soon as the attack is triggered.
                MeleeColliderControl(meleeAnimsSlomos[_randomInt].freezeScale, meleeAnimsSlomos[_randomInt].freezeDuration, meleeAnimsSlomos[_randomInt].delay);
                // The sound group comes from the stats entry for the weapon's current level.
                MasterAudio.FireCustomEvent("Melee" + meleeWeapon.mkStatsPerLevel[meleeWeapon.GetWeaponMK(meleeWeapon.weaponLevel)].soundGroup);
            }
        }
    }

    /// <summary>
    /// Hits every collider in the rectangle between the two melee points on the weapon's layers.
    /// The first hit starts the time freeze once, each hit takes damage, and no hits means no
    /// freeze.
    /// </summary>
    public void MeleeColliderControl(float _freezeScale, float _freezeDuration, float _Delay)
    {
        Collider2D[] _hitCollider = Physics2D.OverlapAreaAll(meleePoint1.position, meleePoint2.position, gameManager.currentMelee.collisionLayers);
        bool slowMotionStarted = false;
        for (int i = 0; i < _hitCollider.Length; i++)
        {
            if (_hitCollider[i] != null)
            {
                if (!slowMotionStarted)
                {
                    FreezeTime.get.StartTimeFreeze(_freezeScale, _freezeDuration, _Delay);
                    slowMotionStarted = true;
                }
                gameManager.currentMelee.MeleeDamage(_hitCollider[i]);


            }
        }
    }

    /// <summary>
    /// Strings other than "enable" and "disable" do nothing. The two collider methods below follow
    /// the same rule.
    /// </summary>
    public void MeleeTrailControl(string _state)
    {
        if (_state == "enable")
        {
            gameManager.meleeTrail.SetActive(true);
        }
        if (_state == "disable")
        {
            gameManager.meleeTrail.SetActive(false);

        }
    }

    public void OneHandedColliderControl(string _state)
    {
        if (_state == "enable")
        {
            gameManager.oneHandedCollider.enabled = true;
        }
        if (_state == "disable")
        {
            gameManager.oneHandedCollider.enabled = false;
        }
    }

    public void TwoHandedColliderControl(string _state)
    {
        if (_state == "enable")
        {
            gameManager.twoHandedCollider.enabled = true;
        }
        if (_state == "disable")
        {
            gameManager.twoHandedCollider.enabled = false;
        }
    }
    //========================SHOOTING CONTROL============================================================
    protected void OneHandedControl()
    {
        if (oneHandedAttackInProgress)
        {
            FiringDelayTimer(WEAPONTYPE.oneHanded, ref oneHandedAttackInProgress, ref oneHandedFiringDelayTime, anim.GetBool(hash.cQCBool));
        }

        if (PlayerControls[Controls.oneHanded])
        {
            // Single mode fires on the press button and auto mode on the hold button, so auto
            // keeps firing whenever the cooldown clears.
            if (((oneHandedFiringMode == FIRINGMODE.single) && (InputManager.buttonsPressed[Buttons.oneHanded]))
                || ((oneHandedFiringMode == FIRINGMODE.auto) && InputManager.buttonsPressed[Buttons.oneHandedHold]))
            {
                // Switching from two-handed mode stops the kickback ramp by name and zeroes both
                // offsets, so the old weapon's push does not carry over.
                if (mode == MODE.twohanded)
                {
                    MasterAudio.FireCustomEvent("WeaponSwitchDual");
                    StopCoroutine("Shooting");
                    kickbackAdjustment_move = 0f;
                    kickbackAdjustment_still = 0f;

                }
                mode = MODE.dual;
                gameManager.ChangeMode(MODE.dual);
                if (!oneHandedAttackInProgress)
                {
                    anim.SetInteger(hash.oneHandedAnimID, oneHandedWeapon.WeaponAnimID);
                    anim.SetTrigger(hash.oneHandedTrigger);
                    oneHandedAttackInProgress = true;
                    // During close-quarters contact only the animation plays. No shot, kickback or
                    // sound happens, and the cooldown uses cQCAttackDelay.
                    if (!anim.GetBool(hash.cQCBool))
                    {
                        oneHandedWeapon.Shoot(dir);
                        // Only a mode switch stops a running Shooting coroutine, so a shot fired
                        // while one is still running starts another, and their offset changes add
                        // together.
                        StartCoroutine("Shooting", MODE.dual);
                        MasterAudio.FireCustomEvent("OH" + oneHandedWeapon.mkStatsPerLevel[oneHandedWeapon.GetWeaponMK(oneHandedWeapon.weaponLevel)].soundGroup);
                    }
                }
            }
        }
    }

    protected void TwoHandedControl()
    {
        if (twoHandedAttackInProgress)
        {
            FiringDelayTimer(WEAPONTYPE.twoHanded, ref twoHandedAttackInProgress, ref twoHandedFiringDelayTime, anim.GetBool(hash.cQCBool));
        }

        if (PlayerControls[Controls.twoHanded])
        {
            if (((twoHandedFiringMode == FIRINGMODE.single) && (InputManager.buttonsPressed[Buttons.twoHanded]))
                || ((twoHandedFiringMode == FIRINGMODE.auto) && (InputManager.buttonsPressed[Buttons.twoHandedHold])))
            {
                // Mirrors OneHandedControl with the roles swapped. Leaving dual mode stops the
                // ramp and zeroes the offsets.
                if (mode == MODE.dual)
                {
                    MasterAudio.FireCustomEvent("WeaponSwitchTwoHanded");
                    StopCoroutine("Shooting");
                    kickbackAdjustment_move = 0f;
                    kickbackAdjustment_still = 0f;
                }
                mode = MODE.twohanded;
                gameManager.ChangeMode(MODE.twohanded);
                if (!twoHandedAttackInProgress)
                {
                    anim.SetInteger(hash.twoHandedAnimID, twoHandedWeapon.WeaponAnimID);
                    anim.SetTrigger(hash.twoHandedTrigger);
                    twoHandedAttackInProgress = true;
                    if (!anim.GetBool(hash.cQCBool))
                    {
                        twoHandedWeapon.Shoot(dir);
                        StartCoroutine("Shooting", MODE.twohanded);
                        MasterAudio.FireCustomEvent("TH" + twoHandedWeapon.mkStatsPerLevel[twoHandedWeapon.GetWeaponMK(twoHandedWeapon.weaponLevel)].soundGroup);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A timer below -5 loads the weapon's delay, a non-negative timer counts down, and a negative
    /// one ends the attack. With a rate of 0.25 and frames of 0.1, successive calls leave 0.15,
    /// 0.05 and -0.05, and the fourth call clears the flag and writes -6. Ranged weapons check for
    /// reload at the end.
    /// </summary>
    public void FiringDelayTimer(WEAPONTYPE _weaponType, ref bool _attackInProgress, ref float _timer, bool _cQC = false)
    {
        //inizialization
        if (_timer < -5)
        {
            switch (_weaponType)
            {
                case WEAPONTYPE.melee:
                    // Melee reads its rate from the per-level stats and ignores the close-quarters
                    // flag.
                    _timer = meleeWeapon.weaponStatsPerLevel[meleeWeapon.weaponLevel].firingRate;
                    break;
                case WEAPONTYPE.oneHanded:
                    if (!_cQC)
                    {
                        _timer = oneHandedWeapon.GetCurrentFiringRate();
                    }
                    else
                    {
                        _timer = oneHandedWeapon.cQCAttackDelay;
                    }
                    break;
                case WEAPONTYPE.twoHanded:
                    if (!_cQC)
                    {
                        _timer = twoHandedWeapon.GetCurrentFiringRate();
                    }
                    else
                    {
                        _timer = twoHandedWeapon.cQCAttackDelay;
                    }
                    break;
            }
        }
        // Loading and the first decrement happen in the same call, because this test follows the
        // load.
        if (_timer >= 0)
        {
            _timer -= Time.deltaTime;
        }
        else if (_timer < 0)
        {
            if (_weaponType == WEAPONTYPE.oneHanded)
            {
                oneHandedWeapon.CheckForReload();
            }
            else if (_weaponType == WEAPONTYPE.twoHanded)
            {
                twoHandedWeapon.CheckForReload();
            }
            _attackInProgress = false;
            _timer = -6;
        }
    }
    //===================================================================================================
    //========================CQC STUFF(CLOSE QUARTERS COMBAT)==================================================
    public void CQCControl()
    {
        // Close-quarters contact is on when the line between the two check points crosses an Enemy
        // or EnemyStunned collider while health is above zero. Otherwise it is switched off.
        LayerMask _layerMask = ((1 << LayerMask.NameToLayer("Enemy")) | (1 << (LayerMask.NameToLayer("EnemyStunned"))));
        if (Physics2D.Linecast(cQCCheckStart.position, cQCCheck.position, _layerMask) && currentHealth > 0)
        {
            anim.SetBool(hash.cQCBool, true);
        }
        else
        {
            if (anim.GetBool(hash.cQCBool))
            {
                anim.SetBool(hash.cQCBool, false);
            }
        }
    }
    //===========================================================================================================
    //================================BEINGHIT AND DIE STUFF==============================================
    public void Hurt(int _damage)
    {
        // Health is clamped to zero, and Death runs once, on the hit that takes the last health.
        currentHealth -= _damage;
        // The blink plays on every hit, including hits after death.
        damageEffects.Blink(damageEffectsWait, damageEffectsBlink);
        if (currentHealth <= 0)
        {
            if (currentHealth + _damage > 0)
                Death();
            currentHealth = 0;
        }
    }

    /// <summary>
    /// The amount is a percentage of base health, using integer division. For example, base 150
    /// with 25 adds 3750 / 100 = 37, capped at base health. Turning the particle object off and on
    /// restarts it only when it is not already playing.
    /// </summary>
    public void Heal(int _ammount)
    {
        if (!healParticle.isPlaying)
        {
            MasterAudio.FireCustomEvent("HealthPickUp");
            healParticle.gameObject.SetActive(false);
            healParticle.gameObject.SetActive(true);
        }
        currentHealth += (GetBaseHealth() * _ammount / 100);
        if (currentHealth > GetBaseHealth())
        {
            currentHealth = GetBaseHealth();
        }
    }
    public void Death()
    {
        // The game is saved and the game-over coroutine is started on this component, with 2
        // passed to GameOverScreen.
        anim.SetTrigger(hash.deathTrigger);
        // Passing false disables every control.
        SetControls(false);
        gameManager.SaveGame();
        StartCoroutine(gameManager.GameOverScreen(2));
    }
    public void SetControls(bool _enabled)
    {
        PlayerControls[Controls.jump] = _enabled;
        PlayerControls[Controls.movement] = _enabled;
        PlayerControls[Controls.rotation] = _enabled;
        PlayerControls[Controls.melee] = _enabled;
        PlayerControls[Controls.oneHanded] = _enabled;
        PlayerControls[Controls.twoHanded] = _enabled;
    }
    public void SoulTakeEffect()
    {
        if (!soulParticle.isPlaying)
        {
            MasterAudio.FireCustomEvent("MoneyPickUp");
            soulParticle.gameObject.SetActive(false);
            soulParticle.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Ramps the kickback offsets once per physics step. Each step in the first half of a length
    /// subtracts the force, and each later step adds it back. With a standing length of 4 and force
    /// 10, the offset goes -10, -20, -10, 0. With length 5 it ends at +10. The moving step is
    /// standing force times moving factor, for example 10 × 3 = 30.
    /// </summary>
    IEnumerator Shooting(MODE _mode)
    {
        int ifCounter_move = kickbackLength_move;
        int ifCounter_still = kickbackLength_still;
        int forLoopLength;
        if (kickbackLength_move >= kickbackLength_still)
        {
            forLoopLength = kickbackLength_move;
        }
        else
        {
            forLoopLength = kickbackLength_still;
        }
        // Runs for the longer of the two lengths, and each counter stops its own ramp after its
        // length.
        for (int i = 0; i < forLoopLength; i++)
        {
            if (ifCounter_move > 0)
            {
                if (i < kickbackLength_move / 2)
                {
                    if (_mode == MODE.dual)
                    {
                        // The weapon name is read every step, so a weapon change mid-ramp switches
                        // the force. A name missing from weaponArsenal throws
                        // KeyNotFoundException.
                        kickbackAdjustment_move -= weaponArsenal[gameManager.currentOneHanded.currentWeapon] * weaponArsenal[gameManager.currentOneHanded.currentWeapon+"_M"];
                    }
                    if (_mode == MODE.twohanded)
                    {
                        kickbackAdjustment_move -= weaponArsenal[gameManager.currentTwoHanded.currentWeapon] * weaponArsenal[gameManager.currentTwoHanded.currentWeapon + "_M"];
                    }
                }
                else
                {
                    if (_mode == MODE.dual)
                    {
                        kickbackAdjustment_move += weaponArsenal[gameManager.currentOneHanded.currentWeapon] * weaponArsenal[gameManager.currentOneHanded.currentWeapon + "_M"];
                    }
                    if (_mode == MODE.twohanded)
                    {
                        kickbackAdjustment_move += weaponArsenal[gameManager.currentTwoHanded.currentWeapon] * weaponArsenal[gameManager.currentTwoHanded.currentWeapon + "_M"];
                    }
                }
                ifCounter_move--;
            }
            if (ifCounter_still > 0)
            {
                if (i < kickbackLength_still / 2)
                {
                    if (_mode == MODE.dual)
                    {
                        kickbackAdjustment_still -= weaponArsenal[gameManager.currentOneHanded.currentWeapon];
                    }
                    if (_mode == MODE.twohanded)
                    {
                        kickbackAdjustment_still -= weaponArsenal[gameManager.currentTwoHanded.currentWeapon];
                    }
                }
                else
                {
                    if (_mode == MODE.dual)
                    {
                        kickbackAdjustment_still += weaponArsenal[gameManager.currentOneHanded.currentWeapon];
                    }
                    if (_mode == MODE.twohanded)
                    {
                        kickbackAdjustment_still += weaponArsenal[gameManager.currentTwoHanded.currentWeapon];
                    }
                }
                ifCounter_still--;
            }
            // One ramp step per physics step, in step with the velocity writes in
            // SpeedControlGravity.
            yield return new WaitForFixedUpdate();
        }
    }
    //==========================ABILITIES STUFF=================================
    public void Teleport(Vector3 _targetPosition)
    {
        // Moves the transform directly and leaves rigidbody velocity as it was.
        gameObject.transform.position = _targetPosition;
    }
    public void StopAllMovement()
    {
        // Turns off only the movement gate and leaves a small downward velocity. SetControls(true)
        // turns it back on.
        PlayerControls[Controls.movement] = false;
        rigidbody2D.velocity = new Vector2(0, -1);
    }
    protected enum StateFlag { on, off };

    
}
