/*
 * Plays the game through the Play helper and checks what it shows, stage by stage. Each test
 * starts from Play.Stage or Play.Start, so it begins from a fresh game and fresh statics. It then
 * drives it with example commands and frame stepping, and asserts on scene objects, UI texts, ad
 * output and time scale. Several tests switch off bubble–player collisions with
 * Physics2D.IgnoreLayerCollision so that shooting under a bubble cannot end the stage first.
 * Others remove bubbles directly to reach the end of a level without playing it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class StageTests
{
    /// <summary>
    /// DestroyImmediate removes the bubbles within this call, so the counts and waits that follow
    /// already see an empty level; Destroy would only take effect at the end of the frame.
    /// </summary>
    static void RemoveBubbles()
    {
        foreach (BubblesMovement b in Play.All<BubblesMovement>())
            UnityEngine.Object.DestroyImmediate(b.gameObject);
    }

    [Fact]
    public void PlayAStageWithItsTimeAndTutorialOnce()
    {
        // Play.Stage has already run 1.1 s of menu and 0.04 s of stage, so the timer still reads
        // its starting 20.
        Play.Stage(1);
        Assert.Equal("Stage", Play.Scene);
        Assert.Equal("Level : 1", Play.Text("CurrentStage"));
        Assert.Equal(": 20", Play.Text("LevelTimer"));
        Assert.Single(Play.All<BubblesMovement>());
        Assert.NotNull(Play.Find("FireText"));
        // During the tutorial the Left image is grey at half alpha; 5 s later the Right image is
        // fully transparent and the fire hint is gone, while the timer went from 20 to 15, one per
        // second.
        Assert.Equal(new Color32(128, 128, 128, 128), Play.Find("Left").GetComponent<Image>().color);
        Play.Do("wait 5");
        Assert.Null(Play.Find("FireText"));
        Assert.Equal(new Color32(0, 0, 0, 0), Play.Find("Right").GetComponent<Image>().color);
        Assert.Equal(": 15", Play.Text("LevelTimer"));

        // After a restart the fire hint does not come back, so the tutorial shows only once per
        // run.
        Play.Do("press Pause", "press Restart", "wait 0.1");
        Assert.Null(Play.Find("FireText"));
        RemoveBubbles();
        // With no bubbles left to pop, only the timer can end the stage: 0.1 + 19.9 = 20 s after
        // the restart there is still no panel, and by 20.2 s it is up and the game is paused.
        Play.Do("wait 19.9");
        Assert.Null(Play.Find("GameOverPanel"));
        Play.Do("wait 0.2");
        Assert.NotNull(Play.Find("GameOverPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MoveLeftAndRightUpToTheWalls()
    {
        Play.Stage(1);
        RemoveBubbles();
        // Half a second of holding Left already reaches the left wall, and the position stays
        // there after release, giving the x range near −4.9.
        Play.Do("hold Left", "wait 0.5");
        Assert.InRange(Play.Player.position.x, -5.1f, -4.7f);
        Assert.True(Play.Find("Player").GetComponent<SpriteRenderer>().flipX);
        Assert.True(Play.Find("Player").GetComponent<Animator>().GetBool("IsRunning"));
        Play.Do("release Left", "wait 0.5");
        Assert.InRange(Play.Player.position.x, -5.1f, -4.7f);
        Assert.False(Play.Find("Player").GetComponent<Animator>().GetBool("IsRunning"));
        Play.Do("hold Right", "wait 2");
        Assert.False(Play.Find("Player").GetComponent<SpriteRenderer>().flipX);
        // Two seconds of holding Right carry the player to the right wall, near x = 9, still
        // standing at y ≈ −4.08.
        Assert.InRange(Play.Player.position.x, 9.0f, 9.11f);
        Assert.InRange(Play.Player.position.y, -4.09f, -4.07f);

        Play.Do("release Right");
        // Swaps the Player script for PlayerController, which is driven by the cross-platform
        // Horizontal axis rather than example commands.
        Play.Find("Player").GetComponent<Player>().enabled = false;
        Play.Find("Player").AddComponent<PlayerController>();
        CrossPlatformInputManager.SetAxis("Horizontal", -0.5f);
        Play.Do("wait 1");
        // At axis −0.5 the player moves from about x = 9 to about x = 4 in one second, faces left
        // through a negative x scale, and the animator's Speed reads 0.5.
        Assert.InRange(Play.Player.position.x, 3.9f, 4.3f);
        Assert.True(Play.Player.localScale.x < 0);
        Assert.Equal(0.5f, Play.Find("Player").GetComponent<Animator>().GetFloat("Speed"));
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Play.Do("wait 0.1");
        Assert.True(Play.Player.localScale.x > 0);
    }

    [Fact]
    public void FireOneArrowOrTheChosenSpreadAtTheFireRate()
    {
        Play.Stage(1);
        // Two presses in the same instant give a single arrow, going straight up at 15 from the
        // player's x; only after 0.32 s does a press fire again.
        Play.Do("press Fire", "press Fire");
        FireController arrow = Assert.Single(Play.All<FireController>());
        Assert.Equal(0f, arrow.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(15f, arrow.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(Play.Player.position.x, arrow.transform.position.x);
        Play.Do("wait 0.32", "press Fire");
        Assert.Equal(2, Play.All<FireController>().Length);

        // The chosen arrow is read from PlayerPrefs when the stage starts, which is why a restart
        // comes before firing.
        PlayerPrefs.SetString("CurrentArrow", "TripleArrow");
        Play.Do("press Pause", "press Restart", "wait 0.04", "press Fire");
        FireController[] arrows = Play.All<FireController>();
        Assert.Equal(3, arrows.Length);
        // Rounding to three digits before taking the sign turns tiny float errors into 0, so the
        // middle arrow counts as straight; sorted, the three signs must read −1, 0, 1.
        int[] sides = Array.ConvertAll(arrows, a => Math.Sign(Math.Round(a.GetComponent<Rigidbody2D>().velocity.x, 3)));
        Array.Sort(sides);
        Assert.Equal(new[] { -1, 0, 1 }, sides);
    }
}

public class StageTests2
{
    static int Count(string tag)
    {
        // FindGameObjectsWithTag only finds active objects, so a size's count is how many bubbles
        // of that size are in play.
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    [Fact]
    public void PopSplitsEachSizeIntoTheNextTwo()
    {
        Play.Stage(1);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        // Tags from largest to smallest; shooting sizes[i] must add exactly two bubbles of sizes[i
        // + 1].
        string[] sizes = { "BigBubble", "MediumBubble", "SmallBubble", "SmallMediumBubble", "SmallestBubble" };
        for (int i = 0; i < 4; i++)
        {
            int before = Count(sizes[i + 1]);
            Assert.True(Play.Shoot(GameObject.FindGameObjectWithTag(sizes[i])));
            Assert.Equal(before + 2, Count(sizes[i + 1]));
            Assert.NotEmpty(Play.All<DestroyHimself>());
            Play.Do("wait 0.04");
            // The pair is read at indices before and before + 1, the two entries after the count
            // taken before the shot; their x velocities must have opposite signs, so the product
            // is negative.
            GameObject[] pair = GameObject.FindGameObjectsWithTag(sizes[i + 1]);
            float left = pair[before].GetComponent<Rigidbody2D>().velocity.x, right = pair[before + 1].GetComponent<Rigidbody2D>().velocity.x;
            Assert.True(left * right < 0);
        }
        // The smallest size does not split: one shot lowers its count by one and adds nothing.
        int smallest = Count("SmallestBubble");
        Assert.True(Play.Shoot(GameObject.FindGameObjectWithTag("SmallestBubble")));
        Assert.Equal(smallest - 1, Count("SmallestBubble"));
        // The pop effects, present after each earlier shot, are all gone 0.25 s after the last
        // pop.
        Play.Do("wait 0.25");
        Assert.Empty(Play.All<DestroyHimself>());

        // x = 9 is the right wall from the movement test; an arrow fired there must be gone within
        // a second.
        Play.Player.position = new Vector3(9, -4.08f, 0);
        Play.Do("wait 0.32", "press Fire", "wait 1");
        Assert.Empty(Play.All<FireController>());
    }

    [Fact]
    public void BubblesAndBonusesBounce()
    {
        Play.Stage(1);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        Transform bubble = Play.One<BubblesMovement>().transform;
        Rigidbody2D body = bubble.GetComponent<Rigidbody2D>();
        // The bubble first turns back at the right wall, shown by x velocity going negative while
        // it stands near x = 8.5.
        Assert.True(Play.Until(() => body.velocity.x < 0, 10));
        Assert.InRange(bubble.position.x, 8.4f, 8.6f);
        Assert.True(Play.Until(() => bubble.position.y < -4 && body.velocity.y > 0, 5));
        float top = -10;
        // Samples 150 frames after the bubble leaves the floor and keeps the highest y, which must
        // land between 4.3 and 4.7 at the default jump height.
        for (int i = 0; i < 150; i++, Engine.Frame())
            top = Math.Max(top, bubble.position.y);
        Assert.InRange(top, 4.3f, 4.7f);

        // With JumpHeight 12 the next bounce, from the floor, peaks between 4.8 and 5.01, checked
        // where y velocity first goes negative.
        bubble.GetComponent<BubblesMovement>().JumpHeight = 12;
        Assert.True(Play.Until(() => bubble.position.y < -4 && body.velocity.y > 0, 5));
        Assert.True(Play.Until(() => body.velocity.y < 0, 5));
        Assert.InRange(bubble.position.y, 4.8f, 5.01f);

        // x = 13.5 is outside the play area; the bubble must be gone after one short wait.
        bubble.position = new Vector3(13.5f, 0, 0);
        Play.Do("wait 0.04");
        Assert.Empty(Play.All<BubblesMovement>());

        Play.Stage(2);
        GameObject timeBonus = Play.One<DropAnyBonusFromBreakableTile>().BonusToDrop;
        // Two time bonuses made at the same point must head in opposite x directions, and the
        // first must bounce up again within 3 s.
        GameObject first = UnityEngine.Object.Instantiate(timeBonus, new Vector3(-5, 2, 0), Quaternion.identity);
        GameObject second = UnityEngine.Object.Instantiate(timeBonus, new Vector3(-5, 2, 0), Quaternion.identity);
        Play.Do("wait 0.1");
        Assert.True(first.GetComponent<Rigidbody2D>().velocity.x * second.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(Play.Until(() => first.GetComponent<Rigidbody2D>().velocity.y > 0, 3));
    }
}

public class StageRunTests
{
    [Fact]
    public void ClearingAStageCompletesItAndUnlocksTheNext()
    {
        // Popping the last bubble brings the complete panel between 0.9 and 1.1 s later, with the
        // play panel gone and time scale 0.
        Play.Stage(1);
        Play.PopAll();
        Play.Do("wait 0.9");
        Assert.Null(Play.Find("GameCompletePanel"));
        Play.Do("wait 0.2");
        Assert.NotNull(Play.Find("GameCompletePanel"));
        Assert.Null(Play.Find("PlayPanel"));
        Assert.Equal(0, Time.timeScale);
        Play.Do("press Next", "wait 0.04");
        Assert.Equal("Level : 2", Play.Text("CurrentStage"));
        // Home, the 1.1 s loading, a tap, then the stage list, where stage 2 is now open and the
        // best shows 1 of 25.
        Play.Do("press Pause", "press Home", "wait 1.1", "tap", "press Stages");
        Assert.True(Play.Find("Stage2").GetComponent<Button>().enabled);
        Assert.Equal("Best 1/25", Play.Text("StagesBest"));

        // Stage 25 is loaded directly to check that its complete panel has no Next button.
        Play.One<Main>().LoadStage(25);
        Play.Do("wait 0.04");
        ClearLevel();
        Play.Do("wait 1.1");
        Assert.NotNull(Play.Find("GameCompletePanel"));
        Assert.Null(Play.Find("Next"));
    }

    /// <summary>
    /// Clears the current level as popping its bubbles would, the player kept aside.
    /// </summary>
    static void ClearLevel()
    {
        // The wait and the move to x = −8 keep the player clear of any bubble that has dropped in.
        // Destroy only takes effect at the end of the frame, so BubblesLeft runs while the bubbles
        // still exist, and the 0.04 s wait lets both take effect.
        Play.Do("wait 1");
        Play.Player.position = new Vector3(-8, -4.08f, 0);
        foreach (BubblesMovement b in Play.All<BubblesMovement>())
            UnityEngine.Object.Destroy(b.gameObject);
        Play.One<StageUI>().BubblesLeft();
        Play.Do("wait 0.04");
    }

    [Fact]
    public void AllInOneRunKeepsTheBestLevelAndTime()
    {
        Play.Start();
        Play.One<Main>().AllInOneShot();
        Play.Do("wait 0.04");
        // In the all-in-one run the level shows as n/25 and the timer counts up: 2 s in, it reads
        // 2.
        Assert.Equal("Level : 1/25", Play.Text("CurrentStage"));
        Play.Do("wait 2");
        Assert.Equal(": 2", Play.Text("LevelTimer"));
        // PopAll stops once the level text leaves 1/25, so only level 1 is played; the run then
        // stores the stage reached, 2, and a time above 2 s.
        Play.PopAll("Level : 1/25");
        Assert.Equal("Level : 2/25", Play.Text("CurrentStage"));
        Assert.Equal(2, GameManger.Instance.GetAllInOneInfo("S"));
        int time = GameManger.Instance.GetAllInOneInfo("T");
        Assert.True(time > 2);

        // Restarting inside the run and clearing a level leaves the text at 2/25 right after
        // ClearLevel and the stored time unchanged.
        Play.Do("press Pause", "press Restart", "wait 0.04");
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        ClearLevel();
        Assert.Equal("Level : 2/25", Play.Text("CurrentStage"));
        Assert.Equal(time, GameManger.Instance.GetAllInOneInfo("T"));
        // The loop calls ClearLevel 24 times; with the call above that makes 25 clears since the
        // restart, and the last leaves no Next button.
        for (int level = 2; level <= 25; level++)
            ClearLevel();
        Assert.Null(Play.Find("Next"));
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameCompletePanel"));
        Play.Do("press CompleteHome", "wait 1.1", "tap", "press Stages");
        // The stage list then shows the run's best as 25 of 25 with a whole number of seconds.
        Assert.Matches(@"^Best 25/25 in \d+s$", Play.Text("AllInOneBest"));
    }

    [Fact]
    public void GameOverAndContinueOnEvenLevels()
    {
        Play.Stage(1);
        Play.Output();
        Transform bubble = Play.One<BubblesMovement>().transform;
        // The player is kept under the bubble each frame until the death particle appears; the
        // game over panel follows between 0.4 and 0.52 s later.
        Assert.True(Play.Until(() => { Play.Player.position = new Vector3(bubble.position.x, -4.08f, 0); return Play.Find("DeathParticle(Clone)") != null; }, 10));
        Play.Do("wait 0.4");
        Assert.Null(Play.Find("GameOverPanel"));
        Play.Do("wait 0.12");
        Assert.NotNull(Play.Find("GameOverPanel"));
        // On level 1 the game over panel has no resume button, and the console output shows an
        // interstitial and a top ad being shown.
        Assert.Null(Play.Find("ResumeButton"));
        string ads = Play.Output();
        Assert.Contains("interstitial-placeholder shown", ads);
        Assert.Contains("at the Top shown", ads);

        Play.Start();
        Play.One<Main>().AllInOneShot();
        Play.Do("wait 0.04");
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        ClearLevel();
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, false);
        bubble = Play.One<BubblesMovement>().transform;
        Assert.True(Play.Until(() => { Play.Player.position = new Vector3(bubble.position.x, -4.08f, 0); return Play.Find("ResumeButton") != null; }, 10));
        // Substring(2) drops the leading ": " of the timer text; for example ": 17" gives 17, and
        // the timer must read ": 18" after the rewarded resume.
        int time = int.Parse(Play.Text("LevelTimer").Substring(2));
        Play.Do("press ResumeButton");
        Assert.Contains("rewarded video shown", Play.Output());
        // The rewarded resume counts down from 3 s; at 1 s it shows 1, and a second later play is
        // back on level 2/25 with one bubble and the player set to (0, −4.08).
        Assert.Equal("Back To Game In 3 s", Play.Text("AdResponseText"));
        Play.Do("wait 2");
        Assert.Equal("Back To Game In 1 s", Play.Text("AdResponseText"));
        Play.Do("wait 1");
        Assert.Null(Play.Find("RewardedOrNotPanel"));
        Assert.NotNull(Play.Find("PlayPanel"));
        Assert.Equal("Level : 2/25", Play.Text("CurrentStage"));
        Assert.Equal(": " + (time + 1), Play.Text("LevelTimer"));
        Assert.Single(Play.All<BubblesMovement>());
        Assert.Equal(new Vector3(0, -4.08f, 0), Play.Player.position);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Play.Stage(1);
        Play.Output();
        // Pausing sets time scale to 0 and shows an interstitial; resuming sets it back to 1.
        Play.Do("press Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Play.Find("PausePanel"));
        Assert.Contains("interstitial-placeholder shown", Play.Output());
        Play.Do("press Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("PausePanel"));
        StageUI ui = Play.One<StageUI>();
        Play.Do("press Pause", "press Restart", "wait 0.04");
        Assert.Equal("Stage", Play.Scene);
        // Unity's overloaded == reports a destroyed object as null even though the C# reference is
        // not null, so the restart's removal of the old StageUI is checked with == rather than
        // Assert.Null.
        Assert.True(ui == null);
        Assert.Equal(": 20", Play.Text("LevelTimer"));
        Play.Do("press Pause", "press Home", "wait 0.04");
        // Home passes through the Loading scene and reaches Main a second later.
        Assert.Equal("Loading", Play.Scene);
        Play.Do("wait 1");
        Assert.Equal("Main", Play.Scene);
    }
}

public class StageBonusTests
{
    static GameObject Drop(GameObject prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    [Fact]
    public void TilesDropBonusesAndBlastsClear()
    {
        Play.Stage(2);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        Assert.True(Play.Shoot(GameObject.FindGameObjectWithTag("BreakableBrick")));
        GameObject bonus = GameObject.FindGameObjectWithTag("TimeBonus");
        // The time bonus dropped by the shot brick must start at x ≈ 4, to one decimal place.
        Assert.Equal(4f, bonus.transform.position.x, 1);

        Play.Stage(4);
        Play.Player.position = new Vector3(-8, -4.08f, 0);
        Transform blast = GameObject.FindGameObjectWithTag("BlastBubble").transform;
        // The blast bubble is shot only while high and rising, with the player out of the way at x
        // = −8; its shock wave clears all bubbles within 0.5 s and the stage completes.
        Assert.True(Play.Until(() => blast.position.y > 1.5f && blast.GetComponent<Rigidbody2D>().velocity.y > 0, 5));
        Assert.True(Play.Shoot(blast.gameObject, 1));
        Assert.NotNull(Play.Find("ShockWave(Clone)"));
        Play.Do("wait 0.5");
        Assert.Empty(Play.All<BubblesMovement>());
        Play.Do("wait 0.8");
        Assert.NotNull(Play.Find("GameCompletePanel"));
        Assert.Null(Play.Find("ShockWave(Clone)"));

        Play.Stage(4);
        // With the small bubbles removed first, shooting the blast bubble alone must still
        // complete the stage.
        foreach (GameObject small in GameObject.FindGameObjectsWithTag("SmallBubble"))
            UnityEngine.Object.Destroy(small);
        Play.Player.position = new Vector3(-8, -4.08f, 0);
        blast = GameObject.FindGameObjectWithTag("BlastBubble").transform;
        Assert.True(Play.Until(() => blast.position.y > 1.5f && blast.GetComponent<Rigidbody2D>().velocity.y > 0, 5));
        Assert.True(Play.Shoot(blast.gameObject, 1));
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameCompletePanel"));

        Play.Stage(4);
        GameObject wave = GameObject.FindGameObjectWithTag("BlastBubble").GetComponent<Blast>().Wave;
        // A shock wave placed at the player's spot ends the game within 0.6 s.
        Drop(wave, 0, -4.08f);
        Play.Do("wait 0.6");
        Assert.NotNull(Play.Find("GameOverPanel"));

        Play.Stage(6);
        Play.Do("wait 0.5");
        SetBubblesHeight tile = Play.One<SetBubblesHeight>();
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        Assert.True(Play.Shoot(tile.gameObject));
        // Shooting the height tile sets JumpHeight 2 on every bubble in its list; with its first
        // bubble destroyed, the second still gets 2.
        Assert.All(tile.bubbles, b => Assert.Equal(2f, b.GetComponent<BubblesMovement>().JumpHeight));

        Play.Stage(6);
        Play.Do("wait 0.5");
        tile = Play.One<SetBubblesHeight>();
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        UnityEngine.Object.Destroy(tile.bubbles[0]);
        Assert.True(Play.Shoot(tile.gameObject));
        Assert.Equal(2f, tile.bubbles[1].GetComponent<BubblesMovement>().JumpHeight);
    }

    [Fact]
    public void TimeBonusFreezesBubblesAndTheCountdown()
    {
        Play.Stage(2);
        GameObject prefab = Play.One<DropAnyBonusFromBreakableTile>().BonusToDrop;
        Play.Do("wait 1");
        string levelTime = Play.Text("LevelTimer");
        // The bonus falls onto the player. Four seconds later its counter has gone from 10 to 6,
        // while the bubble and the level timer have not moved.
        Drop(prefab, Play.Player.position.x, -3.5f);
        Play.Do("wait 0.3");
        Assert.Equal("10", Play.Text("TimeBonus"));
        Transform bubble = GameObject.FindGameObjectWithTag("BigBubble").transform;
        Vector3 frozen = bubble.position;
        Play.Do("wait 4");
        Assert.Equal(frozen, bubble.position);
        Assert.Equal(levelTime, Play.Text("LevelTimer"));
        Assert.Equal("6", Play.Text("TimeBonus"));
        // Touching the frozen bubble does not end the stage; the play panel stays.
        Play.Player.position = frozen;
        Play.Do("wait 0.1");
        Assert.NotNull(Play.Find("PlayPanel"));
        Play.Player.position = new Vector3(-8, -4.08f, 0);

        Drop(prefab, -8, -3.5f);
        Play.Do("wait 1");
        Assert.Equal("10", Play.Text("TimeBonus"));
        // After the full 10 s the bonus indicator is disabled and both the bubble and the timer
        // move again.
        Play.Do("wait 10");
        Assert.False(Play.One<StageUI>().TimeBonus.enabled);
        Assert.NotEqual(frozen, bubble.position);
        Assert.NotEqual(levelTime, Play.Text("LevelTimer"));

        Drop(prefab, -8, -3.5f);
        // A restart clears any time bonus objects, and a fresh pickup enables the indicator again.
        Play.Do("wait 0.3", "press Pause", "press Restart", "wait 0.1");
        Assert.Null(GameObject.FindGameObjectWithTag("TimeBonus"));
        Drop(prefab, Play.Player.position.x, -3.5f);
        Play.Do("wait 0.3");
        Assert.True(Play.One<StageUI>().TimeBonus.enabled);
    }

    [Fact]
    public void BombSplitsEveryBubbleDownToTheSmallest()
    {
        Play.Stage(3);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        GameObject prefab = Play.One<DropAnyBonusFromBreakableTile>().BonusToDrop;
        Play.Player.position = new Vector3(-8, -4.08f, 0);
        GameObject bomb = Drop(prefab, -8, -2.5f);
        // The arrow hits the bomb above the player: every bubble splits once per step, 4 small,
        // then 8 after 0.2 s, then 16 of the smallest and no others; 0.2 s later the bomb is gone.
        Play.Do("press Fire", "wait 0.1");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("SmallBubble").Length);
        Play.Do("wait 0.2");
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("SmallMediumBubble").Length);
        Play.Do("wait 0.2");
        Assert.Equal(16, GameObject.FindGameObjectsWithTag("SmallestBubble").Length);
        Assert.Equal(16, Play.All<BubblesMovement>().Length);
        Play.Do("wait 0.2");
        Assert.True(bomb == null);
    }

    [Fact]
    public void UntouchedBonusGoesAfterFiveSeconds()
    {
        Play.Stage(2);
        GameObject bonus = Drop(Play.One<DropAnyBonusFromBreakableTile>().BonusToDrop, 7, 3);
        // A bonus nobody touches is still there at 4.9 s and gone by 5.1 s.
        Play.Do("wait 4.9");
        Assert.True(bonus != null);
        Play.Do("wait 0.2");
        Assert.True(bonus == null);
    }

    [Fact]
    public void StagesReleaseTheirBubblesAndDecorTurns()
    {
        Play.Stage(5);
        // Stage 5's four smallest bubbles become eight after 0.2 s, and stage 6's two small
        // bubbles become four.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("SmallestBubble").Length);
        Play.Do("wait 0.2");
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("SmallestBubble").Length);

        Play.Stage(6);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("SmallBubble").Length);
        Play.Do("wait 0.2");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("SmallBubble").Length);
        Transform rotator = Play.Find("Rotator").transform;
        Vector3 up = rotator.up;
        Play.Do("wait 1");
        // atan2(−up.x, up.y) turns an up vector into a z angle. For example, up (0, 1) gives 0°
        // and (−0.966, 0.259) gives 75°, so the difference is the turn in one second, checked to
        // the nearest degree.
        float turned = (float)(Math.Atan2(-rotator.up.x, rotator.up.y) - Math.Atan2(-up.x, up.y)) * 180 / (float)Math.PI;
        Assert.Equal(75f, turned, 0);
    }
}
