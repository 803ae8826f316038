/*
 * Runs one play session in either single-stage mode or the 25-stage all-in-one run, as chosen by
 * GameManger.AllInOneShot. Awake builds the stage prefab and starts a per-second timer. For a
 * single stage it is a countdown that ends in game over; for the run it counts elapsed time.
 * BubblesLeft raises a flag that makes the next Update look for any remaining bubble tag, then
 * either build the next run stage or unlock the next stage and show completion. Pause, game over
 * and completion freeze play through Time.timeScale, and ad banners are shown or hidden around
 * each panel unless ads are removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class StageUI : MonoBehaviour
{
    public AudioMixerSnapshot LowSnapshot;
    public GameObject FireText;
    public Button Leftbtn,Rightbtn;

    public GameObject[] Stages;
    public Text LevelTimer, TimeBonus, CurrentStage;
    /// <summary>
    /// TimeOfLevel counts down in single-stage mode and up from 0 in all-in-one mode;
    /// AllInOneShotCurrentStage is 1-based, so Stages is read at one less.
    /// </summary>
    private int TimeOfLevel, AllInOneShotCurrentStage=1;
    /// <summary>
    /// Holds the run stage currently in the scene; it is only assigned in all-in-one mode and is
    /// destroyed before the next one is built.
    /// </summary>
    private GameObject Tempallinonestage;
    public GameObject PlayPanel,GameOverPanel,GameCompletePanel,PausePanel,NextButton,ResumeButton;
    public GameObject RewardedOrNotPanel,RewardedImage,NotRewardedImage,AdResponseText;
    /// <summary>
    /// TimerBonus sets this true when its freeze starts outside the Frenzy scene and false when the
    /// freeze ends.
    /// </summary>
    [HideInInspector]
    public bool Bubblekinematic;
    private bool IsGameOver;
    /// <summary>
    /// Set by BubblesLeft and cleared by Update, so the tag search runs once per call rather than
    /// every frame.
    /// </summary>
    private bool concheck;
    private AudioSource _audioClip;
    void Awake()
    {
        // Layers 10 and 9 collide again at the start of every session, whatever state a freeze
        // left them in.
        Physics2D.IgnoreLayerCollision(10,9,false);
        if (!GameManger.AllInOneShot)
        {
            // Stages must hold a prefab at StageToPlay; the chain below sets a time only for
            // indexes 0 to 24, and any other index leaves TimeOfLevel at 0, so LevelTime skips its
            // loop and calls OnGameOver at once.
            Instantiate(Stages[GameManger.StageToPlay]);
            if (GameManger.StageToPlay == 0)
            {
                TimeOfLevel = 20;
            }
            else if (GameManger.StageToPlay == 1)
            {
                TimeOfLevel = 40;
            }
            else if (GameManger.StageToPlay == 2)
            {
                TimeOfLevel = 40;
            }
            else if (GameManger.StageToPlay == 3)
            {
                TimeOfLevel = 50;
            }
            else if (GameManger.StageToPlay == 4)
            {
                TimeOfLevel = 60;
            }
            else if (GameManger.StageToPlay == 5)
            {
                TimeOfLevel = 55;
            }
            else if (GameManger.StageToPlay == 6)
            {
                TimeOfLevel = 65;
            }
            else if (GameManger.StageToPlay == 7)
            {
                TimeOfLevel = 50;
            }
            else if (GameManger.StageToPlay == 8)
            {
                TimeOfLevel = 40;
            }
            else if (GameManger.StageToPlay == 9)
            {
                TimeOfLevel = 110;
            }
            else if (GameManger.StageToPlay == 10)
            {
                TimeOfLevel = 30;
            }
            else if (GameManger.StageToPlay == 11)
            {
                TimeOfLevel = 50;
            }
            else if (GameManger.StageToPlay == 12)
            {
                TimeOfLevel = 40;
            }
            else if (GameManger.StageToPlay == 13)
            {
                TimeOfLevel = 30;
            }
            else if (GameManger.StageToPlay == 14)
            {
                TimeOfLevel = 70;
            }
            else if (GameManger.StageToPlay == 15)
            {
                TimeOfLevel = 20;
            }
            else if (GameManger.StageToPlay == 16)
            {
                TimeOfLevel = 25;
            }
            else if (GameManger.StageToPlay == 17)
            {
                TimeOfLevel = 40;
            }
            else if (GameManger.StageToPlay == 18)
            {
                TimeOfLevel = 20;
            }
            else if (GameManger.StageToPlay == 19)
            {
                TimeOfLevel = 20;
            }
            else if (GameManger.StageToPlay == 20)
            {
                TimeOfLevel = 5;
            }
            else if (GameManger.StageToPlay == 21)
            {
                TimeOfLevel = 20;
            }
            else if (GameManger.StageToPlay == 22)
            {
                TimeOfLevel = 10;
            }
            else if (GameManger.StageToPlay == 23)
            {
                TimeOfLevel = 15;
            }
            else if (GameManger.StageToPlay == 24)
            {
                TimeOfLevel = 10;
            }
            StartCoroutine("LevelTime");
            // Labels are 1-based, so stage index 0 shows Level : 1.
            CurrentStage.text = "Level : " + (GameManger.StageToPlay + 1).ToString("0");
        }
        else
        {
            // TimeOfLevel is not set on this path, so the run's elapsed count starts at 0.
            Tempallinonestage=Instantiate(Stages[AllInOneShotCurrentStage-1]);
            StartCoroutine("AllInOneShotTotalLevelTime");
            CurrentStage.text = "Level : " + (AllInOneShotCurrentStage).ToString("0")+"/25";
        }
        LevelTimer.enabled=true;

        if (GameManger.Instance.GetS())
        {
            LowSnapshot.TransitionTo(1f);
        }

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner2();
        }
        
    }

    void Start()
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        
        // Bloop plays this source, so Bloop must not run before Start.
        _audioClip=GetComponent<AudioSource>();
        // The tutorial flag is cleared as soon as the hint starts, so the hint shows in one
        // session only.
        if (GameManger.Instance.GetShowTutorial())
        {
            StartCoroutine("Tuto");
            GameManger.Instance.SetShowtutorial(false);
        }
    }

    /// <summary>
    /// Shows the fire hint and tints both arrow buttons a half-transparent grey (alpha 128 of 255)
    /// for 5 seconds, then makes them fully transparent.
    /// </summary>
    IEnumerator Tuto()
    {
        
        FireText.SetActive(true);
            Leftbtn.GetComponent<Image>().color= new Color32(128,128,128,128);
            Rightbtn.GetComponent<Image>().color= new Color32(128,128,128,128);
            yield return new WaitForSeconds(5f);
            FireText.SetActive(false);
            Leftbtn.GetComponent<Image>().color= new Color32(0,0,0,0);
            Rightbtn.GetComponent<Image>().color= new Color32(0,0,0,0);
        
    }

    /// <summary>
    /// Post-increment shows the value before raising it, so the label reads 0, 1, 2 a second apart;
    /// the wait uses scaled time, so a time scale of 0 halts the count.
    /// </summary>
    IEnumerator AllInOneShotTotalLevelTime()
    {

        while (true)
        {
            LevelTimer.text = ": " + TimeOfLevel++;
        yield return new WaitForSeconds(1f);
        }
    }
    void Update()
    {
        if (concheck)
        {
            // All six bubble tags must be absent; a single remaining bubble, including a
            // BlastBubble, defers completion to a later BubblesLeft call.
            if((GameObject.FindGameObjectWithTag("MediumBubble")==null) && (GameObject.FindGameObjectWithTag("BigBubble")==null) && (GameObject.FindGameObjectWithTag("SmallBubble")==null) && (GameObject.FindGameObjectWithTag("SmallMediumBubble")==null) && (GameObject.FindGameObjectWithTag("SmallestBubble")==null) && (GameObject.FindGameObjectWithTag("BlastBubble")==null))
        {
            if (GameManger.AllInOneShot)
            {
                // Example: clearing stage 3 makes this 4, builds Stages[3] and saves if the stored
                // best is below 4.
                AllInOneShotCurrentStage += 1;
                if (AllInOneShotCurrentStage <= 25)
                {
                    DestroyImmediate(Tempallinonestage);
                    Tempallinonestage=Instantiate(Stages[AllInOneShotCurrentStage-1]);
                    CurrentStage.text = "Level : " + (AllInOneShotCurrentStage).ToString("0")+"/25";
                    // Only a stage number above the stored S value is saved, together with the
                    // elapsed seconds at that moment.
                    if (AllInOneShotCurrentStage > GameManger.Instance.GetAllInOneInfo("S"))
                    {
                        GameManger.Instance.SetAllInOne(AllInOneShotCurrentStage, TimeOfLevel);
                    }
                   
                }
                else
                {
                    // Clearing stage 25 makes the counter 26, which ends the run; the count-up
                    // stops before the final time is stored.
                    StopCoroutine("AllInOneShotTotalLevelTime");
                    // A run that has finished stores 26, so a completed run ranks above any partial
                    // record of 25 or lower.
                    GameManger.Instance.SetAllInOne(AllInOneShotCurrentStage, TimeOfLevel);
                    NextButton.SetActive(false);
                    StartCoroutine("OnGameComplete");
                }
            }
            else
            {
                StopCoroutine("LevelTime");
                // Index 24 is the last stage, so there is no next stage to unlock or play.
                if (GameManger.StageToPlay >= 24)
                {
                    NextButton.SetActive(false);
                }
                else
                {
                    GameManger.Instance.UnlockStage(GameManger.StageToPlay + 1, true);
                }
                StartCoroutine("OnGameComplete");
            }
        }
        concheck = false;
        }
        


    }

    /// <summary>
    /// A time scale of 0 halts every WaitForSeconds loop, the level timer included, until
    /// CloseByTypeMyName("PausePanel") restores it.
    /// </summary>
    public void OnPausePressed()
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowBannerAtBottom2();
        }
        
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowInterstitial();
        }   
    }

    public void LoadLevel(string _levelname)
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        SceneManager.LoadScene(_levelname);
    }
    
    /// <summary>
    /// Raises the shared stage index and reloads the Stage scene; Awake reads
    /// GameManger.StageToPlay when it runs again.
    /// </summary>
    public void PlayNext()
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        GameManger.StageToPlay +=1;
        SceneManager.LoadScene("Stage");
    }

    /// <summary>
    /// Only the name PausePanel does anything beyond hiding banners: it resumes time and closes the
    /// pause panel.
    /// </summary>
    public void CloseByTypeMyName(string _name)
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        
        if (_name.Equals("PausePanel"))
        {
            Time.timeScale = 1;
            PausePanel.SetActive(false);
        }
        
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        
    }

    public void OnGameOver()
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowBannerAtBottom2();
        }
        // In all-in-one mode time keeps running, which lets Reward's one-second waits elapse;
        // Resume is offered only on even stage numbers, e.g. after failing stage 4 but not stage
        // 5.
        if (GameManger.AllInOneShot)
        {
            StopCoroutine("AllInOneShotTotalLevelTime");
            if (AllInOneShotCurrentStage % 2 == 0)
            {
                ResumeButton.SetActive(true);
            }
        }
        else
        {
            Time.timeScale = 0;
        }
        
        GameOverPanel.SetActive(true);
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowInterstitial();
        }
        
    }

    /// <summary>
    /// Only starts the rewarded ad; Reward and NotRewarded handle the two outcomes.
    /// </summary>
    public void OnResume()
    {
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    /// <summary>
    /// Shows the failure message for 2 seconds and then hides the response panel, leaving the
    /// game-over panel in place.
    /// </summary>
    public IEnumerator NotRewarded(string message)
    {
        RewardedOrNotPanel.SetActive(true);
        NotRewardedImage.SetActive(true);
        AdResponseText.SetActive(true);
        RewardedImage.SetActive(false);
        AdResponseText.GetComponent<Text>().text=message;
        yield return new WaitForSeconds(2f);
        RewardedOrNotPanel.SetActive(false);
    }

    public IEnumerator Reward()
    {
        // Saved so the timer restart below can be undone: StartCoroutine runs the count-up body to
        // its first wait, showing the saved value and raising it by one; e.g. 37 is shown and
        // becomes 38, is set back to 37, and the next tick shows 37 again.
        int templeveltime=TimeOfLevel;
        GameOverPanel.SetActive(false);
        RewardedOrNotPanel.SetActive(true);
        RewardedImage.SetActive(true);
        AdResponseText.SetActive(true);
        NotRewardedImage.SetActive(false);
        // Counts 3, 2, 1 in one-second steps before play resumes.
        for (int i = 3; i >=1; i--)
        {
        AdResponseText.GetComponent<Text>().text="Back To Game In "+i.ToString()+" s";
        yield return new WaitForSeconds(1f);
        }

        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ContinueAfterWatchingAd();
        // The current run stage is destroyed and rebuilt from its prefab, so the retry starts that
        // stage over.
        DestroyImmediate(Tempallinonestage);
        Tempallinonestage=Instantiate(Stages[AllInOneShotCurrentStage-1]);
        StartCoroutine("AllInOneShotTotalLevelTime");
        TimeOfLevel=templeveltime;
        RewardedOrNotPanel.SetActive(false);
        PlayPanel.SetActive(true);
        
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        }
        
    }
    /// <summary>
    /// Waits one second of scaled time before showing the panel, then stops time so play halts
    /// behind it.
    /// </summary>
    IEnumerator OnGameComplete()
    {
        yield return new WaitForSeconds(1f);
        GameCompletePanel.SetActive(true);
        PlayPanel.SetActive(false);
        if (!GameManger.Instance.IsAdRemoved())
        {
            
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowBannerAtBottom2();
        AdsManager.Instance.ShowInterstitial();
        }
        
        Time.timeScale = 0;
    }
    /// <summary>
    /// Only raises the flag; the bubble check itself runs in the next Update.
    /// </summary>
    public void BubblesLeft()
    {
        concheck = true;
    }
    /// <summary>
    /// Shows the value and then lowers it, so 20 shows 20 down to 1 and game over follows 20
    /// seconds after the start; because TimeOfLevel is a field, TimerBonus can stop and restart
    /// this loop and it resumes from the remaining time.
    /// </summary>
    IEnumerator LevelTime()
    {
        LevelTimer.enabled=true;
        while (TimeOfLevel>0)
        {
            LevelTimer.text = ": " + TimeOfLevel--;
            yield return new WaitForSeconds(1f);
        }
        OnGameOver();
    }

    /// <summary>
    /// Plays the AudioSource cached in Start and ends in the same frame.
    /// </summary>
    public IEnumerator Bloop()
    {
        _audioClip.Play();
        yield break;
    }

    public void RateUs()
    {
        RateUsMoreGamesShareMe.Instance.OpenRateUs();
    }

    public void MoreGames()
    {
        RateUsMoreGamesShareMe.Instance.OpenMoreGames();
    }

}
