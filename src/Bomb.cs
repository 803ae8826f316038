/*
 * A bomb pickup that, when hit by a "Fire" object or the player, splits every bubble in the scene
 * tier by tier and then removes itself. OnCollisionEnter2D starts the Split coroutine, which every
 * 0.2 seconds handles the largest tier present and calls Splitter twice per bubble to spawn
 * mirrored pieces from the Bubble prefab array. Each pass plays StageUI's "Bloop" coroutine, and
 * the despawn timer of DestroyBonusesIfNotPick is stopped first so the bomb survives until the
 * split ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject[] Bubble;
    private GameObject newBubble;
    private GameObject[] bigb;
    private StageUI _stageUI;

    void Awake()
    {
        _stageUI = (StageUI)FindObjectOfType(typeof(StageUI));
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Fire") || collision.gameObject.CompareTag("Player"))
        {

            // Sorting order -1 draws the bomb behind other sprites, and ignoring the hitting
            // collider stops repeated hits from it; the object itself stays until Split finishes.
            GetComponent<SpriteRenderer>().sortingOrder = -1;
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), collision.collider);
            gameObject.GetComponent<DestroyBonusesIfNotPick>().StopCoroutine("Life");
            // A later hit by something else restarts the split instead of running a second one.
            StopCoroutine("Split");
            StartCoroutine("Split");
        }

    }
    /// <summary>
    /// The else-if chain splits only the largest tier present on each pass; a big bubble becomes
    /// two Bubble[1] pieces, which are split on a later pass only if they carry one of the four
    /// tags. The loop never checks the SmallestBubble tag.
    /// </summary>
    IEnumerator Split()
    {
        while (GameObject.FindGameObjectWithTag("BigBubble") != null || GameObject.FindGameObjectWithTag("MediumBubble") != null || GameObject.FindGameObjectWithTag("SmallBubble") != null || GameObject.FindGameObjectWithTag("SmallMediumBubble") != null)
        {
            _stageUI.StartCoroutine("Bloop");

            if (GameObject.FindGameObjectWithTag("BigBubble") != null)
            {
                bigb = GameObject.FindGameObjectsWithTag("BigBubble");
                foreach (GameObject item in bigb)
                {
                    Splitter(1, 4.5f, 2.5f, 4f, item.transform.position, 1.1f);
                    Splitter(1, 4.5f, -2.5f, 4f, item.transform.position, -1.1f);
                    Destroy(item);
                }
            }

            else if (GameObject.FindGameObjectWithTag("MediumBubble") != null)
            {
                bigb = GameObject.FindGameObjectsWithTag("MediumBubble");
                foreach (GameObject item in bigb)
                {
                    Splitter(2, 3.0f, 2.5f, 4f, item.transform.position, 0.7f);
                    Splitter(2, 3.0f, -2.5f, 4f, item.transform.position, -0.7f);
                    Destroy(item);
                }
            }
            else if (GameObject.FindGameObjectWithTag("SmallBubble") != null)
            {
                bigb = GameObject.FindGameObjectsWithTag("SmallBubble");
                foreach (GameObject item in bigb)
                {
                    Splitter(3, -0.6f, 2f, 4f, item.transform.position, 0.45f);
                    Splitter(3, -0.6f, -2f, 4f, item.transform.position, -0.45f);
                    Destroy(item);
                }
            }
            else if (GameObject.FindGameObjectWithTag("SmallMediumBubble") != null)
            {
                bigb = GameObject.FindGameObjectsWithTag("SmallMediumBubble");
                foreach (GameObject item in bigb)
                {
                    Splitter(4, -2.88f, 2f, 4f, item.transform.position, 0.25f);
                    Splitter(4, -2.88f, -2f, 4f, item.transform.position, -0.25f);
                    Destroy(item);
                }
            }
            // Destroy takes effect at the end of the frame, so the wait lets the removed bubbles
            // disappear before the tags are searched again.
            yield return new WaitForSeconds(0.2f);
        }

        Destroy(this.gameObject);
    }
    /// <summary>
    /// Spawns one piece from Bubble[BubbleToSplit], shifted horizontally by
    /// bubbleawayfromeachother, and sets its BubblesMovement bounce height and speeds before its
    /// Start runs. Callers pass opposite signs for speed and offset so the pair moves apart.
    /// </summary>
    void Splitter(int BubbleToSplit, float MaxHeight, float Xspeed, float Yspeed, Vector2 b, float bubbleawayfromeachother)
    {
        GameObject res = Bubble[BubbleToSplit];
        Vector3 pos = new Vector2(b.x + bubbleawayfromeachother, b.y);
        Bubble[BubbleToSplit].transform.position = pos;
        this.newBubble = Instantiate(res, pos, transform.rotation);
        this.newBubble.GetComponent<BubblesMovement>().JumpHeight = MaxHeight;
        this.newBubble.GetComponent<BubblesMovement>().Xspeed = Xspeed;
        this.newBubble.GetComponent<BubblesMovement>().Yspeed = Yspeed;
    }

}
