using UnityEngine;

public class Totem : MonoBehaviour 
{
    public PLAYERSTAT stat;
    public int[] pricePerLevel;

    //the branches thats activated
    public GameObject[]     branches;

    //tier level base
    public SpriteRenderer   upgradeTierSpritebase;
    public Sprite[]         upgradeTierSprites;

    //the target of the useGUI
    public GameObject   highLight;
    public Transform    useGuiTarget;


    //our stat strings
    private string statString;

    //our gamemanager
    private GameManager gameManager;

    //which totem pedestal level that should be used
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
        this.gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();

        // The PlayerPrefs key comes from the enum name, so renaming a PLAYERSTAT value orphans any
        // saved level.
        this.statString = "PlayerStat" + this.stat.ToString() + "LVL";

        this.UpdatePedestal();
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Buying needs four things: the interact press, the player in the trigger, a next level
        // that exists, and enough money for that next level. statLevel starts at -1, so the first
        // price is index 0.
        if(InputManager.buttonsPressed[Buttons.interact] && isPlayerInTrigger && 
            this.statLevel < this.pricePerLevel.Length -1 && this.gameManager.money >= this.pricePerLevel[this.statLevel + 1])
        {
            this.SaveStat();
        }
	}

    //player colliding with the stat totems
    void OnTriggerStay2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            // This check stops pricePerLevel[statLevel+1] from running past the end when the stat
            // is already at its maximum.
            if (!this.isPlayerInTrigger && this.pricePerLevel.Length > this.statLevel + 1)
            {
                // The price turns inactive when the player cannot afford it, but it is still
                // shown.
                if (this.pricePerLevel[this.statLevel + 1] <= this.gameManager.money)
                    this.gameManager.useGUI.SetTarget(this.useGuiTarget, this.pricePerLevel[this.statLevel + 1].ToString(), null, TEXTCOLOR.active);
                else
                    this.gameManager.useGUI.SetTarget(this.useGuiTarget, this.pricePerLevel[this.statLevel + 1].ToString(), null, TEXTCOLOR.inActive);
            }

            this.isPlayerInTrigger = true;
            
            //make sure we set our gm flags as well
            this.gameManager.isPlayerInTrigger = true;


            // Once the maximum level is reached, the highlight is not turned back on.
            if (this.pricePerLevel.Length > this.statLevel + 1)
            {
                this.highLight.SetActive(true);
            }

        }
    }

    //player leaving the collider;
    void OnTriggerExit2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            this.isPlayerInTrigger = false;
            
            //sett flags
            this.gameManager.isPlayerInTrigger = false;

            //hide the gui
            this.gameManager.useGUI.HideGUI();

            //higlight view
            this.highLight.SetActive(false);

        }
    } //OnTriggerExit2D

    //update the pedestal
    private void UpdatePedestal()
    {
        //first update the tier text
        if (this.pricePerLevel.Length > this.statLevel + 1 && this.isPlayerInTrigger)
        {
            // This refreshes the price after a purchase while the player is still standing in the
            // trigger.
            if (this.pricePerLevel[this.statLevel + 1] <= this.gameManager.money)
                this.gameManager.useGUI.SetTarget(this.useGuiTarget, this.pricePerLevel[this.statLevel + 1].ToString(), null, TEXTCOLOR.active);
            else
                this.gameManager.useGUI.SetTarget(this.useGuiTarget, this.pricePerLevel[this.statLevel + 1].ToString(), null, TEXTCOLOR.inActive);
        }
        else
        {
            // Past the maximum level, or when the player is not in the trigger, the highlight and
            // prompt are hidden.
            this.highLight.SetActive(false);
            this.gameManager.useGUI.HideGUI();
        }


        //if not a stat exist, init a new one
        if (!PlayerPrefs.HasKey(this.statString))
        {
            // A missing key is saved as -1, meaning nothing bought, and statLevel keeps its
            // default of -1.
            PlayerPrefs.SetInt(this.statString, -1);
        }
        else
        {
            this.statLevel = PlayerPrefs.GetInt(this.statString);
        }

        //deactivate all branches
        for(int i = 0; i < this.branches.Length; i++)
        {
            this.branches[i].SetActive(false);
        }

        //if statlevel is -1 it does not exist(it is really level 0)
        if(this.statLevel > -1)
        {
            // Tier maths: level+1 divided by branches.Length. When it divides exactly, the last
            // bulb of the lower tier is still used. With 4 branches, level 3 gives 4/4=1, minus 1
            // = tier 0 with all 4 bulbs.
            this.pedestalLevel = (this.statLevel + 1) / branches.Length;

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
            // On tier 0 the bulb index equals the level, and -1 lights nothing.
            this.pointsToActivate   = this.statLevel;
        }

        //make sure we dont underflow
        if(this.pointsToActivate >= 0)
        {
            //activate how many tiers we need
            for (int i = 0; i <= this.pointsToActivate; i++)
            {
                this.branches[i].SetActive(true);
            }
        }

    } //UpdatePedestal()

    //save the stat
    void SaveStat()
    {
        MasterAudio.FireCustomEvent("SkillLevelUp");

        // The level is incremented before the charge, so the money removed is the price at the new
        // level's index.
        this.statLevel++;
        
        this.gameManager.RemoveMoney(this.pricePerLevel[this.statLevel]);

        // It is saved right away, then the pedestal is redrawn from PlayerPrefs.
        PlayerPrefs.SetInt(this.statString, this.statLevel);

        this.UpdatePedestal();
    }

} //class
