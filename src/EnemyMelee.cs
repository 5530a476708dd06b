/*
 * Applies the parent Enemy's melee damage to a Player or SurvivalBase that enters the trigger,
 * then disables the collider. A Player hit also plays the parent's melee particle, if one is set
 * and not already playing.
 */
using UnityEngine;

public class EnemyMelee : MonoBehaviour 
{
    public Enemy parent;

    private int damage = 1;

    void Awake()
    {
        this.damage = this.parent.GetMeleeDamage();
    }
    
    //dealing melee damage
    void OnTriggerEnter2D(Collider2D _other)
    {
        if(_other.gameObject.tag == "Player")
        {
            _other.gameObject.GetComponent<Player>().Hurt(this.damage);
            
            this.gameObject.collider2D.enabled = false;

            if (parent.meleeAttackParticle != null && !parent.meleeAttackParticle.isPlaying)
            {
                parent.meleeAttackParticle.Play();
            }
        }


        //survival base damage
        if (_other.gameObject.tag == "SurvivalBase")
        {
            _other.gameObject.GetComponent<SurvivalBase>().Hurt(this.damage);
            
            // Turning the collider off here means each activation damages at most one target.
            this.gameObject.collider2D.enabled = false;
        }

    } //OnTriggerEnter2D

} //class
