/*
 * Tests game rules through the GameTest harness: History's score and coin totals, the save-me
 * cost, the speed cap and interstitial timing. Each test drives the game with Play commands or
 * Crash, then checks History, Model, Engine.Controls or what Crash returns.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HighScoreOnlyRisesAndTotalCoinsGainEachRoundsCoins()
    {
        Assert.Equal(0, History.TotalCoins);
        History.CurrentScore = 500;
        History.NumberOfCoinCollected = 3;
        History.StopGame();
        History.CurrentScore = 300;
        // NumberOfCoinCollected is still 3 here, so the second stop adds 3 more for 6, while the
        // lower 300 leaves the high score at 500.
        History.StopGame();
        Assert.Equal(500, History.HighScore);
        Assert.Equal(500, PlayerPrefs.GetFloat("HighScore"));
        Assert.Equal(6, History.TotalCoins);
    }

    [Theory]
    [InlineData(0, "10")]
    [InlineData(5001, "50")]
    [InlineData(10001, "100")]
    [InlineData(50001, "1500")]
    [InlineData(100001, "2500")]
    public void SaveMeCostRisesWithTheScore(float score, string cost)
    {
        Crash();
        History.CurrentScore = score;
        // The short wait runs the game before the cost label is checked.
        Play("wait 0.04");
        Assert.Contains(Engine.Controls, c => c.Style == "SmallestFont" && c.Text == cost);
    }

    [Fact]
    public void MaximumSpeedStepsUpWithTheScoreAndResetsOnANewRun()
    {
        Play("tap 400 1000");
        foreach (var (score, maximum) in new[] { (0f, 20f), (50001f, 22f), (100001f, 23f), (130001f, 24f) })
        {
            History.CurrentScore = score;
            Play("wait 0.04");
            // Forcing 99 and waiting shows the clamp, e.g. score 50001 pulls speed back to 22.
            Model.PlayerSpeed = 99;
            Play("wait 0.04");
            Assert.Equal(maximum, Model.PlayerSpeed);
        }
        // The obstacle ends the run and the tap after 2.1 s starts a new one.
        Play("put Obstacle", "wait 2.1", "tap 400 1000", "wait 0.04");
        Model.PlayerSpeed = 99;
        Play("wait 0.04");
        Assert.Equal(20, Model.PlayerSpeed);
    }

    [Fact]
    public void AfterTheBirdObstaclesArePassedButFinishingLinesEndTheRun()
    {
        Play("tap 400 1000", "wait 4", "put TutorialDoubleTap", "tap 350 980", "key Space", "wait 0.5", "key S", "put Obstacle");
        Assert.Equal(PlAYER_STATE.ONGROUND, Model.CurrentState);
        Play("put FinishingLine");
        Assert.Equal(PlAYER_STATE.DIED, Model.CurrentState);
    }

    [Fact]
    public void InterstitialOnlineAfterThirtySecondsAndAtMostEveryTwoMinutes()
    {
        Play("net on");
        Assert.DoesNotContain("interstitial shown", Crash());
        Play("wait 2.1", "wait 25");
        Assert.Contains("interstitial shown", Crash());
        Play("wait 2.1");
        Assert.DoesNotContain("interstitial shown", Crash());
        // Over 120 s have passed, so only going offline keeps the interstitial hidden.
        Play("wait 2.1", "wait 120", "net off");
        Assert.DoesNotContain("interstitial shown", Crash());
    }
}
