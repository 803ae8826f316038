/*
 * Runs the main menu: a tap-to-start title screen, the stage-selection grid, best-score labels,
 * the sound toggle, remove-ads and gem-purchase panels, and an arrow shop where gems buy arrow
 * upgrades. Persistent state is split between GameManger (stage unlocks, scores, sound, ad
 * removal) and PlayerPrefs keys (TotalGems, the Is…ArrowPurchased flags set to "Yes", and
 * CurrentArrow). Awake fills the gem counter and stage buttons; Start then builds the arrow shop
 * from PlayerPrefs. UI buttons call the public methods, which either switch panels, load the
 * Frenzy or Stage scene, or hand purchases to IAPPurchaserManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Main : MonoBehaviour
{

    //UPGRADED

    public GameObject GemsPurchasePanel, GemsPurchaseOrNotPanel ,UpgradesPanel, UpgradeOrNotPanel, SingleArrowPrice, SingleArrowSelect, SingleArrowSelected, DoubleArrowPrice, DoubleArrowSelect, DoubleArrowSelected, TripleArrowPrice, TripleArrowSelect, TripleArrowSelected;

    /// <summary>
    /// UpgradedOrNotText gets its success message from SelectArrowOrUpgrade before UpgradedOrNotCo
    /// starts; on failure the coroutine overwrites it with the not-enough-gems message.
    /// </summary>
    public Text GemsPurchaseOrNotText, UpgradedOrNotText,TotalGemsText;
    public Text PurchaseOneInLocalCurrencyText, PurchaseTwoInLocalCurrencyText, PurchaseThreeInLocalCurrencyText;

    public UnityEngine.Audio.AudioMixerSnapshot FullSnapshot, MuteSnapshot;

    /// <summary>
    /// Indexed in step with the Stage array, so GameManger must return at least Stage.Length
    /// entries or LockUnlockStages throws.
    /// </summary>
    bool[] StagesUnlockInfo;
    public GameObject HeaderObj,MainPanel,StageSelectionPanel,Title,RemoveAdsPanel,RemoveAdsResultPanel,RemoveAdsHeaderBtn;
    public Text RemoveAdsResultText;
    /// <summary>
    /// Static, so it outlives scene loads: once the title has been tapped, coming back to the menu
    /// skips the title screen and shows the main panel straight away.
    /// </summary>
    static bool IsTapped;
    public Button[] Stage;
    public Text StagesBest,AllInOneBest,FrenzyBest;
    public Sprite SoundOn,SoundOff;
    public Button Sound;

    void Awake()
    {
        UpdateGemsText();

        // Brings the menu back to normal speed, because Player stops time (timeScale 0) while
        // clearing the board and a scene can be left in that state.
        Time.timeScale = 1f;

        if (IsTapped)
        {
            MainPanel.SetActive(true);
            HeaderObj.SetActive(true);
        }

        // LockUnlockStages has no waits, so its whole body runs inside this call and the stage
        // buttons and best labels are ready before the first frame.
        StartCoroutine("LockUnlockStages");

        if (IsTapped)
        {
            Title.SetActive(false);
        }

        // Awake always fades to the full mix; Start then switches to the mute snapshot if sound is
        // saved as off.
        FullSnapshot.TransitionTo(1f);

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        }

        IAPPurchaserManager.Instance.ConvertToLocal();
    }
    /// <summary>
    /// Builds the arrow shop: each owned arrow shows its Select button and each unowned one its
    /// price, then the arrow named in CurrentArrow swaps Select for Selected. If CurrentArrow holds
    /// none of the three names, no arrow is shown as selected.
    /// </summary>
    private void Start()
    {

        if (GameManger.Instance.GetS())
        {
            FullSnapshot.TransitionTo(1f);
            Sound.image.sprite = SoundOn;
        }
        else
        {
            MuteSnapshot.TransitionTo(1f);
            Sound.image.sprite = SoundOff;
        }

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner();
        }
        else
        {
            // With ads already removed, the header's remove-ads button is hidden.
            RemoveAdsHeaderBtn.SetActive(false);
        }

        //----------------------------------------------
        //UPGRADED

        if (PlayerPrefs.GetString("IsSingleArrowPurchased").Equals("Yes"))
        {
            SingleArrowSelect.SetActive(true);
        }
        else
        {
            SingleArrowPrice.SetActive(true);
        }

        if (PlayerPrefs.GetString("IsDoubleArrowPurchased").Equals("Yes"))
        {
            DoubleArrowSelect.SetActive(true);
        }
        else
        {
            DoubleArrowPrice.SetActive(true);
        }

        if (PlayerPrefs.GetString("IsTripleArrowPurchased").Equals("Yes"))
        {
            TripleArrowSelect.SetActive(true);
        }
        else
        {
            TripleArrowPrice.SetActive(true);
        }

        if (PlayerPrefs.GetString("CurrentArrow").Equals("SingleArrow"))
        {
            SingleArrowSelect.SetActive(false);
            SingleArrowSelected.SetActive(true);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("DoubleArrow"))
        {
            DoubleArrowSelect.SetActive(false);
            DoubleArrowSelected.SetActive(true);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("TripleArrow"))
        {
            TripleArrowSelect.SetActive(false);
            TripleArrowSelected.SetActive(true);
        }
    }
    /// <summary>
    /// Enables each stage button whose unlock flag is true and shows the LockImage child on the
    /// rest, while counting the unlocked stages for the Stages label.
    /// </summary>
    IEnumerator LockUnlockStages()
    {
        StagesUnlockInfo = GameManger.Instance.GetStagesUnlockInfo();

        int num = 0;

        for (int i = 0; i < Stage.Length; i++)
        {
            if (StagesUnlockInfo[i] == true)
            {
                num = num + 1;
                Debug.Log("unlocking");
                Stage[i].enabled = true;
            }
            else
            {
                Stage[i].transform.Find("LockImage").gameObject.SetActive(true);
            }
        }

        // The label shows one less than the unlocked count; for example 4 unlocked stages give
        // "Best 3/25".
        StagesBest.text = "Best " + (num-1) + "/25";

        // GetAllInOneInfo("S") is also shown minus one, followed by the "T" value in seconds; for
        // example S = 6 and T = 42 give "Best 5/25 in 42s".
        AllInOneBest.text = "Best " +  (GameManger.Instance.GetAllInOneInfo("S")-1) + "/25 in " + GameManger.Instance.GetAllInOneInfo("T") + "s";

        FrenzyBest.text = "Best " +  GameManger.Instance.GetFrenzyInfo() + "/10";



        yield break;
    }
    // Update is called once per frame
    void Update()
    {
        // Until the first tap, any touch or left/right mouse click reveals the main panel and
        // header and hides the title; IsTapped then stops this check.
        if (!IsTapped)
        {

            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)
                || Input.GetMouseButtonDown(1))
            {
                IsTapped = true;
                MainPanel.SetActive(true);
                HeaderObj.SetActive(true);
                Title.SetActive(false);
            }
        }
    }

    public void LoadFrenzy()
    {
       if(!GameManger.Instance.IsAdRemoved())
       {
            AdsManager.Instance.HideBanner2();
       }
        SceneManager.LoadScene("Frenzy");
    }

    /// <summary>
    /// Only "StageSelectionPanel" is handled; any other name does nothing.
    /// </summary>
    public void BackFrom(string _name)
    {
        if (_name.Equals("StageSelectionPanel"))
        {
            MainPanel.SetActive(true);
            StageSelectionPanel.SetActive(false);
        }
    }
    public void OnStageButtonPressed()
    {
        StageSelectionPanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    /// <summary>
    /// Stage buttons pass a 1-based number and GameManger stores it 0-based; for example the button
    /// for stage 3 sets StageToPlay to 2. AllInOneShot is cleared so the Stage scene plays a single
    /// stage.
    /// </summary>
    public void LoadStage(int _stageno)
    {

        GameManger.StageToPlay = _stageno-1;

        GameManger.AllInOneShot = false;

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner2();
        }
        SceneManager.LoadScene("Stage");
    }

    /// <summary>
    /// Loads the same Stage scene as LoadStage, but with AllInOneShot set to true.
    /// </summary>
    public void AllInOneShot()
    {
        GameManger.AllInOneShot = true;

        if (!GameManger.Instance.IsAdRemoved())
        {
            AdsManager.Instance.HideBanner2();
        }
        SceneManager.LoadScene("Stage");
    }

    /// <summary>
    /// Flips the saved sound setting and moves the sprite and mixer snapshot to match, with a
    /// one-second fade.
    /// </summary>
    public void SoundOnOff()
    {
        if(GameManger.Instance.GetS())
        {
            Sound.image.sprite = SoundOff;
            //sound off
            MuteSnapshot.TransitionTo(1f);
            GameManger.Instance.SetS(false);
        }
        else
        {
            Sound.image.sprite = SoundOn;
            //sound on
            FullSnapshot.TransitionTo(1f);
            GameManger.Instance.SetS(true);
        }
    }
    public void RateUs()
    {
        RateUsMoreGamesShareMe.Instance.OpenRateUs();
    }
    public void MoreGames()
    {
        RateUsMoreGamesShareMe.Instance.OpenMoreGames();
    }

    public void OpenRemoveAdsPanel()
    {
        RemoveAdsPanel.SetActive(true);
    }
    public void CloseRemoveAdsPanel()
    {
        RemoveAdsPanel.SetActive(false);
    }
    public void OnRemoveAdsClick()
    {
        
        IAPPurchaserManager.Instance.BuyNonConsumable();
    }
    /// <summary>
    /// Public coroutine: it must be started through StartCoroutine. It shows the purchase result
    /// for 3 seconds and then closes the result panel and the remove-ads panel.
    /// </summary>
    public IEnumerator RemoveAdsResultCo(string result)
    {
        RemoveAdsResultText.text = result;

        RemoveAdsResultPanel.SetActive(true);
        yield return new WaitForSeconds(3f);

        RemoveAdsResultPanel.SetActive(false);
        RemoveAdsPanel.SetActive(false);
    }
    /// <summary>
    /// Counts calls to Unlockalllevels for the life of this menu object; it starts again at 0 each
    /// time the scene loads.
    /// </summary>
    int unlockall = 0;
    public void Unlockalllevels()
    {
        unlockall = unlockall + 1;

        // Only the tenth call unlocks every stage; later calls push the count past 10 and do
        // nothing more.
        if(unlockall==10)
        {
            GameManger.Instance.UnlockAllStage();
        }
    }

    //UPGRADED


    public void OpenUpgradesPanel()
    {
        UpgradesPanel.SetActive(true);
    }
    public void CloseUpgradesPanel()
    {
        UpgradesPanel.SetActive(false);
    }
    public void OpenGemsPanel()
    {
        GemsPurchasePanel.SetActive(true);
    }



    public void CloseGemsPanel()
    {
        GemsPurchasePanel.SetActive(false);
    }

    /// <summary>
    /// The "00" format pads to at least two digits: 7 gems show as "07" and 1234 as "1234". A
    /// missing TotalGems key reads as 0, so it shows "00".
    /// </summary>
    private void UpdateGemsText()
    {
        TotalGemsText.text = PlayerPrefs.GetInt("TotalGems").ToString("00");
    }

    /// <summary>
    /// arrownumber 1, 2 or 3 stands for the single, double or triple arrow. An unowned double or
    /// triple arrow is bought first if enough gems are saved. The method then clears the old
    /// selection highlight, makes the arrow current if it is owned, and highlights whatever
    /// CurrentArrow holds now. The single arrow is never bought here; it is only selected when its
    /// purchased flag is already "Yes".
    /// </summary>
    public void SelectArrowOrUpgrade(int arrownumber)
    {
        if (arrownumber == 2)
        {
            if (!PlayerPrefs.GetString("IsDoubleArrowPurchased").Equals("Yes"))
            {
                // The double arrow costs 500 gems; for example 620 gems leave 120. A failed
                // purchase leaves CurrentArrow as it was, because the selection step below checks
                // the purchased flag.
                if (PlayerPrefs.GetInt("TotalGems") >= 500)
                {
                    PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") - 500);
                    PlayerPrefs.SetString("IsDoubleArrowPurchased", "Yes");

                    DoubleArrowPrice.SetActive(false);
                    UpdateGemsText();
                    UpgradedOrNotText.text = "UPGRADED TO DOUBLE ARROWS UPGRADED AND SELECTED. ENJOY!";
                    StartCoroutine("UpgradedOrNotCo",true);
                }
                else
                {
                    StartCoroutine("UpgradedOrNotCo",false);
                }
            }
        }
        else if (arrownumber == 3)
        {
            if (!PlayerPrefs.GetString("IsTripleArrowPurchased").Equals("Yes"))
            {
                // The triple arrow costs 5000 gems, taken from TotalGems the same way as for the
                // double arrow.
                if (PlayerPrefs.GetInt("TotalGems") >= 5000)
                {
                    PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") - 5000);
                    PlayerPrefs.SetString("IsTripleArrowPurchased", "Yes");

                    TripleArrowPrice.SetActive(false);
                    UpdateGemsText();
                    UpgradedOrNotText.text = "UPGRADED TO TRIPLE ARROWS UPGRADED AND SELECTED. ENJOY!";
                    StartCoroutine("UpgradedOrNotCo",true);
                }
                else
                {
                    StartCoroutine("UpgradedOrNotCo",false);
                }
            }
        }

        // Turns off the Selected mark of the arrow that was current and shows its Select button
        // again, before CurrentArrow can change.
        if (PlayerPrefs.GetString("CurrentArrow").Equals("SingleArrow"))
        {
            SingleArrowSelect.SetActive(true);
            SingleArrowSelected.SetActive(false);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("DoubleArrow"))
        {
            DoubleArrowSelect.SetActive(true);
            DoubleArrowSelected.SetActive(false);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("TripleArrow"))
        {
            TripleArrowSelect.SetActive(true);
            TripleArrowSelected.SetActive(false);
        }

        if (arrownumber == 1)
        {
            if (PlayerPrefs.GetString("IsSingleArrowPurchased").Equals("Yes"))
            {
                PlayerPrefs.SetString("CurrentArrow", "SingleArrow");
            }
        }
        else if (arrownumber == 2)
        {
            if (PlayerPrefs.GetString("IsDoubleArrowPurchased").Equals("Yes"))
            {
                PlayerPrefs.SetString("CurrentArrow", "DoubleArrow");
            }
        }
        else if (arrownumber == 3)
        {
            if (PlayerPrefs.GetString("IsTripleArrowPurchased").Equals("Yes"))
            {
                PlayerPrefs.SetString("CurrentArrow", "TripleArrow");
            }
        }


        // Shows the Selected mark for the current arrow; if the chosen arrow is not owned, this
        // restores the old arrow's mark.
        if (PlayerPrefs.GetString("CurrentArrow").Equals("SingleArrow"))
        {
            SingleArrowSelect.SetActive(false);
            SingleArrowSelected.SetActive(true);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("DoubleArrow"))
        {
            DoubleArrowSelect.SetActive(false);
            DoubleArrowSelected.SetActive(true);
        }
        else if (PlayerPrefs.GetString("CurrentArrow").Equals("TripleArrow"))
        {
            TripleArrowSelect.SetActive(false);
            TripleArrowSelected.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the upgrade result panel for 2 seconds. Only the failure message is set here; the
    /// success text comes from the caller.
    /// </summary>
    IEnumerator UpgradedOrNotCo(bool isupgraded)
    {
        if(!isupgraded)
        {
            UpgradedOrNotText.text = "DON'T HAVE ENOUGH GEMS. PURCHASE GEMS TO UPGRADE ARROWS";
        }

        UpgradeOrNotPanel.SetActive(true);
        yield return new WaitForSeconds(2f);
        UpgradeOrNotPanel.SetActive(false);
    }

    /// <summary>
    /// Public coroutine for gem purchase results: it refreshes the gem counter right away, shows
    /// the message for 3 seconds, then closes both the result panel and the gem shop.
    /// </summary>
    public IEnumerator GemsPurchaseOrNotCo(string textt)
    {
        GemsPurchaseOrNotText.text = textt;

        GemsPurchaseOrNotPanel.SetActive(true);
        UpdateGemsText();
        yield return new WaitForSeconds(3f);

        GemsPurchaseOrNotPanel.SetActive(false);

        CloseGemsPanel();
    }

    /// <summary>
    /// PurchaseOne, PurchaseTwo and PurchaseThird each only hand one gem bundle to
    /// IAPPurchaserManager; this menu shows the result only when GemsPurchaseOrNotCo is started.
    /// </summary>
    public void PurchaseOne()
    {
        IAPPurchaserManager.Instance.BuyGemsBundleOneConsumable();
    }
    public void PurchaseTwo()
    {
        IAPPurchaserManager.Instance.BuyGemsBundleSecondConsumable();
    }
    public void PurchaseThird()
    {
        IAPPurchaserManager.Instance.BuyGemsBundleThirdConsumable();
    }
}
