using UnityEngine;

public class TeleportDoor : MonoBehaviour {

    public Transform teleportPoint;
    private bool isPlayerInTrigger;

	// Update is called once per frame
	void Update ()
    {
        // Teleports on the melee button, not interact. The flag is then cleared, so the next stay
        // step must set it again before another teleport.
        if(InputManager.buttonsPressed[Buttons.melee] && isPlayerInTrigger)
        {
            GameObject.FindWithTag("GameController").GetComponent<GameManager>().currentPlayerChar.transform.position = teleportPoint.position;
            isPlayerInTrigger = false;
        }
	}

    void OnTriggerStay2D(Collider2D _other)
    {
        // Other colliders in the trigger leave the flag alone; OnTriggerExit2D clears it.
        if(_other.tag == "Player")
        {
            isPlayerInTrigger = true;
        }

        if(_other == null)
        {
            isPlayerInTrigger = false;
        }
    }

    void OnTriggerExit2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            isPlayerInTrigger = false;
        }
    }
}
