/*
 * A pickup that, once the player enters its trigger, makes its child collider a trigger, sets its
 * body kinematic and moves each frame toward the game manager's twoHandedRoot object.
 */
using UnityEngine;

public class CurrencySoul : MonoBehaviour
{
    public int soulAmmount = 1;
    public float flySpeed = 1f;
    public SoulCollision childCollision;

    protected float speed;
    protected bool startFlying = false;
    protected GameObject target;

    void Start()
    {
        target = GameObject.FindWithTag("GameController").GetComponent<GameManager>().twoHandedRoot;
    }

	void OnTriggerEnter2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            childCollision.DisableCollider();
            startFlying = true;
        }
    }

    void Update()
    {
        if (startFlying)
        {
            FlyToPlayer(target);
        }
    }

    private void FlyToPlayer(GameObject _player)
    {
        // Scaling by deltaTime makes flySpeed a distance per second, and MoveTowards stops at the
        // target rather than passing it.
        speed = flySpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, _player.transform.position, speed);
    }
}
