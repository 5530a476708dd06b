using UnityEngine;

public class ProjectileStun : Projectile 
{
    //the stun strength(favable against flying enemies)
    public int stunChanceMod = 0;

    public override Enemy HurtEnemy(Collider2D _Other, bool _destroy = true)
    {
        //hurt the enemy
        Enemy e = base.HurtEnemy(_Other, false);

        //stun the shit out of him!
        e.CQCHURT(0, this.stunChanceMod);

        //destroy
        Destroy(this.gameObject);

        return e;
    }
}
