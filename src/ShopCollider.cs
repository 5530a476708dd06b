using UnityEngine;

public class ShopCollider : MonoBehaviour 
{
    public GameObject highLight;

    //the target of the useGUI
    public Transform useGuiTarget;

    //our gamemanager
    private GameManager gameManager;

    //if the player is inside the trigger
    private bool isPlayerInTrigger;


	// Use this for initialization
	void Start () 
    {
        this.gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
    }
	
	// Update is called once per frame
	void Update () 
    {
             // The shop opens only while the player is inside the trigger and presses interact on
             // that frame.
             if(InputManager.buttonsPressed[Buttons.interact] && isPlayerInTrigger)
        {
            this.gameManager.hudManager.OpenShop();
        }
	}

    //player colliding with the shop
    void OnTriggerStay2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            // The prompt is set only on the first stay callback, because OnTriggerStay2D fires
            // every physics step while the player overlaps.
            if(!this.isPlayerInTrigger)
            {
                this.gameManager.useGUI.SetTarget(this.useGuiTarget, null, "Open Shop", TEXTCOLOR.active);
            }

            // This flag is mirrored on the game manager so other systems know an interaction
            // prompt is showing.
            this.isPlayerInTrigger = true;
            
            //make sure we set our gm flags as well
            this.gameManager.isPlayerInTrigger = true;


        }
    }

    //player leaving the collider;
    void OnTriggerExit2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            // On exit, the local flag, the manager flag, the prompt and the highlight are all
            // cleared together.
            this.isPlayerInTrigger = false;
            
            //sett flags
            this.gameManager.isPlayerInTrigger = false;

            //hide the gui
            this.gameManager.useGUI.HideGUI();

            //higlight view
            this.highLight.SetActive(false);

        }
    } //OnTriggerExit2D
}
