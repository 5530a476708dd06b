using UnityEngine;

/// <summary>
/// Runs survival waves. It waits delayBetweenWaves, spawns a growing number of enemies at random
/// spawn points, and ends a wave once EnemyDied has counted every spawned enemy.
/// </summary>
public class SurvivalManager : MonoBehaviour
{
	public Transform[] spawnPoints;					// Array of spawnpoints
	public WaveEnemyData[] enemyPool;				// Array of all enemies with settings
	public int maxEnemyLevel;						// Maximum level of enemies that can be spawned
	public int maxWaves; 							// Maximum number of waves that can be reached
	public int enemiesPerWave;						// Enemies per wave
	public int increaseEnemyAmmountEveryXWave;		// After how many waves the amount of enemies increases
	public int increaseEnemiesBy;					// How much enemies to increase by every cycle
	public float delayBetweenSpawns;				// Time between spawning of enemies
	public float delayBetweenWaves;					// Time between the waves
	public HUDText waveAnnouncementText;			// For displaying text on screen
	public Color newWaveColor;						// Color for wave starting message
	public Color waveEndedColor;					// Color for wave ending message
	public Color victoryColor;						// Color for victory message
	public UILabel waveNumberText;					// Label for Wave Number
	protected GameManager gameManager;				// GameManager for Feedback

	// Private
	private int waveNumber;							// Wave number
	private bool waveInProgress;					// Flag for wave in progress
	private float waveDelayTimer; 					// Timer that tells when time between wave is completed
	private float spawnDelayTimer;					// Timer that tells when time between spawns is completed
	private bool spawn;								// Flag for spawning logic
	private int enemyCounter;						// Counts the enemies spawned, used in spawning enemies mechanism
	private int deadEnemiesInWave;					// Counts down enemies, used in ending waves mechanism
	private WaveEnemyData[] eligibleEnemiesPool;	// Placeholder for poolindex (see below)
	/// <summary>
	/// The last filled slot of eligibleEnemiesPool. -1 means no slot is filled yet.
	/// </summary>
	private int poolIndex = -1;						// Used to get correct enemies for waves, see StartSpawning

#region Start/Initialize/Feedback
	void Awake()
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
		// Sized to the whole pool because at most every enemy is eligible. Slots past poolIndex
		// may hold entries from earlier waves and are never picked.
		eligibleEnemiesPool = new WaveEnemyData[enemyPool.Length]; // To make it the same length as max enemies in pool
		waveNumberText.gameObject.SetActive (true);
		// waveNumber is still 0, so the label reads "Wave: 0" until the first wave starts.
		waveNumberText.text = "Wave: " + waveNumber;
		waveDelayTimer = delayBetweenWaves;
	}

	void Start()
	{
		Feedback (SURVIVALFEEDBACK.gameStart);
	}
#endregion

#region Update
	void Update()
	{
		if (!waveInProgress)
		{
			// This timer counts down only between waves. Reaching 0 starts the next wave.
			if (waveDelayTimer <= 0)
				StartSpawning();
			else
				waveDelayTimer -= Time.deltaTime;
		}
		if (spawn) // spawning mechanism
		{
			// Wave n spawns enemiesPerWave + increaseEnemiesBy * floor(n /
			// increaseEnemyAmmountEveryXWave) enemies. With 5, every 3, by 2, wave 7 gets 5 + 2*2
			// = 9.
			if (enemyCounter < enemiesPerWave + CalculateIncrease(waveNumber,increaseEnemyAmmountEveryXWave,increaseEnemiesBy))
			{
				if (spawnDelayTimer <= 0)
				{
					// The integer Random.Range excludes its maximum, so poolIndex + 1 makes the
					// last eligible slot reachable.
					int tmpPoolIndex = Random.Range(0,poolIndex + 1);

					Enemy enemy = eligibleEnemiesPool[tmpPoolIndex].enemy;
					enemy = Instantiate (enemy, spawnPoints [Random.Range (0, spawnPoints.Length)].position, Quaternion.identity) as Enemy;
					enemy.survivalMode = true; // Tell enemy its spawned by survivalmanager
					int tmpEnemyLevel = 1;
					// Level is 1 + floor(wave / increaseLvlEveryXWave), capped at maxEnemyLevel.
					// Wave 5 with a step of 2 gives level 3.
					tmpEnemyLevel += CalculateIncrease(waveNumber,eligibleEnemiesPool[tmpPoolIndex].increaseLvlEveryXWave,1);
					if (tmpEnemyLevel > maxEnemyLevel) tmpEnemyLevel = maxEnemyLevel;
					enemy.level = tmpEnemyLevel;
					enemyCounter++;
					// The timer stays at this value once spawning stops, so the first enemy of the
					// next wave also waits one spawn delay.
					spawnDelayTimer = delayBetweenSpawns;
				}
				else
				{
					spawnDelayTimer -= Time.deltaTime;
				}
			}
			else
				spawn = false;
		}
	}
