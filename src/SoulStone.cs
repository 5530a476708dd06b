using UnityEngine;

public class SoulStone : EnemyEnvironment {
	public SoulSpawner soulSpawner;							// assigned SoulSpawner instance.
	public int souls = 1;									// amount of souls to spawn.
	public int soulsAddedPerWorldLevel = 2;					// how many extra souls should be added per world progression level.

	void Awake()
	{
		Init ();
	}

	// returns how many souls to spawn - factors in world progression level.
	protected int GetSouls()
	{
		if (WorldState.get.worldCompletionLevel == 0)
			return souls;
		
		return souls + (WorldState.get.worldCompletionLevel * soulsAddedPerWorldLevel);
	}

	//spawn souls
	public override void Hurt(int _damage)
	{
		//play particle effect for impact
		if (damageParticle != null)
			damageParticle.Play ();

		// Each hit costs 1 health regardless of _damage.
		currentHealth -= 1;
		SetSprite ();
		// Unlike Pots, souls spawn on every hit, including the last one.
		soulSpawner.StartSpawning (GetSouls (), soulsAddedPerWorldLevel, false);

		if (currentHealth <= 0)
		{
			MasterAudio.FireCustomEvent("CrystalDeath");
			Death ();
		}
		else {
			MasterAudio.FireCustomEvent("CrystalDamage");
		}
	}
}
