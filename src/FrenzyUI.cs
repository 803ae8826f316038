/*
 * Runs the Frenzy screen: a progress slider filled by popped bubbles that rolls over through ten
 * levels, a lives counter, and panels for pause, game over, completion and rewarded-ad results.
 * Pausing and completion freeze play through Time.timeScale, which Start and closing the pause
 * panel set back to 1. Banner and interstitial calls are skipped when GameManger reports ads
 * removed, but OnResume always requests the rewarded video. Reward and NotRewarded are public
 * coroutines that display its outcome.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

public class FrenzyUI : MonoBehaviour
{
    //Buttons,Text And Gameobjects
    public AudioMixerSnapshot LowSnapshot;
    public GameObject FireText;
    public Button Leftbtn;
    public Button Rightbtn;
    public AudioMixer MasterMusic;
    public Slider Level;
    public Text CurrentLevelText;
    public Text RemainingLifesText;
    public Text TimerText;
    public GameObject PlayPanel;
    public GameObject GameOverPanel;
    public GameObject GameCompletePanel;
    public GameObject PausePanel;
    public GameObject ResumeButton;
    public GameObject RewardedOrNotPanel;
    public GameObject RewardedImage;
    public GameObject NotRewardedImage;
    public GameObject AdResponseText;

    //Bubble Poping Sound
    AudioSource Bloopsound;

    //General
    int CurrentLevel = 1;
    /// <summary>
    /// This counter can drop below zero; RemainingLifes hides that only in the text.
    /// </summary>
    int NoOfRemainingLifes = 1;


    void Awake()
    {
        // Passing false re-enables collisions between layers 10 and 9, undoing any earlier ignore
        // of this global physics setting.
        Physics2D.IgnoreLayerCollision(10, 9, false); //BubblesMovement Layer, Player Layer

        //If Sound is Enabled, Play Sound
        if (GameManger.Instance.GetS())
        {
            // The transition takes one second. With sound off, no snapshot is chosen here.
            LowSnapshot.TransitionTo(1.0f);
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

        // timeScale is global and survives scene loads, so without this a scene left while paused
        // or completed would start frozen.
        Time.timeScale = 1;
        Level.value = 0.0f;
        Bloopsound = GetComponent<AudioSource>();

        if (GameManger.Instance.GetShowTutorial())
        {
            // The flag is cleared right away, so the hint shows once until something sets it
            // again.
            StartCoroutine("Tuto");
            GameManger.Instance.SetShowtutorial(false);
        }
    }

    //When Play Game is First Time Pressed At any level
    IEnumerator Tuto()
    {
        FireText.SetActive(true);
        Leftbtn.GetComponent<Image>().color = new Color32(128, 128, 128, 128);
        Rightbtn.GetComponent<Image>().color = new Color32(128, 128, 128, 128);
        // This wait uses scaled time, so pausing during the hint lengthens it.
        yield return new WaitForSeconds(5);
        FireText.SetActive(false);
        // Alpha 0 makes both button images fully transparent after the grey hint tint.
        Leftbtn.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        Rightbtn.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
    }

    //Pause Button Pressed
    public void OnPausePressed()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.ShowBannerAtBottom2();
            AdsManager.Instance.ShowInterstitial();
        }

    }

    //Any Of The Buttons Pressed (Used To  Go Back To MenuScreen)
    public void LoadLevel(string _levelname)
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner2();
        }

        SceneManager.LoadScene(_levelname);
    }
    //Closing Panel By Name (Used For Closing The Pause Panel And Resuming Game)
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
    }

    //If Player Dies
    public void OnGameOver()
    {
        ResumeButton.SetActive(true);
        // Stores the number of levels finished, for example 3 when dying on level 4. Unlike
        // completion, this does not stop time.
        GameManger.Instance.SetFrenzyStage(CurrentLevel - 1);
        GameOverPanel.SetActive(true);

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.ShowBannerAtBottom2();
            AdsManager.Instance.ShowInterstitial();
        }
    }

    //Resume Button (Rewarded Video) Pressed
    public void OnResume()
    {
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    //If Rewarded Video Is Not Successful
    public IEnumerator NotRewarded(string message)
    {
        RewardedOrNotPanel.SetActive(true);
        NotRewardedImage.SetActive(true);
        AdResponseText.SetActive(true);
        RewardedImage.SetActive(false);
        AdResponseText.GetComponent<Text>().text = message;
        yield return new WaitForSeconds(2);
        RewardedOrNotPanel.SetActive(false);
    }

    //If Rewarded Video Is Successfully Completed
    public IEnumerator Reward()
    {
        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner2();
        }

        GameOverPanel.SetActive(false);
        RewardedOrNotPanel.SetActive(true);
        RewardedImage.SetActive(true);
        AdResponseText.SetActive(true);
        NotRewardedImage.SetActive(false);

        // Counts down 3, 2, 1, with one second of scaled time each, before the player continues.
        for (int i = 3; i >= 1; i--)
        {
            AdResponseText.GetComponent<Text>().text = "Back To Game In " + i.ToString() + " s";
            yield return new WaitForSeconds(1);
        }

        // Requires an object tagged Player that carries a Player component.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ContinueAfterWatchingAd();
        RewardedOrNotPanel.SetActive(false);
        PlayPanel.SetActive(true);

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner2();
        }
    }

    //When Level Is Complete
    public void OnGameComplete()
    {
        // Completion records 10, the top of the "n/10" scale shown in the level text.
        GameManger.Instance.SetFrenzyStage(10);
        Time.timeScale = 0;
        GameCompletePanel.SetActive(true);
        PlayPanel.SetActive(false);

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.ShowBannerAtBottom2();
            AdsManager.Instance.ShowInterstitial();
        }
    }

    //This Function Handles Level (Slide Bar Level)
    public void SetLevelValue(float IncreaseLevelBar)
    {
        // The increment is added only while the bar is below 100. The first call at or above 100
        // resets the bar, advances the level, and drops that call's increment. For example, at 98
        // a big bubble adds 5, and the next hit resets the bar to 0 and shows "Level : 2/10".
        if (Level.value < 100)
        {
            Level.value = Level.value + IncreaseLevelBar;
        }
        else if (Level.value >= 100)
        {
            Level.value = 0;
            // Pre-increment updates the counter before it is displayed and tested.
            CurrentLevelText.text = "Level : " + ++CurrentLevel + "/10";
            if (CurrentLevel >= 10)
            {
                // On reaching level 10, every object with a BubblesMovement component is
                // destroyed, then the game completes.
                BubblesMovement[] Bubbles = FindObjectsOfType(typeof(BubblesMovement)) as BubblesMovement[];

                foreach (BubblesMovement allbubbles in Bubbles)
                {
                    Destroy(allbubbles.gameObject);
                }

                OnGameComplete();
            }
        }
    }

    public void RemainingLifes(int _Life)
    {
        // The delta may be negative. For example, 1 + (-1) = 0, and another loss gives -1; both
        // display as "*0".
        NoOfRemainingLifes = NoOfRemainingLifes + _Life;

        if (NoOfRemainingLifes >= 1)
        {
            RemainingLifesText.text = "*" + NoOfRemainingLifes.ToString();
        }
        else
        {
            RemainingLifesText.text = "*0";
        }
    }

    public int GetRemainingLifes()
    {
        return NoOfRemainingLifes;
    }

    //When Bubble Is Popped Sound Is Played
    public IEnumerator Bloop()
    {
        Bloopsound.Play();
        // Plays and ends in the same frame; callers start it by name through StartCoroutine.
        yield break;
    }

    //When Rate Us Button Is Pressed
    public void RateUs()
    {
        RateUsMoreGamesShareMe.Instance.OpenRateUs();
    }

    //When More Game Button Is pressed
    public void MoreGames()
    {
        RateUsMoreGamesShareMe.Instance.OpenMoreGames();
    }

}
