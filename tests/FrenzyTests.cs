/*
 * xUnit tests that enter Frenzy mode through scripted taps and presses, then check level progress,
 * lives and game over, and the timing of bubble and bonus spawns. Each test starts with Frenzy().
 * Quiet then clears the field so that the test can place its own bubbles with Drop.
 * IgnoreLayerCollision keeps chosen layers away from the player. Time moves only through Play.Do
 * waits and Play.Until, so every asserted count is tied to the simulated seconds that have passed.
 */
using System;
using UnityEngine;
using Xunit;

public class FrenzyTests
{
    /// <summary>
    /// The 0.04 s wait lets the scene load finish at the end of the frame, before the FrenzyUI is
    /// fetched.
    /// </summary>
    static FrenzyUI Frenzy()
    {
        Play.Start();
        Play.Do("tap", "press Frenzy", "wait 0.04");
        return Play.One<FrenzyUI>();
    }

    static GameObject Drop(GameObject prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// DestroyImmediate removes the bubbles at once rather than at a later frame, so the checks
    /// that follow start from an empty field.
    /// </summary>
    static void Quiet(SpawnManager spawner)
    {
        foreach (string routine in new[] { "SpawnBubbles", "SpawnTimeBonus", "SpawnBonus" })
            spawner.StopCoroutine(routine);
        foreach (BubblesMovement b in Play.All<BubblesMovement>())
            UnityEngine.Object.DestroyImmediate(b.gameObject);
    }

    [Fact]
    public void FrenzyRunFillsTheLevelBarUpToLevelTen()
    {
        FrenzyUI ui = Frenzy();
        Assert.Equal("Frenzy", Play.Scene);
        // The first bubble appears at the top straight away; the precision of 1 compares y rounded
        // to one decimal.
        Assert.Equal(4.3f, Play.One<BubblesMovement>().transform.position.y, 1);
        SpawnManager spawner = Play.One<SpawnManager>();
        Quiet(spawner);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        // Bar gain for each prefab index: BubblesToSpawn[0] adds 5, falling to 1 for
        // BubblesToSpawn[4].
        float[] fills = { 5, 4, 3, 2, 1 };
        for (int i = 0; i < 5; i++)
        {
            float before = ui.Level.value;
            Assert.True(Play.Shoot(Drop(spawner.BubblesToSpawn[i], 3, 0)));
            Assert.Equal(before + fills[i], ui.Level.value);
            Quiet(spawner);
        }

        // From 99, a 1-point hit brings the bar to 100 and shows level 1; the next hit on a full
        // bar moves to level 2 and empties the bar.
        ui.Level.value = 99;
        Assert.True(Play.Shoot(Drop(spawner.BubblesToSpawn[4], 3, 0)));
        Assert.Equal("Level : 1/10", ui.CurrentLevelText.text);
        Assert.True(Play.Shoot(Drop(spawner.BubblesToSpawn[4], 3, 0)));
        Assert.Equal("Level : 2/10", ui.CurrentLevelText.text);
        Assert.Equal(0, ui.Level.value);

        // This bubble is left alive so the test can see that completing level 10 clears the field.
        Drop(spawner.BubblesToSpawn[0], -5, 0);
        // Each pass fills the bar and adds a point, which raises the level by one; eight passes
        // take it from 2/10 to 10/10.
        for (int level = 3; level <= 10; level++)
        {
            ui.Level.value = 100;
            ui.SetLevelValue(1);
        }
        Assert.Equal("Level : 10/10", ui.CurrentLevelText.text);
        Play.Do("wait 0.04");
        Assert.Empty(Play.All<BubblesMovement>());
        Assert.NotNull(Play.Find("GameCompletePanel"));
        // The 1.1 s wait covers the Loading scene; the Stages panel then shows the saved Frenzy
        // best.
        Play.Do("press CompleteHome", "wait 1.1", "press Stages");
        Assert.Equal("Best 10/10", Play.Text("FrenzyBest"));
    }

    [Fact]
    public void LivesCostAHitAndGameOverSavesTheLevelReached()
    {
        FrenzyUI ui = Frenzy();
        SpawnManager spawner = Play.One<SpawnManager>();
        Quiet(spawner);
        // The player stands under a prefab-2 bubble at x = 5, with another bubble at x = -5. The
        // first life is gone by 0.3 s. By 1.1 s no lives remain, the field is empty and the player
        // is back at x = 0.
        Play.Player.position = new Vector3(5, -4.08f, 0);
        Drop(spawner.BubblesToSpawn[2], 5, -2);
        Drop(spawner.BubblesToSpawn[0], -5, 2);
        Play.Do("wait 0.3");
        Assert.Equal("*1", ui.RemainingLifesText.text);
        Play.Do("wait 0.8");
        Assert.Equal("*0", ui.RemainingLifesText.text);
        Assert.Empty(Play.All<BubblesMovement>());
        Assert.Equal(new Vector3(0, -4.08f, 0), Play.Player.position);

        // Two level-ups, then a hit with no lives left gives game over, and the Frenzy record read
        // back is 2.
        for (int level = 2; level <= 3; level++)
        {
            ui.Level.value = 100;
            ui.SetLevelValue(1);
        }
        Drop(spawner.BubblesToSpawn[2], 0, -2);
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameOverPanel"));
        Assert.Equal(2, GameManger.Instance.GetFrenzyInfo());
        // Drains earlier output so that the next Contains sees only what pressing ResumeButton
        // prints.
        Play.Output();
        Play.Do("press ResumeButton");
        Assert.Contains("rewarded video shown", Play.Output());
        Assert.Equal("Back To Game In 3 s", Play.Text("AdResponseText"));
        Play.Do("wait 3");
        Assert.NotNull(Play.Find("PlayPanel"));
        Assert.Null(Play.Find("GameOverPanel"));

        // A life bonus dropped just above the player, who is at y = -4.08, is picked up within 0.1
        // s and gives back a life.
        Drop(spawner.Bonus, 0, -3.3f);
        Play.Do("wait 0.1");
        Assert.Equal("*1", ui.RemainingLifesText.text);

        // Restart builds a new SpawnManager, so that one is quieted; the old spawner's prefab
        // fields still serve for Drop. This run gains no levels and the record stays 2.
        Play.Do("press Pause", "press Restart", "wait 0.04");
        Quiet(Play.One<SpawnManager>());
        Drop(spawner.BubblesToSpawn[2], 0, -2);
        Play.Do("wait 1");
        Drop(spawner.BubblesToSpawn[2], 0, -2);
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameOverPanel"));
        Assert.Equal(2, GameManger.Instance.GetFrenzyInfo());
    }

    static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    [Fact]
    public void SpawningReleasesBubblesAndBonuses()
    {
        Frenzy();
        SpawnManager manager = Play.One<SpawnManager>();
        Quiet(manager);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        Physics2D.IgnoreLayerCollision(Scenes.BonusLayer, Scenes.PlayerLayer, true);
        // The new component runs with the manager's prefabs; the spawner was quieted, so it alone
        // adds objects.
        Spawning spawning = new GameObject("Spawning").AddComponent<Spawning>();
        spawning.BubblesToSpawn = manager.BubblesToSpawn;
        spawning.TimerBonusToSpawn = manager.TimeBubble;
        spawning.LifeBonus = manager.Bonus;
        // Timeline: the first bubble arrives between 1.9 and 2.1 s. After StopBubbleSpawn at 3.1
        // s, a second still arrives between 5.0 and 5.2 s and a third by 9.1 s.
        Play.Do("wait 1.9");
        Assert.Empty(Play.All<BubblesMovement>());
        Play.Do("wait 0.2");
        Assert.Single(Play.All<BubblesMovement>());
        Play.Do("wait 1");
        spawning.StopBubbleSpawn();
        Play.Do("wait 1.9");
        Assert.Single(Play.All<BubblesMovement>());
        Play.Do("wait 0.2");
        Assert.Equal(2, Play.All<BubblesMovement>().Length);
        Play.Do("wait 3.9");
        Assert.Equal(3, Play.All<BubblesMovement>().Length);

        // Sampled every 0.5 s for 60 s: never more than one time bonus at once, and a life bonus
        // at least once.
        int most = 0, lives = 0;
        for (float t = 0; t < 60; t += 0.5f)
        {
            most = Math.Max(most, Count("TimeBonus"));
            lives = Math.Max(lives, Count("LifeBonus"));
            Play.Do("wait 0.5");
        }
        Assert.Equal(1, most);
        Assert.True(lives > 0);

        Frenzy();
        manager = Play.One<SpawnManager>();
        Quiet(manager);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        // Only SpawnBlastAndBomb runs here. Nothing appears in the first 59.9 s, but a blast or
        // bomb appears within the next 10 s.
        manager.StartCoroutine(manager.SpawnBlastAndBomb());
        Assert.False(Play.Until(() => Count("BlastBubble") + Count("BombBonus") > 0, 59.9f));
        Assert.True(Play.Until(() => Count("BlastBubble") + Count("BombBonus") > 0, 10));
    }

    [Fact]
    public void SpawnManagerRules()
    {
        Frenzy();
        SpawnManager manager = Play.One<SpawnManager>();
        Quiet(manager);
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        // A fixed seed makes the random spawns repeat from run to run.
        UnityEngine.Random.InitState(2);
        manager.StartCoroutine("SpawnBubbles");
        Assert.True(Play.Until(() => Count("SmallestBubble") > 0, 60));

        Quiet(manager);
        // Twenty-one prefab-4 bubbles span x = -7 to 7 in steps of 0.7. With them on the field,
        // one more arrives by 7.9 s and another between 7.9 and 12.1 s.
        for (int i = 0; i < 21; i++)
            Drop(manager.BubblesToSpawn[4], -7 + i * 0.7f, 2);
        manager.StartCoroutine("SpawnBubbles");
        Play.Do("wait 7.9");
        Assert.Equal(22, Play.All<BubblesMovement>().Length);
        Play.Do("wait 4.2");
        Assert.Equal(23, Play.All<BubblesMovement>().Length);

        Quiet(manager);
        GameObject bonus = Drop(manager.TimeBubble, -7, 3);
        // With its timeout off, this bonus stays for all 45 s, and SpawnTimeBonus must never add a
        // second.
        bonus.GetComponent<DestroyBonusesIfNotPick>().enabled = false;
        Physics2D.IgnoreLayerCollision(Scenes.BonusLayer, Scenes.PlayerLayer, true);
        manager.StartCoroutine("SpawnTimeBonus");
        for (int i = 0; i < 45; i++)
        {
            Play.Do("wait 1");
            Assert.Equal(1, Count("TimeBonus"));
        }

        Physics2D.IgnoreLayerCollision(Scenes.BonusLayer, Scenes.PlayerLayer, false);
        manager.StartCoroutine("SpawnBubbles");
        // Moving the bonus onto the player picks it up and shows timer 10. No bubble spawns for
        // 9.5 s; by 10.1 s the timer is hidden and one more bubble has come.
        bonus.transform.position = Play.Player.position;
        Play.Do("wait 0.1");
        Assert.Equal("10", Play.One<FrenzyUI>().TimerText.text);
        int bubbles = Play.All<BubblesMovement>().Length;
        Play.Do("wait 9.5");
        Assert.Equal(bubbles, Play.All<BubblesMovement>().Length);
        Play.Do("wait 0.6");
        Assert.False(Play.One<FrenzyUI>().TimerText.enabled);
        Assert.Equal(bubbles + 1, Play.All<BubblesMovement>().Length);
    }
}
