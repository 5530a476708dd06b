/*
 * Scatters a reward as a burst of soul pickups. StartSpawning adds a random extra percentage and
 * splits the total into souls of equal value plus one remainder soul. It also draws staggered
 * spawn times. The Spawn coroutine then creates a random soul prefab at each time with a random
 * push, and can destroy the spawner when it is done.
 */
using UnityEngine;
using System.Collections;

public class SoulSpawner : MonoBehaviour
{
    public CurrencySoul[] souls;
    public int pushStrengthY = 40;
    public int pushStrengthX = 100;

    protected float spawnTimer;
    protected int counter;
    protected float[] spawnTimes;
    protected bool destroy;
    protected int lastSoulAmmount;
    protected int soulAmmountPerSoul = 1;

    private CurrencySoul chosenSoul;

    public void StartSpawning(int _ammount, int _randomPercent, bool _destroy = false)
    {
        spawnTimer = 0f;

        // Integer math: with 30 souls and Random.Range(0, 20) returning 10, this adds 30 * 10 /
        // 100 = 3. The int Range never returns _randomPercent itself.
        int extraSouls = _ammount * Random.Range(0, _randomPercent) / 100;
        int totalSouls = _ammount + extraSouls;

        if(totalSouls <= 10)
        {
            soulAmmountPerSoul = 1;
        }
        else if (totalSouls <= 50)
        {
            soulAmmountPerSoul = 5;
        }
        else if(totalSouls <= 100)
        {
            soulAmmountPerSoul = 10;
        }
        else
        {
            // Above 100, ten souls share the total: 253 gives 25 per soul.
            soulAmmountPerSoul = totalSouls/10;
        }

        // The remainder after the full souls: 253 - 25 * 10 = 3 goes into one extra soul.
        lastSoulAmmount = totalSouls - soulAmmountPerSoul * (totalSouls/soulAmmountPerSoul);
        spawnTimes = new float[totalSouls/soulAmmountPerSoul];

        for (int i = 0; i < spawnTimes.Length; i++)
        {
            // Each gap is 0 to 0.5 seconds, so the times are rising cumulative offsets.
            spawnTimer += (Random.value * 0.5f);
            spawnTimes[i] = spawnTimer;
        }

        spawnTimer = 0f;
        destroy = _destroy;
        StartCoroutine(Spawn(spawnTimes));
    }

    IEnumerator Spawn(float[] _spawnTimes)
    {
        while(true)
        {
            spawnTimer += Time.deltaTime;

            if (spawnTimer >= _spawnTimes[counter])
            {
                chosenSoul = souls[Random.Range(0, souls.Length)];
                CurrencySoul _soul = Instantiate(chosenSoul, transform.position, Quaternion.identity) as CurrencySoul;
                // Random.Range(-2, 2) yields -2, -1, 0 or 1, so the sideways push can be zero and
                // reaches further left than right.
                _soul.rigidbody2D.AddForce(new Vector2(pushStrengthX * (Random.Range(-2, 2) * Random.value), Random.value * pushStrengthY));
                _soul.soulAmmount = soulAmmountPerSoul;
                counter++;

                // The remainder soul spawns in the same frame as the last regular one.
                if (counter >= _spawnTimes.Length)
                {
                    if(lastSoulAmmount > 0)
                    {
                        chosenSoul = souls[Random.Range(0, souls.Length)];
                        _soul = Instantiate(chosenSoul, transform.position, Quaternion.identity) as CurrencySoul;
                        _soul.rigidbody2D.AddForce(new Vector2(pushStrengthX * (Random.Range(-2, 2) * Random.value), Random.value * pushStrengthY));
                        _soul.soulAmmount = lastSoulAmmount;
                    }

                    spawnTimer = 0f;
                    counter = 0;
                    if(destroy)
                        Destroy(gameObject);
                    break;
                }
            }
            yield return null;
        }
    }

}
