using UnityEngine;

public class Washington : Player
{
	// Use this for initialization
	void Start ()
    {
        this.initVars();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Input is read each frame in Update, while FixedUpdate applies gravity and jumping, so
        // physics stays on the fixed timestep.
        this.horizontalAxis = this.HorizontalAxisControl();
        this.curState = this.anim.GetCurrentAnimatorStateInfo(0);

        // The character is rotated only when the direction changes, not every frame.
        if(this.DirectionChanged())
            this.RotateChar(this.dir);

        //melee
        this.MeleeControl();

        //pew pew
        this.OneHandedControl();

        //pui pui
        this.TwoHandedControl();

        this.MovementControl();

        //cqc
        this.CQCControl();

        //slow speed
        this.SlowSpeedControl();

    } //Update()

    /// <summary>
    /// Gravity runs before jumping, so the jump logic sees the velocity this step has already
    /// adjusted.
    /// </summary>
    private void FixedUpdate()
    {
        //speed control
        this.SpeedControlGravity();

        //jumping control
        this.JumpingControl();

    } //FixedUpdate()
}
