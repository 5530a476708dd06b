/*
 * A soul variant that heals the current player character by the parent soul's amount and then
 * destroys the whole soul object.
 */
using UnityEngine;

public class HealthSoulCollision : SoulCollision
{
    protected override void SuckSoul()
    {
        collider2D.isTrigger = true;
        GameObject.FindWithTag("GameController").GetComponent<GameManager>().currentPlayerChar.GetComponent<Player>().Heal(parent.soulAmmount);
        Destroy(gameObject.transform.parent.gameObject);
    }
}
