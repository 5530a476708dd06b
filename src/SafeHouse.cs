/*
 * Tells the game manager whether the player is inside this trigger zone. PoisonManager reads that
 * flag to drain poison instead of building it up.
 */
using UnityEngine;

public class SafeHouse : MonoBehaviour
{

    private bool isPlayerInTrigger;

    private GameManager gameManager;

    void Awake()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
    }

    void OnTriggerStay2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            // The flag is set again on every stay callback, so another zone's exit cannot leave it
            // cleared while the player is still inside.
            isPlayerInTrigger = true;
            gameManager.isPlayerInSafehouse = isPlayerInTrigger;

        }
    }

    void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            isPlayerInTrigger = false;
            gameManager.isPlayerInSafehouse = isPlayerInTrigger;
        }
    }
}
