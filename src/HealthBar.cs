using UnityEngine;

/// <summary>
/// A world-space bar above an enemy. Armor, health and shield sprites are scaled along x in
/// proportion to their current values.
/// </summary>
public class HealthBar : MonoBehaviour
{
	public GameObject target;					// assigned target character.
	public SpriteRenderer armor;				// assigned armor instance.
	public SpriteRenderer health;				// assigned health instance.
	public SpriteRenderer shield;				// assigned shield instance.
	float maxShieldWidth;						// how wide is this object (in the game, so length-wise on the x) in units when shield is full.
	float maxArmorWidth;						// how wide is this object (in the game, so length-wise on the x) in units when armor is full.
	float maxHealthWidth;						// how wide is this object (in the game, so length-wise on the x) in units when health is full.
	GameManager gameManager;					// gamemanager instance.
	bool enemySetTest;							// test to see if enemy object has been fetched - on start it could have been too early.
	Enemy enemy;								// assigned enemy instance.
	/// <summary>
	/// The start values cannot match a real value, so each bar updates on the first frame.
	/// </summary>
	int oldHealth = -1200;
	int oldArmor = -1200;
	int oldShield = - 1200;
	
	void Awake ()
	{
		// The full widths are read from the scales set in the editor, so the bars must start at
		// full size.
		maxArmorWidth = armor.transform.localScale.x;
		maxHealthWidth = health.transform.localScale.x;
		maxShieldWidth = shield.transform.localScale.x;
	}

	void Start ()
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
		//if we have not fetcher enemy in awake - get them here
		if (!enemySetTest) {
			// Target must carry an Enemy, because Update and Hide read from it without a null
			// check.
			enemy = target.GetComponent<Enemy> ();
			enemySetTest = true;
		}
	}
	
	// Show/hid this object based on possible charbar ranges.
	public void Hide(bool _hide)
	{
		if (_hide) {
			armor.enabled = false;
			shield.enabled = false;
			health.enabled = false;
		}
		else {
			if(enemy.hasArmor && enemy.currentArmor > 0)
				armor.enabled = true;
			if(enemy.hasShield && enemy.currentShield > 0)
				shield.enabled = true;
			if(enemy.currentHealth > 0)
				health.enabled = true;
		}
	}

	void Update ()
	{		
		if (target != null) {			
			// The bars freeze while the enemy is disabled.
			if(!enemy.IsEnemySafeToDisable()){
				
				//shield bar
				if(oldShield != enemy.currentShield)
				{
					if(enemy.currentShield > 0)
					{
						float shieldClampedWidth = Mathf.Clamp(
							maxShieldWidth * (enemy.currentShield * 100/enemy.GetShield()) / 100,
							0, maxShieldWidth);						
						this.shield.transform.localScale = new Vector3(shieldClampedWidth, this.shield.transform.localScale.y, this.shield.transform.localScale.z);
						
					}else{
						// Once it is hidden at zero, only Hide(false) can show this bar again.
						shield.enabled = false;
					}						
					oldShield = enemy.currentShield;
				}
				
				//armor bar
				if(oldArmor != enemy.currentArmor)
				{
					if(enemy.currentArmor > 0)
					{
						float armorClampedWidth = Mathf.Clamp(
							maxArmorWidth * (enemy.currentArmor * 100/enemy.GetArmor()) / 100,
							0, maxArmorWidth);						
						this.armor.transform.localScale = new Vector3(armorClampedWidth, this.armor.transform.localScale.y, this.armor.transform.localScale.z);
						
					}else{
						armor.enabled = false;
					}						
					oldArmor = enemy.currentArmor;
				}
				
				//if health
				if(oldHealth != enemy.currentHealth)
				{
					float healthClampedWidth = Mathf.Clamp(
						maxHealthWidth * (enemy.currentHealth * 100/enemy.GetHealth()) / 100,
						0, maxHealthWidth);					
					this.health.transform.localScale = new Vector3(healthClampedWidth, this.health.transform.localScale.y, this.health.transform.localScale.z);
					oldHealth = enemy.currentHealth;
				}
			}
		}
	}
}
