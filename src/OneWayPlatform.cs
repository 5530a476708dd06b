/*
 * A platform whose collider becomes a trigger while the player is inside this object's trigger
 * zone, so the player can pass through it. It turns solid again when the player leaves.
 */
using UnityEngine;

public class OneWayPlatform : MonoBehaviour {
    public BoxCollider2D platform;
    public bool oneWay = true;


	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        platform.isTrigger = !oneWay;
	}

    void OnTriggerStay2D(Collider2D _other)
    {
        if(_other.tag == "Player")
        {
            oneWay = false;
        }
    }

    void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            oneWay = true;
        }
    }
}
