/*
 * Runs endless coroutines that drop bubbles and pickups at a random x between -7.75 and 7.75 and a
 * height of 4.3. Start launches the bubble, time-bonus and bonus loops by string name. That lets
 * TimerBonus stop SpawnBubbles and SpawnBonus by name during a freeze in the Frenzy scene and
 * start them afresh afterwards. The integer Random.Range overloads exclude their upper bound, so
 * every wait here is a whole number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{

    public GameObject[] BubblesToSpawn;
    public GameObject TimeBubble, Bonus, Blast, Bomb;
    /// <summary>
    /// TimerBonus sets this true when its freeze begins in the Frenzy scene and false when the
    /// freeze ends; it is hidden from the Inspector but stays public for that access.
    /// </summary>
    [HideInInspector]
    public bool Bubblekinematic;
    void Start()
    {
        StartCoroutine("SpawnBubbles");
        StartCoroutine("SpawnTimeBonus");
        StartCoroutine("SpawnBonus");
    }

    /// <summary>
    /// Start does not launch this loop; each pass waits 60 to 69 whole seconds, then drops a Blast
    /// or a Bomb with equal chance.
    /// </summary>
    public IEnumerator SpawnBlastAndBomb()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(60,70));
            float SpawnProbability= Random.value;

        if (SpawnProbability < 0.5f)
        {
            Instantiate(Blast, new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        
        else
        {
            Instantiate(Bomb, new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        }
        
    }

    /// <summary>
    /// A bubble drops before the first wait, so one appears as soon as the loop starts;
    /// BubblesToSpawn needs at least five entries.
    /// </summary>
    public IEnumerator SpawnBubbles()
    {
        while (true)
        {
        float BubblesSpawnProbability= Random.value;

        // Random.value falls in [0,1], so the chances are 10% index 0, 35% index 1, 25% index 2,
        // 20% index 3 and 10% index 4.
        if (BubblesSpawnProbability <= 0.1)
        {
            Instantiate(BubblesToSpawn[0], new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        else if (BubblesSpawnProbability <= 0.45)
        {
            Instantiate(BubblesToSpawn[1], new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        else if (BubblesSpawnProbability <= 0.7)
        {
            Instantiate(BubblesToSpawn[2], new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        else  if (BubblesSpawnProbability <= 0.9)
        {
            Instantiate(BubblesToSpawn[3], new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        else
        {
            Instantiate(BubblesToSpawn[4], new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
        }

        // Live bubbles across the five tags set the pace: 20 or fewer gives a 3 to 5 second wait,
        // more gives 8 to 12, e.g. 21 bubbles delays the next drop by at least 8 seconds.
        int numberofbubblesinsceneruntime=GameObject.FindGameObjectsWithTag("BigBubble").Length+GameObject.FindGameObjectsWithTag("SmallBubble").Length+GameObject.FindGameObjectsWithTag("MediumBubble").Length+GameObject.FindGameObjectsWithTag("SmallMediumBubble").Length+GameObject.FindGameObjectsWithTag("SmallestBubble").Length;

        if (numberofbubblesinsceneruntime<=20)
        {
            yield return new WaitForSeconds (Random.Range(3,6));
        }

        else
        {
            yield return new WaitForSeconds (Random.Range(8,13));
        }
        }   
    }

    IEnumerator SpawnTimeBonus()
    {
        yield return new WaitForSeconds (Random.Range(30,40));
        while (true)
        {
            // The drop is skipped while any TimeBonus-tagged object exists, so this loop never
            // adds one beside an existing one.
            if (GameObject.FindGameObjectWithTag("TimeBonus") == null)
            {
                Instantiate(TimeBubble, new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
            }
        
            yield return new WaitForSeconds (Random.Range(20,25));
        }
    }

    IEnumerator SpawnBonus()
    {
        while(true)
        {
            yield return new WaitForSeconds (Random.Range(50,60));
            if (GameObject.FindGameObjectWithTag("TimeBonus")==null)
            {
                Instantiate(Bonus, new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
                
            }
        
            else
            {
                // With a TimeBonus present the drop is only delayed by 11 seconds, not skipped,
                // and nothing is checked again before it.
                yield return new WaitForSeconds (11);
                Instantiate(Bonus, new Vector2(Random.Range(-7.75f,7.75f),4.3f), Quaternion.Euler (0,0,0));
            }
        }
    }
}
