using UnityEngine;

public class ProjectileSlowing : Projectile 
{
    //slow down the target
    public float slowTime = 1.0f;
    public int slowChancePercent = 10;

    public override Enemy HurtEnemy(Collider2D _Other, bool _destroy = true)
    {
        //hurt the enemy
        Enemy e = base.HurtEnemy(_Other, false);

        //init the slowtimer
        e.SlowDown(this.slowTime, this.slowChancePercent);

        //destroy
        Destroy(this.gameObject);

        return e;
    }
} //class
