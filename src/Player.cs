/*
 * Moves the player left or right from on-screen button events and handles being hit by bubbles,
 * bombs or explosions. Which of the two UIs is found depends on the scene, and each hit branch
 * uses only the UI of the active scene. In Stage a hit ends the game; in Frenzy it spends a life
 * while any remain. Spending a life, or ContinueAfterWatchingAd, clears bonuses and bubbles and
 * puts the player back at the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Player : MonoBehaviour
{
    public float Speed = 10;
    private float move;
    private bool FlipSide = false;
    Animator anim;
    Rigidbody2D rig;
    StageUI _stageUI;
    FrenzyUI _frenzyui;

     bool Left, Right;

    public GameObject CelebrateParticleOnPlayerDie;
    // Start is called before the first frame update
    void Awake()
    {
        Time.timeScale = 1f;
        anim = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();

        // Only one of these is normally in the scene: _stageUI is used in the Stage scene and
        // _frenzyui in Frenzy, so the other one can be null.
        _stageUI = (StageUI)FindObjectOfType(typeof(StageUI));
        _frenzyui = (FrenzyUI)FindObjectOfType(typeof(FrenzyUI));
    }

    /// <summary>
    /// Pressing one direction cancels the other, so the last button pressed wins.
    /// </summary>
    public void LeftDown()
    {
        {
            Left = true;
            Right = false;
            anim.SetBool("IsRunning",true);
            FlipLeft();
        }
    }
    /// <summary>
    /// When the left button is released, the running animation continues only if right is still
    /// held; RightUp mirrors this.
    /// </summary>
    public void LeftUp()
    {
        Left = false;
        anim.SetBool("IsRunning", Right);
    }
    public void RightDown()
    {
        {
            Right = true;
            Left = false;
            anim.SetBool("IsRunning", true);
            FlipRight();
        }
    }
    public void RightUp()
    {
        Right = false;
        anim.SetBool("IsRunning", Left);
    }
    // Update is called once per frame
    void Update()
    {
        if (Left)
        {
           rig.velocity  = new Vector2(-Speed, 0);
        }
        else if (Right)
        {
           rig.velocity  = new Vector2(Speed, 0);
        }
        else
        {
            rig.velocity = new Vector2(0, 0);
        }
    }
    void FlipLeft()
    {
        GetComponent<SpriteRenderer>().flipX = true;
    }
    void FlipRight()
    {
        GetComponent<SpriteRenderer>().flipX = false;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.CompareTag("TimeBonus"))
        {
            // A TimeBonus that is touched has its BoxCollider2D turned off, so the player passes
            // through it afterward.
            col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }

        if(col.gameObject.CompareTag("SmallestBubble")||col.gameObject.CompareTag("SmallMediumBubble")
            ||col.gameObject.CompareTag("SmallBubble")||col.gameObject.CompareTag("MediumBubble")
            ||col.gameObject.CompareTag("BigBubble")||col.gameObject.CompareTag("BombBonus")
            ||col.gameObject.CompareTag("BlastBubble")||col.gameObject.CompareTag("Explosion"))
        {
            if(SceneManager.GetActiveScene().name.Equals("Stage"))
            {
                _stageUI.PlayPanel.SetActive(false);
                StartCoroutine("gameover", true);
            }
            else if (SceneManager.GetActiveScene().name.Equals("Frenzy"))
            {
                // The player continues while lives remain; with none left, the Frenzy run ends.
                if (_frenzyui.GetRemainingLifes() > 0)
                {
                    StartCoroutine("Continue");
                }
                else
                {
                    _frenzyui.PlayPanel.SetActive(false);
                    StartCoroutine("gameover",false);
                }
            }
            
        }

    }
    /// <summary>
    /// Hides the player and turns off both colliders so no further hits happen. It spawns the death
    /// particles, then after 0.5 s tells StageUI (a = true) or FrenzyUI (a = false) that the game
    /// is over.
    /// </summary>
    IEnumerator gameover(bool a)
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;

        GetComponent<AudioSource>().Play();

        Instantiate(CelebrateParticleOnPlayerDie, transform.position, CelebrateParticleOnPlayerDie.transform.rotation);
        GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(.5f);
        if (a)
        {
            _stageUI.OnGameOver();
        }
        else
        {
            _frenzyui.OnGameOver();
        }

    }
    /// <summary>
    /// Spends one life. Half a second after the hit it brings the player back, pauses time, removes
    /// a TimeBonus, BombBonus and LifeBonus object (one each, if present) and all BubblesMovement
    /// objects, resets the position and resumes. The pause and resume happen in the same frame, so
    /// no frame is drawn while time is stopped.
    /// </summary>
    IEnumerator Continue()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;

         GetComponent<AudioSource>().Play();

        Instantiate(CelebrateParticleOnPlayerDie, transform.position, CelebrateParticleOnPlayerDie.transform.rotation);
        yield return new  WaitForSeconds(.5f);

        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;

        GameObject.FindGameObjectWithTag("FrenzyUI").GetComponent<FrenzyUI>().RemainingLifes(-1);
        Time.timeScale = 0f;

        if(GameObject.FindGameObjectWithTag("TimeBonus"))
        {
            Destroy(GameObject.FindGameObjectWithTag("TimeBonus"));
        }

        if(GameObject.FindGameObjectWithTag("BombBonus"))
        {
             Destroy(GameObject.FindGameObjectWithTag("BombBonus"));

        }

        if(GameObject.FindGameObjectWithTag("LifeBonus"))
        {
             Destroy(GameObject.FindGameObjectWithTag("LifeBonus"));
        }

        // Bubbles are cleared only when at least one object with one of the five bubble tags
        // exists; then every BubblesMovement object goes, whatever its tag.
        if(GameObject.FindGameObjectWithTag("MediumBubble")||GameObject.FindGameObjectWithTag("SmallBubble")||GameObject.FindGameObjectWithTag("SmallMediumBubble")||GameObject.FindGameObjectWithTag("SmallestBubble")||GameObject.FindGameObjectWithTag("BigBubble"))
        {
            BubblesMovement[] Bubs = (BubblesMovement[])FindObjectsOfType(typeof(BubblesMovement));

            foreach (var b in Bubs)
            {
                Destroy(b.gameObject);
            }
        }

       
        GetComponent<SpriteRenderer>().sortingOrder =-1;
        // (0, −4.08) is the fixed respawn point.
        this.gameObject.transform.position = new Vector3(0f,-4.08f,0f);

        GetComponent<SpriteRenderer>().sortingOrder = 1;

        Time.timeScale = 1f;  

    }

    /// <summary>
    /// Does the same board reset as Continue, but at once and without taking a life.
    /// </summary>
    public void ContinueAfterWatchingAd()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;


        Time.timeScale = 0f;

        if(GameObject.FindGameObjectWithTag("TimeBonus"))
        {
            Destroy(GameObject.FindGameObjectWithTag("TimeBonus"));
        }

        if(GameObject.FindGameObjectWithTag("BombBonus"))
        {
             Destroy(GameObject.FindGameObjectWithTag("BombBonus"));

        }

        if(GameObject.FindGameObjectWithTag("LifeBonus"))
        {
             Destroy(GameObject.FindGameObjectWithTag("LifeBonus"));
        }
        
        if(GameObject.FindGameObjectWithTag("MediumBubble")||GameObject.FindGameObjectWithTag("SmallBubble")||GameObject.FindGameObjectWithTag("SmallMediumBubble")||GameObject.FindGameObjectWithTag("SmallestBubble")||GameObject.FindGameObjectWithTag("BigBubble"))
        {
            BubblesMovement[] Bubs = (BubblesMovement[])FindObjectsOfType(typeof(BubblesMovement));

            foreach (var b in Bubs)
            {
                Destroy(b.gameObject);
            }
        }

       
        GetComponent<SpriteRenderer>().sortingOrder =-1;
        this.gameObject.transform.position = new Vector3(0f,-4.08f,0f);

        GetComponent<SpriteRenderer>().sortingOrder = 1;

        Time.timeScale = 1f;  
    }
}
