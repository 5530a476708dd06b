using UnityEngine;

public class Melee : Weapon
{
    public MELEETYPE meleeType;
    public LayerMask collisionLayers;

    //the player
    private Player player;

    public ParticleSystem bloodParticle;
    public GameObject armorParticleL;
    public GameObject armorParticleR;

    //how many times a melee has hit within melee radiu
    private int hitCount;

    //base damage for the melee
    private int damage;

    //bleed info values
    public float bleedTime = 2.0f;
    public int bleedDMGPercent = 10;
    public int looseDamagePercent = 10;


	// Use this for initialization
	void Awake ()
    {
        //init
        this.Init();

        //set the firing mode
        this.firingMode = FIRINGMODE.melee;

        //get the base damage persistent throughout the hit sequence.
        this.damage = this.GetDamage();
    }

    void Update()
    {
    }
  
    public override void MeleeDamage(Collider2D _Other)
    {
        //make sure the enemy is not behind
        Player player = this.gameManager.currentPlayerChar.GetComponent<Player>();

        //we hit enemy.
        if((player.characterDirection == DIRECTION.left && _Other.transform.position.x >  player.transform.position.x) ||
            (player.characterDirection == DIRECTION.right && _Other.transform.position.x <  player.transform.position.x))
        {
            //do nothing
        }
        else if(_Other.tag == "Enemy")
        {
            Enemy e = _Other.GetComponent<Enemy>();

            //if it has a shield, we should not damage the enemy
            if (e.hasShield && e.currentShield > 0)
            {
                //do nothing;
            }
            else if (e.hasArmor && e.currentArmor > 0)
            {
                //player is standing right of the enemy
                if (transform.position.x > e.transform.position.x)
                {
                    // The armor particle side follows the weapon's x position relative to the
                    // enemy.
                    GameObject.Instantiate(this.armorParticleR, e.collider2D.bounds.center, Quaternion.identity);
                }
                else
                {
                    //player is standing left of the enemy
                    GameObject.Instantiate(this.armorParticleL, e.collider2D.bounds.center, Quaternion.identity);
                }
            }
            else
            {
                //blood
                GameObject.Instantiate(this.bloodParticle, e.collider2D.bounds.center, Quaternion.identity);
            }

            //hurt!
            e.Hurt(this.damage);
       
            //start bleeding
            e.StartBleeding(this.damage * this.bleedDMGPercent/100, this.bleedTime);


            //reduce damage for each enemy hit
            this.damage = this.damage - this.damage * this.looseDamagePercent/ 100;

            //if this is the first time, display the hurt enemies health bar
            if (this.hitCount == 0)
            {
                this.gameManager.hudManager.ShowEnemyBar(e);
            }
            
            this.hitCount++;
        }
        else if(_Other.tag == "EnemyEnvironment")
        {
            EnemyEnvironment ee = _Other.GetComponent<EnemyEnvironment>();

            // Environment and bosses take full level damage, ignoring any falloff from multiple
            // hits.
            ee.Hurt(GetDamage());
        }
        else if(_Other.tag == "Boss")
        {
            Boss b = _Other.GetComponent<Boss>();

            //show enemy bar
            this.gameManager.hudManager.ShowEnemyBar(b);

            b.Hurt(GetDamage());
        }

    } //MeleeDamage()
    
    /// <summary>
    /// Call this at the start of each swing, or the falloff and the hit count carry over.
    /// </summary>
    public void reset()
    {
        this.damage = this.GetDamage();
        this.hitCount = 0;
    }

    
    public int GetDamage()
    {
        // weaponLevel must be a valid index into weaponStatsPerLevel.
        return this.weaponStatsPerLevel[this.weaponLevel].baseDamagePerLevel;
    }

}//class
