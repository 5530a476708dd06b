/*
 * Breakable object that tells the tagged GameManager when it breaks and disables its collider,
 * without a death particle.
 */
using UnityEngine;

public class NecroStone : EnemyEnvironment
{
	protected GameManager gameManager;

	void Awake()
	{
		//find gamemanager
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager> ();
		Init ();
	}

	protected override void Death()
	{
		gameManager.NecroStoneBroken ();
		collider2D.enabled = false;
	}
}
