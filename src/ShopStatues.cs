using UnityEngine;

public class ShopStatues : MonoBehaviour
{
    public PLAYERSTAT stat;

    //the branches thats activated
    public GameObject[] branches;

    //tier level base
    public SpriteRenderer upgradeTierSpritebase;
    public Sprite[] upgradeTierSprites;

    //the target of the useGUI
    public GameObject highLight;
    public Transform useGuiTarget;

    //our gamemanager
    private GameManager gameManager;

    //which statueslevel that should be used
    private int pedestalLevel;

    //how many bulbs to activate
    private int pointsToActivate;

    //the level of the stat
    private int statLevel = -1;

    //flag if player is in trigger
    private bool isPlayerInTrigger;

	// Use this for initialization
	void Start ()
    {
        this.gameManager = GameManager.get;

        //init the pedest
        this.UpdatePedestal();
    }

    //when save has been loaded
    public void UpdatePedestal()
    {
        // UpdatePedestal can be called after a save loads, possibly before Start, so the manager
        // is fetched here if it is still missing.
        if (this.gameManager == null)
        {
            this.gameManager = GameManager.get;
        }

        //get the level for this stat instances;
        switch (this.stat)
        {
            case PLAYERSTAT.health:
                this.statLevel = this.gameManager.currentPlayerChar.GetComponent<Player>().playerLevel;

                break;

            case PLAYERSTAT.pistol:

                this.statLevel = this.gameManager.currentOneHanded.weaponLevel;

                break;

            case PLAYERSTAT.rifle:

                this.statLevel = this.gameManager.currentTwoHanded.weaponLevel;

                break;

            case PLAYERSTAT.melee:

                this.statLevel = this.gameManager.currentMelee.weaponLevel;

                break;

        } //switch()


        //deactivate all branches
        for(int i = 0; i < this.branches.Length; i++)
        {
            this.branches[i].SetActive(false);
        }

        //if statlevel is -1 it does not exist(it is really level 0)
        if(this.statLevel > -1)
        {
            // Every branches.Length levels form one tier, and the last bulb of a tier stays on
            // that tier. With 3 branches, level 2 gives (3)/3=1, minus 1 = tier 0, so all 3 bulbs
            // light. Level 3 gives 4/3=1, so tier 1 with 1 bulb.
            this.pedestalLevel = (this.statLevel+ 1) / branches.Length;

            //special case for pedestall level
            if ((this.statLevel + 1) % branches.Length == 0)
                this.pedestalLevel -=  1;
        }
        else
        {
            this.pedestalLevel = 0;
        }

        //set the sprite
        this.upgradeTierSpritebase.sprite = this.upgradeTierSprites[this.pedestalLevel];

        //how many leds to activate
        if (this.pedestalLevel > 0)
        {
            //subtract one so its a proper index      
            if ((this.statLevel + 1) % branches.Length == 0)
                this.pointsToActivate = this.branches.Length - 1;
            else
                this.pointsToActivate   = (this.statLevel + 1)% this.branches.Length - 1;

        }
        else
        {
            // On tier 0 the level itself is the last bulb index, so level 0 lights one bulb and
            // level -1 lights none.
            this.pointsToActivate   = this.statLevel;
        }

        //make sure we dont underflow
        if(this.pointsToActivate >= 0)
        {
            //activate how many tiers we need
            for (int i = 0; i <= this.pointsToActivate; i++)
            {
                // Bulbs 0 through pointsToActivate inclusive are lit. The value must stay below
                // branches.Length.
                this.branches[i].SetActive(true);
            }
        }

    } //UpdatePedestal()

} //class
