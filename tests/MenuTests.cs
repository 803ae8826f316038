using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleRunnerAndBubble()
    {
        Play.Start();
        GameObject runner = Play.Find("Runner");
        float x = runner.transform.position.x;
        Play.Do("wait 0.5");
        Assert.NotNull(Play.Find("RunnerSpeech"));
        Assert.InRange(runner.transform.position.x - x, 1.8f, 2.2f);
        Play.Do("wait 3.5");
        Assert.True(runner == null);

        Assert.Null(Play.Find("Figure"));
        Assert.NotNull(Play.Find("Celebarate"));
        Assert.NotNull(Play.Find("No"));
        Assert.Null(Play.Find("HeartBeat"));
        Transform bubble = Play.Find("TitleBubble").transform;
        Assert.True(Play.Until(() => bubble.position.y < -3.5f, 5));
        float top = -10;
        for (int i = 0; i < 200; i++, Engine.Frame())
            top = Math.Max(top, bubble.position.y);
        Assert.InRange(top, 2.8f, 3.2f);
    }
}