#endregion

#region Wave Functions
	void StartSpawning()
	{
		waveInProgress = true;
		waveNumber++;
		waveNumberText.text = "Wave: " + waveNumber;
		waveDelayTimer = delayBetweenWaves;
		poolIndex = -1;
		enemyCounter = 0;
		deadEnemiesInWave = 0;
		Feedback (SURVIVALFEEDBACK.waveStart);
		// This logic determines which enemies can be used in every wave. The minimum wave is set in inspector.
		for (int i = 0; i < enemyPool.Length; i++)
		{
			// The loop keeps enemyPool order and packs eligible entries at the front of
			// eligibleEnemiesPool.
			if (enemyPool[i].minWaveToAppearOn <= waveNumber)
			{
				poolIndex++;
				eligibleEnemiesPool[poolIndex] = enemyPool[i];
			}
		}
		spawn = true;
	}

	void EndWave() // Called when last enemy was spawned and killed
	{
		// After wave maxWaves the game is won and waveInProgress stays true, so no further wave
		// starts.
		if (waveNumber >= maxWaves)	StartCoroutine (EndGame());
		else
		{
			Feedback (SURVIVALFEEDBACK.waveEnd);
			waveInProgress = false;
			deadEnemiesInWave = 0;
		}
	}
#endregion

#region Feedback Related
	public void Feedback (SURVIVALFEEDBACK _feedback)
	{
		switch (_feedback)
		{
			case SURVIVALFEEDBACK.waveStart:
				waveAnnouncementText.Add ("New Wave", newWaveColor, 1f);
				break;
			case SURVIVALFEEDBACK.waveEnd:
				waveAnnouncementText.Add ("Wave Ended", waveEndedColor, 1f);
				break;
			case SURVIVALFEEDBACK.gameWon:
				waveAnnouncementText.Add ("Victory!", victoryColor, 1f);
				break;
			case SURVIVALFEEDBACK.gameLost:
				// A lost game shows the game over screen instead of an announcement text.
				StartCoroutine (gameManager.GameOverScreen (0));
				break;
			case SURVIVALFEEDBACK.gameStart:
				waveAnnouncementText.Add ("Get Ready!", newWaveColor, 1f);
				break;
		}
	}
#endregion

#region Other Functions
	private System.Collections.IEnumerator EndGame()
	{
		Feedback (SURVIVALFEEDBACK.gameWon);
		yield return new WaitForSeconds (1f);	// the victory text stays its second
		Application.LoadLevel ("MainMenu");
	}

	private int CalculateIncrease (int _currentStep, int _increaseStepping, int _increaseAmmount)
	{
		// A stepping of 0 means the value never increases. It also avoids dividing by zero.
		if (_increaseStepping == 0) return 0;
		// The integer division happens before the float conversion, so x is already whole: 7 / 3
		// gives 2.
		float x = _currentStep / _increaseStepping;
		return _increaseAmmount * Mathf.FloorToInt(x);
	}

	public void EnemyDied()
	{

		// Call this once per survival enemy death. Extra or missing calls end a wave early or
		// never.
		deadEnemiesInWave++;
		// Important! stop spawning if all enemies of wave are spawned and killed off
		if (deadEnemiesInWave >= enemyCounter && !spawn)
		{
			print ("EnemyCounter" + enemyCounter.ToString());
			print ("DeadEnemies" + deadEnemiesInWave.ToString());
			EndWave ();
		}
	}
#endregion
}
