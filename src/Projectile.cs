using UnityEngine;

public class Projectile : MonoBehaviour 
{    
    public BULLETTARGET bulletTarget;
    public BULLETCOLDETECTIONTYPE BulletColDetection;
    public LayerMask collisionLayers;
    public Vector3 startPos;

    //parent
    [HideInInspector]
    public Weapon parentWeapon;
    //what should happen if bullet hits a wall
    public ParticleSystem wallHitParticle;
    public ParticleSystem bloodParticle;
    public GameObject armorParticleL;
    public GameObject armorParticleR;


    //distance from player when it should destroy
    public float destroyDistance = 50;

    //weapon information
    [HideInInspector]
    public int bulletDamage;

    //gameManager
    protected GameManager gameManager;

    //reference
    protected Vector3 previousPosition;

    //small ray flag
    private bool checkOnce;

    //teleport pos
    private Vector3 teleportPosition;

    //who the bullet can hurt
    public enum BULLETTARGET
    {
        enemy = 0,
        player = 1,
    }

    
    void Awake()
    {
        // previousPosition is seeded one unit behind the bullet, against the player's facing. That
        // gives the SmallRays check a direction on its first frame.
        this.gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();

        if (this.gameManager.currentPlayerChar.GetComponent<Player>().characterDirection == DIRECTION.left)
        {
            this.previousPosition = new Vector3(this.transform.position.x + 1, this.transform.position.y, this.transform.position.z);
        }
        else
        {
            this.previousPosition = new Vector3(this.transform.position.x - 1, this.transform.position.y, this.transform.position.z);
        }

    } //Awake()
    
    void Start ()
    {
        // Ray-detected projectiles have their own collider turned off so they do not also hit
        // through OnTriggerEnter2D.
        if(this.BulletColDetection != BULLETCOLDETECTIONTYPE.OnTriggerEnter && this.collider2D != null)
        {
            //start the collider only for specific pojectile type
            this.collider2D.enabled = false;
        }

        // The distance limit is measured from the spawn position.
        this.startPos = this.gameObject.transform.position;

        this.CollisionControl();
    }
	
	// Update is called once per frame
	void Update ()
    {
        //destroy when travelled too far
        if (Mathf.Abs(Vector3.Distance(this.gameObject.transform.position, this.startPos)) > this.destroyDistance)
        {
            this.DistanceDestroy();
        }

        this.CollisionControl();

        //set the previous position
        this.previousPosition = this.transform.position;

    } //Update()

	void LateUpdate ()
    {
	}//LateUpdate()



    private void CollisionControl()
    {


        //from this position
        Vector2 fromSmallRay = new Vector2(transform.position.x, transform.position.y);

        //to this position
        float smallRayLength = this.destroyDistance;

        // LargeRay casts the full destroyDistance horizontally, in the direction of the velocity's
        // x sign, and only along x.
        if (rigidbody2D.velocity.x < 0)
        {
            smallRayLength = -this.destroyDistance;
        }

        //small ray pos
        Vector2 toSmallRay = new Vector2(transform.position.x + smallRayLength, transform.position.y);

        RaycastHit2D hit;

        //type OnTriggerEnter are bullets that has their own collider attached
        if (this.BulletColDetection == BULLETCOLDETECTIONTYPE.OnTriggerEnter)
        {
            return;
        }
        else if (this.BulletColDetection == BULLETCOLDETECTIONTYPE.LargeRay)
        {
            //check just once
            if(this.checkOnce)
            {   
                return;
            }

            //linecast to destroy dist
            hit = Physics2D.Linecast(fromSmallRay, toSmallRay, this.collisionLayers);

            if (hit.collider != null && this.ShouldHurt(hit.collider))
            {
                //flag
                this.checkOnce = true;

                //to avoid good collision
                this.transform.position = hit.point;

                this.Hurt(hit.collider);
            }
        }
        else if (this.BulletColDetection == BULLETCOLDETECTIONTYPE.SmallRays)
        {
            //get the previous vector to current pos
            toSmallRay = fromSmallRay + fromSmallRay - new Vector2(this.previousPosition.x, this.previousPosition.y);

            //only check for collision between the start/end points(small ray)
            hit = Physics2D.Linecast(fromSmallRay, toSmallRay, this.collisionLayers);

            if (hit.collider != null && this.ShouldHurt(hit.collider))
            {
                //flag
                this.checkOnce = true;

                //to avoid good collision
                this.transform.position = hit.point;

                this.Hurt(hit.collider);
            }
        }

    } //CollisionControl()




    //for collision with platforms
    void OnTriggerEnter2D(Collider2D _Other)
    {
        // Trigger hits take the same routing as ray hits, but skip the ShouldHurt filter.
        this.Hurt(_Other);

    } //OnTriggerEnter2D()



