using UnityEngine;

public class Pots : EnemyEnvironment
{
	public SoulSpawner soulSpawner;							// assigned SoulSpawner instance.
	public int souls = 1;									// amount of souls to spawn.
	public int soulsAddedPerWorldLevel = 2;					// how many extra souls should be added per world progression level.

	void Awake()
	{
		Init ();
	}			

	/// <summary>
	/// With a per-level bonus of 2 at world level 3, a pot worth 1 soul gives 1 + 3 * 2 = 7.
	/// </summary>
	int GetSouls()
	{
		if (WorldState.get.worldCompletionLevel == 0)
			return souls;

		return souls + (WorldState.get.worldCompletionLevel * soulsAddedPerWorldLevel);
	}

	//spawn souls and die
	public override void Hurt(int _damage)
	{
		//play particle effect for impact
		if (damageParticle != null)
			damageParticle.Play();

		// Every hit removes exactly 1 health, whatever _damage is, so health here counts hits.
		currentHealth -= 1;
		SetSprite();

		if (currentHealth <= 0) {
			// Souls spawn only on the killing hit.
			soulSpawner.StartSpawning (GetSouls (), soulsAddedPerWorldLevel, false);
			MasterAudio.FireCustomEvent ("PotDeath");
			Death ();
		}
		else {
			MasterAudio.FireCustomEvent ("PotDamage");
		}
	}
}
