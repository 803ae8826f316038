/*
 * Turns a picked-up time bonus into a ten-second freeze. Bubble coroutines are paused, collisions
 * between layers 10 and 9 are switched off, and the scene's own timer or spawners are halted while
 * a countdown shows in the Frenzy or stage UI. The static IsTimerOn and _timer are shared by every
 * instance, so only one freeze runs; a second pickup during it refills the shared counter and
 * destroys itself. The freeze runs as a coroutine on the picked-up object, which is hidden rather
 * than destroyed until everything is undone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimerBonus : MonoBehaviour
{
    /// <summary>
    /// Shared countdown in seconds; every pickup sets it back to 10, so picking another bonus with
    /// 4 seconds left stretches the freeze back to 10.
    /// </summary>
    public static float _timer=10f;
    private string scenename;
    private static bool IsTimerOn;
    private SpawnManager spawnmanager;
    void Awake()
    {
        scenename = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // FindObjectOfType returns null when no SpawnManager exists; the field is only used on the
        // Frenzy paths.
        spawnmanager=(SpawnManager)FindObjectOfType(typeof(SpawnManager));
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!IsTimerOn)
            {
            _timer=10f;
            if (scenename.Equals("Frenzy"))
            {
                spawnmanager.Bubblekinematic = true;
                spawnmanager.StopCoroutine("SpawnBubbles");
                spawnmanager.StopCoroutine("SpawnBonus");
                
            }
            else
            {
                GameObject.FindGameObjectWithTag("StageUI").GetComponent<StageUI>().Bubblekinematic=true;
            }
            
            // The object must outlive StartTimer, which runs on this component, so it is put to
            // sleep, hidden and made non-colliding instead of being destroyed.
            StartCoroutine("StartTimer");
            GetComponent<Rigidbody2D>().Sleep();
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<DestroyBonusesIfNotPick>().StopCoroutine("Life");
            GetComponent<AudioSource>().Play();
            }
            else
            {
                _timer=10f;
                Destroy(gameObject);
            }
        }
    }

    // Leaving the scene stops a running freeze with this object, so the shared flag is cleared here
    // and the next scene's bonuses freeze again. Both game scenes turn the layer collision back on.
    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded)
            IsTimerOn=false;
    }

    private IEnumerator StartTimer()
    {
        IsTimerOn=true;
        var BubblesArray = FindObjectsOfType(typeof(BubblesMovement)) as BubblesMovement[];
            
            foreach (var item in BubblesArray)
            {
                item.PausedCoroutine();
               
            }
            Physics2D.IgnoreLayerCollision(10,9,true);

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Frenzy"))
        {
          
            FrenzyUI _frenzyuitemp=(FrenzyUI)FindObjectOfType(typeof(FrenzyUI));
            _frenzyuitemp.TimerText.enabled=true;
            // Shows the value and then lowers it, so the display reads 10 down to 1 over ten
            // seconds; after each wait, a scene with no BubblesMovement left ends the freeze early
            // by zeroing the shared counter.
            while (_timer > 0)
            {
                _frenzyuitemp.TimerText.text = (_timer--).ToString("0");
                yield return new WaitForSeconds(1f);
                if (FindObjectOfType(typeof(BubblesMovement)) == null)
                {
                    Debug.Log("NO Bubble");
                    _timer=0;
                }
            }
            _frenzyuitemp.TimerText.enabled=false;
            spawnmanager.Bubblekinematic = false;
        }
        else
        {
            
            StageUI _tempStageUi=(StageUI)FindObjectOfType(typeof(StageUI));
            // Stopping LevelTime holds the stage countdown during the freeze; restarting it
            // afterwards resumes from the remaining TimeOfLevel.
            _tempStageUi.StopCoroutine("LevelTime");
            _tempStageUi.TimeBonus.enabled=true;
            while (_timer > 0)
            {
                _tempStageUi.TimeBonus.text = (_timer--).ToString("0");
                yield return new WaitForSeconds(1f);
                if (FindObjectOfType(typeof(BubblesMovement)) == null)
                {
                    Debug.Log("NO Bubble");
                    _timer=0;
                }
            }
            _tempStageUi.StartCoroutine("LevelTime");
            _tempStageUi.TimeBonus.enabled=false;
            _tempStageUi.Bubblekinematic = false;
        }
        // Cleared before the unpause, so any pickup from here on starts a new freeze.
        IsTimerOn=false;
        var BubblesArray2 = FindObjectsOfType(typeof(BubblesMovement)) as BubblesMovement[];
            
            foreach (var item in BubblesArray2)
            {
                item.UnPausedCoroutine();
            }
            Physics2D.IgnoreLayerCollision(10,9,false);
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Frenzy"))
        {
            // The restarted loops begin fresh: SpawnBubbles drops a bubble at once and SpawnBonus
            // starts a new 50 to 59 second wait.
            spawnmanager.StartCoroutine("SpawnBubbles");
            spawnmanager.StartCoroutine("SpawnBonus");
        }

        // Destroying the object also ends this coroutine, which has nothing left to do.
        DestroyImmediate(this.gameObject);    
    }
}