    /// <summary>
    /// This must match the branches in Hurt. A hit that passes here but is ignored by Hurt leaves
    /// the bullet alive.
    /// </summary>
    private bool ShouldHurt(Collider2D _Other)
    {
        //if enemy has been hit
        if(_Other.gameObject.tag == "Enemy" && this.bulletTarget == BULLETTARGET.enemy)
        {   
            return true;
        }

        //if player
        else if(_Other.gameObject.tag == "Player" && this.bulletTarget == BULLETTARGET.player)
        {
            return true;
        }

        //if wall detected project destroyed itself
        else if(_Other.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            return true;
        }
        //if environment has been hit
        else if (_Other.gameObject.tag == "EnemyEnvironment" && this.bulletTarget == BULLETTARGET.enemy)
        {
            return true;
        }
        //if boss damage
        else if (_Other.gameObject.tag == "Boss" && this.bulletTarget == BULLETTARGET.enemy)
        {
            return true;
        }


        return false;
    }

    //hurt something
    private void Hurt(Collider2D _Other)
    {
        //if enemy has been hit
        if(_Other.gameObject.tag == "Enemy" && this.bulletTarget == BULLETTARGET.enemy)
        {   
            this.HurtEnemy(_Other, true);
        }

        //if player
        else if(_Other.gameObject.tag == "Player" && this.bulletTarget == BULLETTARGET.player)
        {
            this.HurtPlayer(_Other);
        }

        //if wall detected project destroyed itself
        else if(_Other.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            this.WallHit();
        }
        //if environment has been hit
        else if (_Other.gameObject.tag == "EnemyEnvironment" && this.bulletTarget == BULLETTARGET.enemy)
        {
            this.HurtEnvironment(_Other);
        }
        //if boss damage
        else if (_Other.gameObject.tag == "Boss" && this.bulletTarget == BULLETTARGET.enemy)
        {
            this.HurtBoss(_Other);
        }
    }

    //hurt enemy
    public virtual Enemy HurtEnemy(Collider2D _Other, bool _destroy = true)
    {
        //make sure the bullet has not
        Enemy e = _Other.GetComponent<Enemy>();

        //if it has a shield, we should not damage the enemy
        if(e.hasShield && e.currentShield > 0)
        {
            //do nothing;
        }
        else if(e.hasArmor && e.currentArmor > 0)
        {
            //player is standing right of the enemy
            if(transform.position.x > e.transform.position.x)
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
        e.Hurt(this.bulletDamage);

        //freeze that puppy
        FreezeTime.get.StartTimeFreeze(0, 0.01f, 0);

        //if this is the first time, display the hurt enemies health bar
        this.gameManager.hudManager.ShowEnemyBar(e);

        //destroy the gameobject
        if (_destroy)
            Destroy(this.gameObject, 0.01f);

        //return the enemy for further reference
        return e;
    }


    //hurt boss
    public virtual void HurtBoss(Collider2D _Other)
    {
        //make sure the bullet has not
        Boss b = _Other.GetComponent<Boss>();

        //hurt! 
        b.Hurt(this.bulletDamage);

        //create blood
        GameObject.Instantiate(this.bloodParticle, this.gameObject.transform.position, Quaternion.identity);

        //if this is the first time, display the hurt enemies health bar
        this.gameManager.hudManager.ShowEnemyBar(b);

        //destroy the gameobject
        Destroy(this.gameObject);
    }

    //hurt the player
    public virtual void HurtPlayer(Collider2D _Other)
    {
        //make sure the bullet has not
        Player p = _Other.GetComponent<Player>();

        p.Hurt(this.bulletDamage);

        //create blood
        GameObject.Instantiate(this.bloodParticle, this.gameObject.transform.position, Quaternion.identity);

        //destroy the gameobject
        Destroy(this.gameObject);
    }


    //hit the wall
    public virtual void WallHit()
    {   
        //create wall hit particle
        GameObject.Instantiate(this.wallHitParticle, this.transform.position, Quaternion.identity);

        //play audio
        MasterAudio.FireCustomEvent("WallHit");

        //destroy the gameobject
        Destroy(this.gameObject);
    }

    //hurt the environment
    public virtual void HurtEnvironment(Collider2D _Other)
    {
        EnemyEnvironment ee = _Other.GetComponent<EnemyEnvironment>();

        ee.Hurt(this.bulletDamage);

        //destroy the gameobject
        Destroy(this.gameObject);
    }

    //set the damage for level up from weapon
    public void SetWeaponBaseDamage(int _damage)
    {
        this.bulletDamage = _damage;
    }

    //run out of distance
    public virtual void DistanceDestroy()
    {
        Destroy(this.gameObject);
    }

} //class
