/*
 * Spawns bubbles, time bonuses and life bonuses from coroutines that Start launches by name, each
 * at a random x between -7.75 and 7.75. Before every drop the loop moves this object's own
 * transform to the spawn point and instantiates there with the object's rotation. The spawner's
 * position therefore always reflects the most recent drop from any loop. StopBubbleSpawn restarts
 * the bubble loop from its beginning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawning : MonoBehaviour
{
    
    /// <summary>
    /// Both rolls are kept as fields, but each is drawn fresh just before it is read, so no value
    /// carries between passes.
    /// </summary>
    private float BubblesSpawnProbability;
    private float BonusesSpawnProbability;

    public GameObject[] BubblesToSpawn;
    public GameObject TimerBonusToSpawn;
    public GameObject LifeBonus;

    void Start()
    {
        StartCoroutine("BubbleSpawn");
        StartCoroutine("TimerSpawn");
        StartCoroutine("LifeBonusSpawn");
    }

/// <summary>
/// Waits 2 seconds before the first drop, then one roll picks the prefab: 70% index 0, 15% index 1,
/// 10% index 2 and 5% index 3, so BubblesToSpawn needs at least four entries.
/// </summary>
IEnumerator BubbleSpawn()
    {
        yield return new WaitForSeconds (2.0f);
        while (true)
        {
            BubblesSpawnProbability= Random.value;

            if (BubblesSpawnProbability <= 0.7)
            {
                GameObject BigBubbleToSpawn = BubblesToSpawn[0];
            
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(BigBubbleToSpawn, transformPosition, transform.rotation);
            }

            else if (BubblesSpawnProbability <= 0.85)
            {
                GameObject MediumBubbleToSpawn = BubblesToSpawn[1];
            
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(MediumBubbleToSpawn, transformPosition, transform.rotation);
            }

            else if (BubblesSpawnProbability <= 0.95)
            {
                GameObject SmallBubbleToSpawn = BubblesToSpawn[2];
            
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(SmallBubbleToSpawn, transformPosition, transform.rotation);
            }

            else if (BubblesSpawnProbability <= 1)
            {
                GameObject SmallestBubbleToSpawn = BubblesToSpawn[3];
            
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(SmallestBubbleToSpawn, transformPosition, transform.rotation);
            }
            // Both bounds are 4.0, so the pause between bubbles is always exactly 4 seconds.
            yield return new WaitForSeconds (Random.Range(4.0f, 4.0f));
        }
    }

    /// <summary>
    /// This coroutine is not started in Start. The check against 1f always passes, so the only
    /// thing that stops a spawn is an existing TimeBonus-tagged object.
    /// </summary>
    public IEnumerator BonusSpawn()
    {
        while (true)
        {
            yield return new WaitForSeconds (Random.Range(5.0f, 15.0f));
            BonusesSpawnProbability= Random.value;

            if (BonusesSpawnProbability <= 1f && GameObject.FindGameObjectWithTag("TimeBonus")==null)
            {
                GameObject TimerBonusSpawn = TimerBonusToSpawn;
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(TimerBonusSpawn, transformPosition, transform.rotation);
            }
        }
        
    }

    /// <summary>
    /// Drops a life bonus every 10 to 20 seconds with no limit on how many exist, and unlike the
    /// other loops picks a random height between 3 and 5.5.
    /// </summary>
    public IEnumerator LifeBonusSpawn()
    {
        while (true)
        {
            yield return new WaitForSeconds (Random.Range(10.0f, 20.0f));
            GameObject LifeBonusSpawn = LifeBonus;
            Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), Random.Range(3f, 5.5f));
            transform.position = transformPosition;
            Instantiate(LifeBonusSpawn, transformPosition, transform.rotation);
        }
        
    }

    /// <summary>
    /// Keeps at most one object tagged TimeBonus in the scene by skipping a spawn while one is
    /// still present.
    /// </summary>
    public IEnumerator TimerSpawn()
    {
        while (true)
        {
            // The float overload allows any delay from 10 to 20 seconds, not only whole seconds.
            yield return new WaitForSeconds (Random.Range(10.0f, 20.0f));

            if (GameObject.FindGameObjectWithTag("TimeBonus")==null)
            {
                GameObject TimerBonusSpawn = TimerBonusToSpawn;
                Vector3 transformPosition = new Vector2(Random.Range(-7.75f, 7.75f), 4.3f);
                transform.position = transformPosition;
                Instantiate(TimerBonusSpawn, transformPosition, transform.rotation);
            }
        }
        
    }
    /// <summary>
    /// Stopping by name ends the bubble loop started by that name, and starting it again brings
    /// back the 2 second delay before the next bubble.
    /// </summary>
    public void StopBubbleSpawn()
    {
        StopCoroutine("BubbleSpawn");
        StartCoroutine("BubbleSpawn");
    }
}
