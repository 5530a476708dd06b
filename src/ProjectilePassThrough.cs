using UnityEngine;
using System.Collections.Generic;

public class ProjectilePassThrough : Projectile 
{
    //the hurt count - same as melee to give effect that the damage is resuted between
    //each hit
    protected int hitCount;

    //loose damage % modifier
    public int looseDamagePercent = 10;

    //we save what enemies the bullett has hit
    private List<Enemy> enemies = new List<Enemy>();

    //we can only hit an entity once
    public override Enemy HurtEnemy(Collider2D _Other, bool _destroy = true)
    {

        Enemy _enemy = _Other.GetComponent<Enemy>();
        
        //exit if we already hit the enemy
        if(this.enemies.Exists(element => element == _enemy))
        {
            return _enemy;
        }

        //add a casualty
        this.enemies.Add(_enemy);

        //if it has a shield, we should not damage the enemy
        if(_enemy.hasShield && _enemy.currentShield > 0)
        {
            //do nothing;
        }
        else if(_enemy.hasArmor && _enemy.currentArmor > 0)
        {
            //player is standing right of the enemy
            if(transform.position.x > _enemy.transform.position.x)
            {
                GameObject.Instantiate(this.armorParticleR, this.gameObject.transform.position, Quaternion.identity);
            }
            else
            {
                //player is standing left of the enemy
                GameObject.Instantiate(this.armorParticleL, this.gameObject.transform.position, Quaternion.identity);
            }
        }
        else
        {
            //blood
            GameObject.Instantiate(this.bloodParticle, this.gameObject.transform.position, Quaternion.identity);
        }

        //hurt!
        _enemy.Hurt(this.bulletDamage);

        //reduce damage for the next hit
        this.bulletDamage = this.bulletDamage - this.bulletDamage * this.looseDamagePercent/100;


        //if this is the first time, display the hurt enemies health bar
        if (this.hitCount == 0)
        {
            this.gameManager.hudManager.ShowEnemyBar(_enemy);
        }
        
        this.hitCount++;

        //return the enemy for further reference
        return _enemy;
    }


} //class
