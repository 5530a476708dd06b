using UnityEngine;

public class PoleArm : MonoBehaviour 
{
    public Enemy enemy;

    //to inflict dmg
    private Player player;

    //damage stats
    private float damageTimer;
    public int meleeDamagePercent = 2;
    public float delay = 0.3f;

	// Use this for initialization
	void Start ()
    {
        this.player = GameObject.FindWithTag("GameController").GetComponent<GameManager>().currentPlayerChar.GetComponent<Player>();
	}

    //player colliding with the polearm
    void OnTriggerStay2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            //make sure the player can be interacted with
            if(this.damageTimer <= 0)
            {
                // This deals a percentage of the enemy's melee damage with integer division. With
                // the default 2%, damage below 50 rounds down to 0.
                this.player.Hurt(this.enemy.GetMeleeDamage() * this.meleeDamagePercent/100);

                // The first contact hits at once, then once every delay seconds while contact
                // lasts.
                this.damageTimer = this.delay;
            }
            else
            {
                // The timer only counts down while the player stays in the trigger.
                this.damageTimer -= Time.deltaTime;
            }
        }

    }

    //player leaving the collider
    void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            // This reset lets the next entry hit right away.
            this.damageTimer = 0;
        }
    }

}//class
