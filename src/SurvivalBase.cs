using UnityEngine;

/// <summary>
/// The base the player defends in survival mode. Losing all health ends the game through
/// SurvivalManager.
/// </summary>
public class SurvivalBase : EnemyEnvironment 
{
	private SurvivalManager survivalManager;

	void Awake()
	{
		// The base Init is not called, so visuals are never sorted or set. Hurt also never calls
		// SetSprite.
		currentHealth = health;
		survivalManager = GameObject.FindWithTag ("SurvivalManager").GetComponent<SurvivalManager>();
	}
	
	//take damage and end survival game if low health
	public override void Hurt(int _damage)
	{
		currentHealth -= _damage;
		if (currentHealth <= 0 && currentHealth + _damage > 0)
			Death ();
	}
	
	protected override void Death()
	{
		// Hurt calls this once, on the hit that takes the last health.
		survivalManager.Feedback (SURVIVALFEEDBACK.gameLost);
	}
}
