/*
 * Drives poison in crystal levels. Poison rises at poisoningSpeed per second outside a safe house
 * and falls at safeHouseHealSpeed inside one, kept between 0 and 100. The level sets the HUD bar
 * width and the player's poison particle emission in proportion. At full poison, the player is
 * hurt at random intervals. Start needs the game manager's HUD and current player character to be
 * in place.
 */
using UnityEngine;

public class PoisonManager : MonoBehaviour {

    public float poisoningSpeed = 1f;
    public int poisonDamage = 4;
    public float damageTimeMin = 1f;
    public float damageTimeMax = 4f;
    public float safeHouseHealSpeed = 10f;

    protected float maxPoison = 100f;
    protected float currentPoisonLevel;
    protected int maxPoisonBarWidth;
    protected float damageTimer;
    protected float damageTime;
    protected float poisonParticleMaxRate;

    private GameManager gameManager;
    private Player player;

    // Use this for initialization
    void Start ()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        gameManager.hudManager.poisonBar.transform.parent.gameObject.SetActive(false);
        maxPoisonBarWidth = gameManager.hudManager.poisonBar.width;

        player = gameManager.currentPlayerChar.GetComponent<Player>();
        // The emission rate set in the inspector is kept as the maximum, and emission starts at
        // zero.
        poisonParticleMaxRate = player.poisonParticle.emissionRate;
        player.poisonParticle.emissionRate = 0f;

        if(!gameManager.isCrystalGamePlayEnabled)
        {
            player.poisonParticle.gameObject.SetActive(false);
            gameManager.hudManager.poisonBar.transform.parent.gameObject.SetActive(false);
        }
	}

    void Update ()
    {
        // Poison builds up only in crystal levels, and the safe house draws it back out.
        if(!gameManager.isCrystalGamePlayEnabled)
            return;

        if(gameManager.isPlayerInSafehouse)
            currentPoisonLevel -= safeHouseHealSpeed * Time.deltaTime;
        else
            currentPoisonLevel += poisoningSpeed * Time.deltaTime;
        currentPoisonLevel = Mathf.Clamp(currentPoisonLevel, 0f, maxPoison);

        gameManager.hudManager.poisonBar.transform.parent.gameObject.SetActive(currentPoisonLevel > 0f);
        // For example, a full width of 200 at poison 25 gives RoundToInt(200 * 25 / 100) = 50.
        gameManager.hudManager.poisonBar.width = Mathf.RoundToInt(maxPoisonBarWidth * currentPoisonLevel / maxPoison);
        player.poisonParticle.emissionRate = poisonParticleMaxRate * currentPoisonLevel / maxPoison;

        // Fully poisoned, the hero takes poisonDamage every damageTimeMin to damageTimeMax seconds.
        if(currentPoisonLevel >= maxPoison)
        {
            damageTimer += Time.deltaTime;
            // damageTime starts at 0, so the first hit lands on the first frame at full poison.
            // Later hits wait a random damageTimeMin to damageTimeMax seconds.
            if(damageTimer >= damageTime)
            {
                player.Hurt(poisonDamage);
                damageTimer = 0f;
                damageTime = Random.Range(damageTimeMin, damageTimeMax);
            }
        }
        else
        {
            // Falling below full resets the timer, so the wait starts over when poison is full
            // again.
            damageTimer = 0f;
        }
    }
}
