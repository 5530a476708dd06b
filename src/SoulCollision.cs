/*
 * The collider half of a soul pickup, which points to its CurrencySoul parent. Hitting a surface
 * on the Collidable layer starts a 0.8 second countdown. When it ends, this collider becomes a
 * trigger and the parent becomes kinematic, so the soul stops. A player in the trigger collects
 * the soul through SuckSoul, which subclasses override.
 */
using UnityEngine;
using System.Collections;

public class SoulCollision : MonoBehaviour
{
    public CurrencySoul parent;
    public GameObject deathParticle;

    private Player player;

    protected float time = 0.8f;

    void OnCollisionEnter2D(Collision2D _other)
    {
        if (_other.gameObject.layer == LayerMask.NameToLayer("Collidable"))
        {
            StartCoroutine(CountDown());
        }
    }

    void OnTriggerStay2D(Collider2D _other)
    {
        if(_other.gameObject.tag == "Player")
        {
            player = _other.GetComponent<Player>();
            SuckSoul();
        }
    }

    protected virtual void SuckSoul()
    {
        collider2D.isTrigger = true;
        GameObject.FindWithTag("GameController").GetComponent<GameManager>().AddMoney(parent.soulAmmount);
        Instantiate(deathParticle, transform.position, Quaternion.identity);
        player.SoulTakeEffect();
        // Destroys the parent object, which removes the whole soul, including this child.
        Destroy(gameObject.transform.parent.gameObject);
    }

    IEnumerator CountDown()
    {
        float _timer = time;

        while(_timer > 0)
        {
            _timer -= Time.deltaTime;
            if(_timer <= 0)
            {
                DisableCollider();
            }
            yield return null;
        }
    }

    public void DisableCollider()
    {
        gameObject.collider2D.isTrigger = true;
        parent.rigidbody2D.isKinematic = true;
    }
}
