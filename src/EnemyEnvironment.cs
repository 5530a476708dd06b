using UnityEngine;

/// <summary>
/// Breakable scenery whose sprite follows its remaining health as a percentage. Subclasses call
/// Init from Awake and override Hurt and Death.
/// </summary>
public class EnemyEnvironment : MonoBehaviour
{
	public int health = 100;								// this bar's health in HP.
	public EnemyEnviromentDamageStats[] visualPerDamagePercent;	// how this object should look at different amounts of damage it has taken.
	public ParticleSystem damageParticle;					// assigned particleSystem (optional) that will play every time this bar takes damage.
	public ParticleSystem deathParticle;					// assigned particleSystem (optional) that will play before the bar is destroyed.

	protected int currentHealth;							// the bar's health per a single frame.

	// Automatically sort visual by its associated percent - so you can put the stats in any order you want in the inspector.
	protected virtual void Init()
	{
		// The sort must happen before the first SetSprite, because SetSprite assumes the
		// thresholds rise with the index.
		System.Array.Sort (visualPerDamagePercent, 
		                   delegate(EnemyEnviromentDamageStats _stats1, EnemyEnviromentDamageStats _stats2) 
		                   {
			return _stats1.healthPercent.CompareTo(_stats2.healthPercent);
		}
		);

		// Every object starts at full health. SoulStoneRegen overrides Init so that a loaded
		// health value is not reset here.
		currentHealth = health;
		SetSprite ();
	}

	// Take damage, update visuals and die when out of health.
	public virtual void Hurt(int _damage)
	{
		currentHealth -= _damage;
		SetSprite ();

		//play particle effect for impact
		if (damageParticle != null)
			damageParticle.Play ();

		if (currentHealth <= 0)
			Death ();
	}

	// Return the assigned sprite according to how much damage has been taken from the bar.
	protected void SetSprite()
	{
		// Integer division truncates the percentage: 37 HP of 120 gives 3700 / 120 = 30.
		int precentOfHelath = (currentHealth * 100 / health);

		// Once health is below zero or below the lowest threshold, the entry with the lowest
		// threshold is used and the range search is skipped.
		if (currentHealth < 0 || precentOfHelath < visualPerDamagePercent [0].healthPercent) {
			gameObject.GetComponent<SpriteRenderer>().sprite = visualPerDamagePercent [0].visualSprite;
			return;
		}

		for (int i = 0; i < visualPerDamagePercent.Length; i ++) {
			// The last entry has no upper neighbour, so reaching it selects it. This also stops
			// the index from reading past the end of the array.
			if (i + 2 > visualPerDamagePercent.Length) {
				gameObject.GetComponent<SpriteRenderer>().sprite = visualPerDamagePercent [i].visualSprite;
				return;
			}

			// This picks the entry whose band [its percent, next percent) contains the current
			// percentage. With thresholds 0, 50 and 100, a value of 70 selects the 50 entry.
			if (precentOfHelath >= visualPerDamagePercent [i].healthPercent && precentOfHelath < visualPerDamagePercent [i + 1].healthPercent) {
				gameObject.GetComponent<SpriteRenderer>().sprite = visualPerDamagePercent [i].visualSprite;
				return;
			}
		}
	}

	// How this object should be destroyed.
	protected virtual void Death()
	{
		// Unlike damageParticle, deathParticle is played without a null check, so it must be
		// assigned unless Death is overridden.
		deathParticle.Play ();
		collider2D.enabled = false;
	}
}
