/*
 * Turns animator parameter, state and tag names into integer hashes once and keeps them in public
 * fields, so Animator calls elsewhere can pass ints instead of strings. State hashes use
 * "Layer.State" paths, while parameters and the tag use bare names.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour 
{
	//This varaibles are meant to be used as an index for the animations Layers
	//So that we don't have to use a string to identifiy a state. 
	public int locomotionState;
	public int idleState;

	public int speedFloat;
	public int jumpBool;
    public int landBool;
	public int jumpState;

	public int meleeTrigger;
	public int meleeRandomInt;
    public int oneHandedTrigger;
    public int oneHandedAnimID;
    public int twoHandedTrigger;
    public int twoHandedAnimID;
    public int rangedTrigger;
    public int rangedAnimID;
    
    public int dualBool;
    public int cQCBool;

	public int startTrigger;
	public int deathTrigger;

	public int fallBool;
	public int stunnedBool;
	public int hitTrigger;

	public int melee1State;
	public int meleeTag;
	public int melee2State;
	public int melee3State;

	public int directionFloat;
	public int wakeUpTrigger;
	public int stunnedState;
	public int hitStunnedTrigger;
	public int StunTrigger;

	public int deadState;
	public int wakeUpState;
	public int rangedState;
	public int endShootingTrigger;

	/// <summary>
	/// The fields hold 0 until this Awake runs, so a script reading them during its own Awake may
	/// see unset values.
	/// </summary>
	void Awake ()
	{
		// These include the layer name, so they match only full-path state hashes, not hashes of
		// short state names.
		locomotionState = Animator.StringToHash("Base Layer.Locomotion");
		idleState = Animator.StringToHash("Base Layer.Idle");
		jumpState = Animator.StringToHash("Jump.Jump");
		
		// Hashes the same string as meleeTrigger below, so both fields hold the same int; one is
		// compared as a state tag, the other passed as a parameter.
		meleeTag = Animator.StringToHash("Melee");
		
		// Full paths for three states on a layer named Melee.
		melee1State = Animator.StringToHash("Melee.MeleeAttack1");
		melee2State = Animator.StringToHash("Melee.MeleeAttack2");
		melee3State = Animator.StringToHash("Melee.MeleeAttack3");
		
		stunnedState = Animator.StringToHash("Base Layer.Stunned");

		// Bare parameter names; each must match the controller's parameter exactly, including
		// case, or the Animator call finds no parameter.
		speedFloat = Animator.StringToHash ("Speed");
		jumpBool = Animator.StringToHash("Jump");
        landBool = Animator.StringToHash("Land");

		directionFloat = Animator.StringToHash ("Direction");

		
		meleeTrigger = Animator.StringToHash("Melee");
		meleeRandomInt = Animator.StringToHash("MeleeRandom");

        oneHandedTrigger = Animator.StringToHash("OneHanded");
        oneHandedAnimID = Animator.StringToHash("OneHandedAnim");
        twoHandedTrigger = Animator.StringToHash("TwoHanded");
        twoHandedAnimID = Animator.StringToHash("TwoHandedAnim");
        rangedTrigger = Animator.StringToHash("Ranged");
        rangedAnimID = Animator.StringToHash("RangedAnim");

        dualBool = Animator.StringToHash("Dual");
        cQCBool = Animator.StringToHash("CQC");

        startTrigger = Animator.StringToHash("Start");
        deathTrigger = Animator.StringToHash("Death");

        fallBool = Animator.StringToHash("Fall");
        stunnedBool = Animator.StringToHash("Stunned");
        hitTrigger = Animator.StringToHash("Hit");

        wakeUpTrigger = Animator.StringToHash("WakeUp");
        hitStunnedTrigger = Animator.StringToHash("StunnedHit");
        // "Stun", "Stunned" and "StunnedHit" are three different parameters and hash to different
        // ints.
        StunTrigger = Animator.StringToHash("Stun");

        wakeUpState = Animator.StringToHash("Base Layer.WakeUp");
        deadState = Animator.StringToHash("Base Layer.Death");
        rangedState = Animator.StringToHash("Base Layer.Ranged");
        endShootingTrigger = Animator.StringToHash("EndShooting");
	}

    
}
