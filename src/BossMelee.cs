/*
 * Hurts a Player-tagged object that enters the trigger, using the melee damage read from the
 * parent Boss in Awake.
 */
using UnityEngine;

public class BossMelee : MonoBehaviour 
{
    public Boss parent;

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
            
            // Disabling the collider stops further hits until something enables it again.
            this.gameObject.collider2D.enabled = false;
        }

    } //OnTriggerEnter2D

} //class
