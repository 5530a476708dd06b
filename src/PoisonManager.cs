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
        // Hides the bar's parent, so the whole bar group starts hidden.
        gameManager.hudManager.poisonBar.transform.parent.gameObject.SetActive(false);
        maxPoisonBarWidth = gameManager.hudManager.poisonBar.width;

        player = gameManager.currentPlayerChar.GetComponent<Player>();
        // Keeps the particle rate set in the editor as the maximum, then turns emission off so no
        // poison shows at the start.
        poisonParticleMaxRate = player.poisonParticle.emissionRate;
        player.poisonParticle.emissionRate = 0f;

        // Without crystal gameplay, the particle object is switched off as well.
        if(!gameManager.isCrystalGamePlayEnabled)
        {
            player.poisonParticle.gameObject.SetActive(false);
            gameManager.hudManager.poisonBar.transform.parent.gameObject.SetActive(false);
        }
	}
}
