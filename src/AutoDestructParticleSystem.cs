/*
 * Destroys this GameObject in LateUpdate once its particle system is no longer alive.
 */
using UnityEngine;

public class AutoDestructParticleSystem : MonoBehaviour {

	void LateUpdate ()
	{
		if (!particleSystem.IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}
