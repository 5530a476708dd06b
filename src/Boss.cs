/*
 * Gives a boss its combat stats, each worked out from its level as a base value plus a per-level
 * increase. InitVars has to run before the stats are read. It finds the shared GameManager and
 * HashIDs, raises the level from the world's completion level, and then fills the current shield,
 * health and armor. Hurt does nothing here; a derived class can override it.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{

    [HideInInspector]
    public int currentHealth;
    [HideInInspector]
    public int currentShield;
    [HideInInspector]
    public int currentArmor;
    public BossData statsPerLevel;
    public BossData statIncreasePerLevel;
    public SoulSpawner soulSpawner;
    public BossDoor bossDoor;
    
    [HideInInspector]
    public int printLevel;

	protected Animator anim;
	protected AnimatorStateInfo curState;
    protected HashIDs hash;
    [HideInInspector]
    protected int level;
    public int soulRandomOffestPercent = 5;

    public int levelStepping = 1;
    public int levelTextMP = 10;

    public string enemyName = "Boss";

    protected GameManager gameManager;

    protected virtual void InitVars()
    {
         gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        anim = GetComponent<Animator> ();
        hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();

        // Adds to whatever level already holds, so every call raises it again; for example,
        // completion 2 with levelStepping 1 takes level from 0 to 2.
        level += WorldState.get.GetWorldCompletionLevel() * levelStepping;
        
        // Must come after the level change, because every GetBase method multiplies by level.
        currentShield = GetBaseShield ();
        currentHealth = GetBaseHealth ();
        currentArmor = GetBaseArmor ();
        // Displayed level, for example level 2 with levelTextMP 10 gives 30.
        printLevel = (level + 1) * levelTextMP;
    }


    public int GetBaseShield()
    {
        return statsPerLevel.shield + statIncreasePerLevel.shield * level;
    }

    public int GetBaseHealth()
    {
        return statsPerLevel.health + statIncreasePerLevel.health * level;
    }

    public int GetBaseArmor()
    {
        return statsPerLevel.armor + statIncreasePerLevel.armor * level;
    }

	public int GetMeleeDamage()
	{
		return statsPerLevel.meleeDamage + statIncreasePerLevel.meleeDamage * level;
	}

	public int GetBaseRangedDamage()
	{
        return statsPerLevel.rangedDamage + statIncreasePerLevel.rangedDamage * level;
    }

    public virtual void Hurt(int _damage)
    {
    
    }

    public int GetSoulsToSpawn()
    {
        // Levels 0 and 1 both drop only the base souls, so level 1 gets no increase, while level 2
        // gets base plus twice the increase.
        if(level > 1)
        {
            return statsPerLevel.soulsDropped + statIncreasePerLevel.soulsDropped * level;
        } 
        return statsPerLevel.soulsDropped;
    }
}
