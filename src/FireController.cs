/*
 * Fires a projectile straight up and handles its first collision. Tagged bubbles are destroyed,
 * and every size except the smallest is replaced by two smaller prefabs placed on either side.
 * Bricks and blast bubbles are simply removed. The projectile always destroys itself. The scene
 * name read in Awake decides whether a hit feeds the Frenzy progress bar or the stage bubble
 * counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class FireController : MonoBehaviour
{
    //General
    public float speed;
    /// <summary>
    /// Splitter reads indices 1 to 4 of this array, so it needs at least five entries.
    /// </summary>
    public GameObject[] SplitBubble;
    private GameObject spawnedBubble;
    private FrenzyUI _frenzyUI;
    private StageUI _stageUI;
    private string scene;

    //Particle effects
    public GameObject particle;

    void Awake()
    {

        // Cached once. Only the exact name "Frenzy" selects the Frenzy UI; any other scene uses
        // the stage UI.
        scene = SceneManager.GetActiveScene().name;

        if (scene.Equals("Frenzy"))
        {
            _frenzyUI = (FrenzyUI)FindObjectOfType(typeof(FrenzyUI));
        }
        else
        {
            _stageUI = (StageUI)FindObjectOfType(typeof(StageUI));
        }

        // Velocity is set only here, along the local up axis scaled by speed. Nothing else in this
        // class changes it.
        GetComponent<Rigidbody2D>().velocity = transform.up * speed;

    }

    //This Function Triggers When The Fire Touches Any Of The Bubbles
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("MediumBubble"))
        {

            // Two halves from prefab index 2 get mirrored horizontal speeds of +2.5 and -2.5. A
            // bubble at (1, 2) yields halves at (1.7, 2) and (0.3, 2).
            Splitter(2, 3, 2.5f, 4, collision.gameObject.transform.position, 0.7f);
            Splitter(2, 3, -2.5f, 4, collision.gameObject.transform.position, -0.7f);
            if (scene.Equals("Frenzy"))
            {           
                // The Frenzy bar grows by size: 5 big, 4 medium, 3 small, 2 small-medium, 1
                // smallest.
                _frenzyUI.SetLevelValue(4.0f);
                // Started by name on the UI component, so the coroutine runs there and not on this
                // projectile, which is destroyed at the end of this method.
                _frenzyUI.StartCoroutine("Bloop");
            }
            else
            {
                _stageUI.BubblesLeft();
                _stageUI.StartCoroutine("Bloop");
            }
            Instantiate(particle, transform.position, particle.transform.rotation);
            Destroy(collision.gameObject);

        }
        else if (collision.gameObject.CompareTag("SmallBubble"))
        {
            // Small bubbles use prefab index 3 with a negative jump height of -0.6 and spacing of
            // 0.45.
            Splitter(3, -0.6f, 2, 4, collision.gameObject.transform.position, 0.45f);
            Splitter(3, -0.6f, -2, 4, collision.gameObject.transform.position, -0.45f);
            if (scene.Equals("Frenzy"))
            {           
                _frenzyUI.SetLevelValue(3.0f);
                _frenzyUI.StartCoroutine("Bloop");
            }
            else
            {
                _stageUI.BubblesLeft();
                _stageUI.StartCoroutine("Bloop");
            }
            Instantiate(particle, transform.position, particle.transform.rotation);
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("SmallMediumBubble"))
        {
            Splitter(4, -2.5f, 2, 4, collision.gameObject.transform.position, 0.25f);
            Splitter(4, -2.5f, -2, 4, collision.gameObject.transform.position, -0.25f);
            if (scene.Equals("Frenzy"))
            {             
                _frenzyUI.SetLevelValue(2.0f);
                _frenzyUI.StartCoroutine("Bloop");
            }
            else
            {
                _stageUI.BubblesLeft();
                _stageUI.StartCoroutine("Bloop");
            }
            Instantiate(particle, transform.position, particle.transform.rotation);
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("BigBubble"))
        {
            Splitter(1, 4.5f, 2.5f, 4, collision.gameObject.transform.position, 1.1f);
            Splitter(1, 4.5f, -2.5f, 4, collision.gameObject.transform.position, -1.1f);
            if (scene.Equals("Frenzy"))
            {             
                _frenzyUI.SetLevelValue(5.0f);
                _frenzyUI.StartCoroutine("Bloop");
            }
            else
            {
                _stageUI.BubblesLeft();
                _stageUI.StartCoroutine("Bloop");
            }
            Instantiate(particle, transform.position, particle.transform.rotation);
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("SmallestBubble"))
        {
            // The smallest bubble spawns nothing; it only scores and vanishes.
            if (scene.Equals("Frenzy"))
            {             
                _frenzyUI.SetLevelValue(1.0f);
                _frenzyUI.StartCoroutine("Bloop");
            }
            else
            {
                _stageUI.BubblesLeft();
                _stageUI.StartCoroutine("Bloop");
            }
            Instantiate(particle, transform.position, particle.transform.rotation);
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("BreakableBrick"))
        {
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("BlastBubble"))
        {
            Destroy(collision.gameObject);
            // Blast bubbles never touch the Frenzy bar, but outside Frenzy they still count toward
            // the stage tally.
            if (!scene.Equals("Frenzy"))
                _stageUI.BubblesLeft();
            Instantiate(particle, transform.position, particle.transform.rotation);
        }
        // Reached on every collision, including untagged ones, so the projectile never survives a
        // contact.
        Destroy(gameObject);
    }

    //This Function Splits The Hit Bubble Into 2
    void Splitter(int BubbleToSplit,float MaxHeight,float Xspeed,float Yspeed,Vector2 b,float bubbleawayfromeachother)
    {
        GameObject Split = SplitBubble[BubbleToSplit];
        Vector3 Fire = new Vector2(b.x + bubbleawayfromeachother, b.y);
        // The projectile itself moves to each spawn point, so after two calls it sits at the
        // second half's position until it is destroyed.
        transform.position = Fire;
        spawnedBubble = Instantiate(Split, Fire, transform.rotation);
        // Each prefab must carry a BubblesMovement component; its jump height and speeds are
        // overwritten here.
        spawnedBubble.GetComponent<BubblesMovement>().JumpHeight = MaxHeight;
        spawnedBubble.GetComponent<BubblesMovement>().Xspeed = Xspeed;
        spawnedBubble.GetComponent<BubblesMovement>().Yspeed = Yspeed;
    }

}
