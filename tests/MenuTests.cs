/*
 * xUnit tests that start the game with Play.Start and drive the menus through taps, presses by
 * object name and waits. They check the scene name, which objects are present, printed output,
 * PlayerPrefs and GameManger state. Play.Output gives the text printed since its last call, so
 * tests call it once to drain older lines before the actions they check. Purchases go through
 * StoreStandIn: they fail until Approves is set, and Prices can be filled in the delegate passed
 * to Play.Start. Waits of 0.04 s, 0.1 s or 1.1 s let scene loads and the Loading scene finish.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTheMenuAndLaterPassesTheInterstitial()
    {
        Play.Start();
        Assert.Equal("Main", Play.Scene);
        string first = Play.Output();
        // At start the bottom banner is shown, but no interstitial yet.
        Assert.DoesNotContain("interstitial", first);
        Assert.Contains("banner-bottom-placeholder at the Bottom shown", first);

        // The pause shows the loaded interstitial; the second pause loads the next one for Loading.
        Play.Do("tap", "press Stages", "press Stage1", "wait 0.1", "press Pause", "press Resume", "press Pause", "press Home", "wait 0.04");
        // Drains the output so that the check after the Loading scene sees only what follows.
        Play.Output();
        Assert.Equal("Loading", Play.Scene);
        // After the way back through Loading, each carried-over manager exists once, with no
        // duplicates.
        Assert.Single(Play.All<SoundManager>());
        Assert.Single(Play.All<AdsManager>());
        Assert.Single(Play.All<RateUsMoreGamesShareMe>());
        // After 1 s, Loading has moved on to Main and the interstitial loaded earlier is shown.
        Play.Do("wait 1");
        Assert.Equal("Main", Play.Scene);
        Assert.Contains("interstitial-placeholder shown", Play.Output());
    }

    [Fact]
    public void TitleTapAndAnimation()
    {
        Play.Start();
        GameObject runner = Play.Find("Runner");
        float x = runner.transform.position.x;
        Play.Do("wait 0.5");
        Assert.NotNull(Play.Find("RunnerSpeech"));
        // The Runner moves about 2 units in 0.5 s and its speech bubble appears.
        Assert.InRange(runner.transform.position.x - x, 1.8f, 2.2f);
        Play.Do("wait 3.5");
        // A destroyed object compares equal to null through Object's == operator, even though the
        // reference is still held.
        Assert.True(runner == null);

        // The title shows Celebarate and No, but neither Figure nor HeartBeat.
        Assert.Null(Play.Find("Figure"));
        Assert.NotNull(Play.Find("Celebarate"));
        Assert.NotNull(Play.Find("No"));
        Assert.Null(Play.Find("HeartBeat"));
        Transform bubble = Play.Find("TitleBubble").transform;
        // The title bubble first falls below -3.5 within 5 s. Over the next 200 frames its highest
        // point lies between 2.8 and 3.2, so it bounces back up. top starts at -10, so any real
        // height replaces it.
        Assert.True(Play.Until(() => bubble.position.y < -3.5f, 5));
        float top = -10;
        for (int i = 0; i < 200; i++, Engine.Frame())
            top = Math.Max(top, bubble.position.y);
        Assert.InRange(top, 2.8f, 3.2f);

        Assert.Null(Play.Find("MainPanel"));
        // The tap replaces the title with the main panel and header.
        Play.Do("tap");
        Assert.Null(Play.Find("Title"));
        Assert.NotNull(Play.Find("MainPanel"));
        Assert.NotNull(Play.Find("HeaderObj"));
        // Coming back from a stage shows the main panel directly, without the title.
        Play.Do("press Stages", "press Stage1", "wait 0.1", "press Pause", "press Home", "wait 1.1");
        Assert.Equal("Main", Play.Scene);
        Assert.Null(Play.Find("Title"));
        Assert.NotNull(Play.Find("MainPanel"));
    }

    [Fact]
    public void StageSelectionShowsLocksAndBests()
    {
        Play.Start();
        Play.Do("tap", "press Stages");
        Assert.Null(Play.Find("MainPanel"));
        // Only Stage1 is unlocked at first; Stage2's button is disabled and Stage25 shows its
        // lock. All bests start at zero.
        Assert.True(Play.Find("Stage1").GetComponent<Button>().enabled);
        Assert.False(Play.Find("Stage1").transform.Find("LockImage").gameObject.activeSelf);
        Assert.False(Play.Find("Stage2").GetComponent<Button>().enabled);
        Assert.True(Play.Find("Stage25").transform.Find("LockImage").gameObject.activeSelf);
        Assert.Equal("Best 0/25", Play.Text("StagesBest"));
        Assert.Equal("Best 0/25 in 0s", Play.Text("AllInOneBest"));
        Assert.Equal("Best 0/10", Play.Text("FrenzyBest"));
        Play.Do("press Back");
        Assert.Null(Play.Find("StageSelectionPanel"));
        Assert.NotNull(Play.Find("MainPanel"));

        // Unlocking index 1 opens Stage2 and makes the stages best 1/25. SetAllInOne(8, 95) is
        // shown as 7/25 in 95s, one less than the stored stage. The Stages panel built after the
        // return through Loading shows the new values.
        GameManger.Instance.UnlockStage(1, true);
        GameManger.Instance.SetAllInOne(8, 95);
        GameManger.Instance.SetFrenzyStage(3);
        Play.Do("press Frenzy", "wait 0.1", "press Pause", "press Home", "wait 1.1", "press Stages");
        Assert.True(Play.Find("Stage2").GetComponent<Button>().enabled);
        Assert.False(Play.Find("Stage2").transform.Find("LockImage").gameObject.activeSelf);
        Assert.False(Play.Find("Stage3").GetComponent<Button>().enabled);
        Assert.Equal("Best 1/25", Play.Text("StagesBest"));
        Assert.Equal("Best 7/25 in 95s", Play.Text("AllInOneBest"));
        Assert.Equal("Best 3/10", Play.Text("FrenzyBest"));
    }

    [Fact]
    public void SoundSwitchesAndLaterScenesFollow()
    {
        Play.Start();
        // With sound on, the menu uses the Full snapshot and the Frenzy scene uses Low. Turning
        // sound off stores "false", switches to Mute and shows the off sprite in every later scene
        // until it is turned back on.
        Assert.Equal("Full", Scenes.Mixer.CurrentSnapshot.name);
        Play.Do("tap", "press Sound");
        Assert.Equal("SoundOff", Play.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal("false", PlayerPrefs.GetString("SoundOnOff"));
        Assert.Equal("Mute", Scenes.Mixer.CurrentSnapshot.name);

        Play.Do("press Stages", "press Stage1", "wait 0.1");
        Assert.Equal("Mute", Scenes.Mixer.CurrentSnapshot.name);
        Play.Do("press Pause");
        Assert.Equal("SoundOff", Play.Find("SoundIcon").GetComponent<Image>().sprite.name);
        Play.Do("press Home", "wait 1.1");
        Assert.Equal("Mute", Scenes.Mixer.CurrentSnapshot.name);
        Assert.Equal("SoundOff", Play.Find("Sound").GetComponent<Image>().sprite.name);

        Play.Do("press Sound");
        Assert.Equal("SoundOn", Play.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal("true", PlayerPrefs.GetString("SoundOnOff"));
        Play.Do("press Frenzy", "wait 0.1");
        Assert.Equal("Low", Scenes.Mixer.CurrentSnapshot.name);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStorePages()
    {
        // The rate and more-games lines that Application.OpenURL prints.
        const string rate = "OpenURL https://play.google.com/store/apps/details?id=com.example.bubbles";
        const string more = "OpenURL https://play.google.com/store/apps/dev?id=";
        Play.Start();
        // Drains the start-up output so that each later Output call holds only one screen's
        // presses.
        Play.Output();
        Play.Do("tap", "press RateUs", "press MoreGames");
        string menu = Play.Output();
        Play.Do("press Stages", "press Stage1", "wait 0.1", "press Pause", "press RateUs", "press MoreGames");
        string stage = Play.Output();
        Play.Do("press Home", "wait 1.1", "press Frenzy", "wait 0.1", "press Pause", "press RateUs", "press MoreGames");
        string frenzy = Play.Output();
        // Both store pages must open from the main menu, from the stage pause and from the Frenzy
        // pause.
        foreach (string shown in new[] { menu, stage, frenzy })
        {
            Assert.Contains(rate, shown);
            Assert.Contains(more, shown);
        }
    }

    [Fact]
    public void RemoveAdsUnpaidThenApproved()
    {
        Play.Start();
        Play.Do("tap", "press RemoveAdsHeaderBtn", "press Buy");
        // Without approval the purchase fails and both panels close after 3 s, so ads stay on.
        Assert.Contains("FAILED", Play.Text("RemoveAdsResultText"));
        Play.Do("wait 3");
        Assert.Null(Play.Find("RemoveAdsResultPanel"));
        Assert.Null(Play.Find("RemoveAdsPanel"));
        Assert.False(GameManger.Instance.IsAdRemoved());

        StoreStandIn.Approves = true;
        Play.Output();
        Play.Do("press RemoveAdsHeaderBtn", "press Buy");
        // An approved purchase hides the banner at once. A later stage and return print no ad
        // line, and the header button is gone.
        Assert.True(GameManger.Instance.IsAdRemoved());
        Assert.Contains("banner-bottom-placeholder at the Bottom hidden", Play.Output());
        Assert.Contains("REMOVED", Play.Text("RemoveAdsResultText"));
        Play.Do("wait 3", "press Stages", "press Stage1", "wait 0.1", "press Pause", "press Home", "wait 1.1");
        Assert.DoesNotContain("Ad:", Play.Output());
        Assert.Null(Play.Find("RemoveAdsHeaderBtn"));
    }

    [Fact]
    public void GemsShowPricesAndAreBoughtOnlyWhenApproved()
    {
        Play.Start(() => StoreStandIn.Prices["gemsbundleone"] = "0,99 €");
        Play.Do("tap", "press Gems");
        // A price set before start is shown; a bundle with no price set shows an empty string.
        Assert.Equal("0,99 €", Play.Text("PurchaseOnePrice"));
        Assert.Equal("", Play.Text("PurchaseTwoPrice"));
        Play.Do("press PurchaseOne");
        Assert.Contains("FAILED", Play.Text("GemsPurchaseOrNotText"));
        Play.Do("wait 3");
        Assert.Null(Play.Find("GemsPurchasePanel"));
        // A failed purchase adds no gems; once approved, PurchaseTwo adds 2500.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGems"));

        StoreStandIn.Approves = true;
        Play.Do("press Gems", "press PurchaseTwo");
        Assert.Equal(2500, PlayerPrefs.GetInt("TotalGems"));
        Assert.Equal("2500", Play.Text("TotalGemsText"));
        Assert.DoesNotContain("FAILED", Play.Text("GemsPurchaseOrNotText"));
    }

    [Fact]
    public void ArrowsAreBoughtWithGemsAndSelected()
    {
        Play.Start();
        Play.Do("tap", "press Upgrades");
        // The single arrow starts selected, and the double and triple arrows show their prices.
        Assert.NotNull(Play.Find("SingleArrowSelected"));
        Assert.Null(Play.Find("SingleArrowSelect"));
        Assert.NotNull(Play.Find("DoubleArrowPrice"));
        Assert.NotNull(Play.Find("TripleArrowPrice"));

        Play.Do("press DoubleArrowPrice");
        // Without gems, buying the double arrow shows the warning, keeps the single arrow, and the
        // panel closes after 2 s.
        Assert.StartsWith("DON'T HAVE ENOUGH GEMS", Play.Text("UpgradedOrNotText"));
        Assert.NotNull(Play.Find("SingleArrowSelected"));
        Play.Do("wait 2");
        Assert.Null(Play.Find("UpgradeOrNotPanel"));

        StoreStandIn.Approves = true;
        Play.Do("press CloseUpgrades", "press Gems", "press PurchaseOne", "wait 3", "press Upgrades", "press DoubleArrowPrice");
        // The gems from PurchaseOne buy the double arrow and leave 0, so that bundle equals its
        // price. Both arrows can then be swapped.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGems"));
        Assert.NotNull(Play.Find("DoubleArrowSelected"));
        Assert.NotNull(Play.Find("SingleArrowSelect"));
        Play.Do("press SingleArrowSelect");
        Assert.NotNull(Play.Find("SingleArrowSelected"));
        Assert.Null(Play.Find("DoubleArrowSelected"));
        Play.Do("press DoubleArrowSelect", "press CloseUpgrades", "press Stages", "press Stage1", "wait 0.1", "press Fire");
        // With the double arrow selected, one Fire press creates two FireController objects.
        Assert.Equal(2, Play.All<FireController>().Length);
    }

    [Fact]
    public void TheTenthPressUnlocksAllStages()
    {
        Play.Start();
        Play.Do("tap");
        for (int i = 0; i < 9; i++)
            Play.Do("press UnlockAll");
        // Nine presses leave the last stage, index 24, locked; the tenth unlocks every stage.
        Assert.False(GameManger.Instance.GetStagesUnlockInfo()[24]);
        Play.Do("press UnlockAll");
        Assert.All(GameManger.Instance.GetStagesUnlockInfo(), Assert.True);
    }

    [Fact]
    public void CamerasFitTheScreen()
    {
        Play.Start();
        Assert.Equal(5f, Camera.main.orthographicSize);
        // The load is asked for directly; the 0.1 s wait lets it finish before the Loading camera
        // is checked, to three decimal places.
        SceneManager.LoadScene("Loading");
        Play.Do("wait 0.1");
        Assert.Equal(1.5f, Camera.main.aspect);
        Assert.Equal(6.4f, Camera.main.orthographicSize, 3);

        Screen.SetResolution(1250, 1000, false);
        Play.Do("wait 1");
        // After the resolution changes to 1250 x 1000 and 1 s passes, the size becomes 6, so the
        // camera is fitted again while the scene runs.
        Assert.Equal(6f, Camera.main.orthographicSize, 3);
    }
}
