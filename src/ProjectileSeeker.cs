using UnityEngine;

public class ProjectileSeeker : Projectile 
{
    public ParticleSystem destroyParticle;

    //seeking props
    public float flySpeed = 3;
    public float rotationSpeed = 3;

    //distance traveled
    private float distanceTravelled;
    private Vector3 lastPosition;

    void Start()
    {
        this.lastPosition = this.transform.position;
    }

    void Update()
    {
        // Only player-targeted seekers steer. Others only count their distance.
        if(this.bulletTarget == BULLETTARGET.player)
        {
            this.FlyToTarget(GameManager.get.currentPlayerChar.transform);
        }

        //distance between frames
        this.distanceTravelled += Vector3.Distance(this.transform.position, this.lastPosition);

        this.lastPosition = this.transform.position;

        if(this.distanceTravelled > destroyDistance)
            this.DistanceDestroy();
    }

    //fly towards target
    private void FlyToTarget(Transform _target)
    {
        //fly towards the player
        Quaternion rotationTowards = Quaternion.LookRotation(Vector3.forward, _target.collider2D.bounds.center - this.transform.position);
        
        // This is frame-rate-scaled Lerp smoothing, so higher rotationSpeed turns more sharply.
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rotationTowards, Time.deltaTime * this.rotationSpeed);
        
        //fly forzzzzzzz
        this.transform.position += this.transform.up * this.flySpeed  *  Time.deltaTime;
    }

    //overriding so we can play audio
    public override void HurtPlayer(Collider2D _Other)
    {
        // particle
        GameObject.Instantiate(this.destroyParticle, this.transform.position, Quaternion.identity);


        //play audio
        MasterAudio.FireCustomEvent("BossBulletExp");

        base.HurtPlayer(_Other);
    }

    //wallHit
    public override void WallHit()
    {
        //do nothing
    }

    //we are supposied to be able to kill it
    public override void DistanceDestroy()
    {
        // particle
        GameObject.Instantiate(this.destroyParticle, this.transform.position, Quaternion.identity);


        //play audio
        MasterAudio.FireCustomEvent("BossBulletExp");

        // Particles and audio play before the base destroy runs.
        base.DistanceDestroy();
    }

} //class
