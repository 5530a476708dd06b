/*
 * A projectile that ignores walls. On hitting the player it spawns its destroy particle and fires
 * an audio event, then leaves the damage and destroy to the base class.
 */
using UnityEngine;

public class ProjectileDoctore : Projectile 
{
    public ParticleSystem destroyParticle;

    public override void WallHit()
    {
        //do nothing
    }

    //overriding hurt plauer
    public override void HurtPlayer(Collider2D _Other)
    {
        // particle
        GameObject.Instantiate(this.destroyParticle, this.transform.position, Quaternion.identity);

        //play audio
        MasterAudio.FireCustomEvent("DoctoreBulletHit");

        base.HurtPlayer(_Other);
    }
} //class
