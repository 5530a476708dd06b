/*
 * Destroys its own game object after a delay, either at Start when destroyOnAwake is set or
 * whenever DestroyMe is called.
 */
using UnityEngine;

public class DestroyOnDemand : MonoBehaviour {
    public bool destroyOnAwake = false;
    public float destroyDelay = 0;


    void Start()
    {
        if (destroyOnAwake)
        {
            DestroyMe(destroyDelay);
        }
    }

    public void DestroyMe(float _time = 0)
    {
        Destroy(this.gameObject, _time);
    }

}
