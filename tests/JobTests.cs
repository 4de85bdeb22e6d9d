/*
 * Plays the game one job per test, each on a fresh scene and PlayerPrefs file from GameTest, by
 * feeding typed commands (tap x y, wait seconds, key, tilt, put, net on) through Play. Each test
 * then checks the lines printed, the GUI controls drawn in the last frame, the model, GUI and
 * history singletons, or the prefs file. Restart rewrites the prefs before building, so a test can
 * begin with saved sound, tutorial, coin or high-score values. Values that grow with time are
 * checked as ranges.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played as a user types it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartShowsTheIntroductionAndTheSplashWithTheSavedSound()
    {
        // AudioStatus=1 is the value the settings test saves when sound is turned off, so here the
        // listener starts muted.
        Restart("AudioStatus=1");
        string printed = Play("wait 0.1");
        Assert.True(Shown("PLAY"));
        Assert.Contains("text=Loading.", printed);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("AdMob: banner SmartBanner created", printed);
        Assert.Contains("Play Games: set up", printed);
        // Another 0.2 seconds on, the loading text has been cleared: the last thing printed is an
        // empty text.
        Assert.EndsWith("text=\n", Play("wait 0.2"));
    }

    [Fact]
    public void PlayStartsARunAboveTheFirstSegment()
    {
        History.CurrentScore = 500;
        History.NumberOfCoinCollected = 5;
        // Leftover score, coins and full darkness, as after a run; the tap on PLAY must reset both
        // counters and clear the fader.
        Fader.getInstance().Darkness = 1;
        string printed = Play("tap 400 1000");
        Assert.Equal(0, History.CurrentScore);
        Assert.Equal(0, History.NumberOfCoinCollected);
        Assert.Contains("player=(0.0, 10.0, 0.0)", printed);
        Assert.Contains("segments=Segment0", printed);
        Assert.Contains("BackgrounMusic plays", printed);
        // Fader.FadeTo tweens over 0.5 seconds, so 0.6 seconds later the darkness has reached 0.
        Play("wait 0.6");
        Assert.True(Shown("ScoreBackground"));
        Assert.Equal(0, Fader.getInstance().Darkness);
    }

    [Fact]
    public void RunMovesForwardScoresFillsThePowerAndTheCamerasFollow()
    {
        // Score grows with time: about 2 seconds of running gives 205 to 215 points and a power
        // fill of 6 to 6.5 percent.
        Play("tap 400 1000", "tilt 1", "tilt 0", "wait 2");
        Assert.InRange(Player.z, 36, 40);
        Assert.InRange(History.CurrentScore, 205, 215);
        Assert.InRange(Model.PowerProgressPercentage, 6, 6.5f);
        Assert.InRange(Model.PlayerCamera.transform.position.z, 5, Player.z);
        Assert.InRange(GameObject.Find("CameraRig").transform.localPosition.x, .1f, .5f);
    }

    [Fact]
    public void WJumpsAndComesBackDownAndSSlides()
    {
        // Half a second after W the player is 3.5 to 3.7 up; four seconds later back at the 0.8 to
        // 0.9 height of running on the ground.
        Play("tap 400 1000", "wait 4", "key W", "wait 0.5");
        Assert.InRange(Player.y, 3.5f, 3.7f);
        Play("wait 4");
        Assert.InRange(Player.y, .8f, .9f);
        Assert.Contains("PlayerGraphics animates Down 2", Play("key S"));
    }

    [Fact]
    public void TiltSteersButNeverPastThePathsEdge()
    {
        // One second of full tilt either way ends 3 to 3.6 from the middle, so the path's edge
        // caps the sideways position.
        Play("tap 400 1000", "tilt 1", "wait 1");
        Assert.InRange(Model.PlayerGraphics.transform.localPosition.x, 3, 3.6f);
        Play("tilt -1", "wait 1");
        Assert.InRange(Model.PlayerGraphics.transform.localPosition.x, -3.6f, -3);
    }

    [Fact]
    public void TurnActivatorTurnsOnlyAfterTheRightSwipe()
    {
        // The first swipe, Q, is not one the turn activator acts on, so the heading stays 0; after
        // E the same activator turns the player to 90 degrees, one segment length along z, onto
        // segment 1.
        Play("tap 400 1000", "wait 4", "put SwipeActivator", "key Q", "put TurnActivator", "wait 0.5");
        Assert.Equal(0, Model.transform.eulerAngles.y, 1);
        Play("key E", "put TurnActivator", "wait 0.5");
        Assert.Equal(90, Model.transform.eulerAngles.y, 1);
        Assert.Equal(Scene.SegmentLength, Player.z, 1);
        Assert.Equal(1, Model.CurrentSegmentId);
    }

    [Fact]
    public void SegmentGeneratorPlacesTheNextSegmentAndRemovesTheOneBefore()
    {
        // The trailing space ends the list, so a third segment would fail the match; after the
        // turn the generator adds Segment2 and drops Segment0.
        Assert.Contains("segments=Segment0,Segment1 ", Play("tap 400 1000", "wait 4", "put SegmentGenerator"));
        Play("put SwipeActivator", "key E", "put TurnActivator", "wait 0.5");
        Assert.Contains("segments=Segment1,Segment2 ", Play("put SegmentGenerator"));
    }

    [Fact]
    public void CoinsAddAndTheMagnetPullsThemForTwentySeconds()
    {
        // GoldCoin -6 puts a coin 6 units to the side, which the magnet pulls in, so two coins are
        // counted.
        string printed = Play("tap 400 1000", "wait 4", "put GoldCoin", "put Magnet", "put GoldCoin -6", "wait 1");
        Assert.Contains("MagnetContinuousMusic plays", printed);
        Assert.Equal(2, History.NumberOfCoinCollected);
        Assert.InRange(History.CurrentScore, 1100, 1120);
        Play("wait 9.5");
        Assert.False(Model.MagnetContinuousMusic.audio.isPlaying);
        // 20.5 seconds after the magnet a coin 6 units aside is no longer pulled and the count
        // stays 2; the magnet's music had already stopped by 10.5 seconds.
        Play("wait 10", "put GoldCoin -6", "wait 1");
        Assert.Equal(2, History.NumberOfCoinCollected);
    }

    [Fact]
    public void TeleportFliesTheWayPointsWithTheJetThenFalls()
    {
        // The jet emits while the player flies the way points 6 to 9 up; by 5.1 seconds the path
        // completes and emission stops, and four seconds later the player is back at ground
        // height.
        Play("tap 400 1000", "wait 4", "put TeleportPower", "wait 2.5");
        Assert.True(Model.JetEngine.enableEmission);
        Assert.InRange(Player.y, 6, 9);
        Assert.Contains("Path complete", Play("wait 2.6"));
        Assert.False(Model.JetEngine.enableEmission);
        Play("wait 4");
        Assert.InRange(Player.y, .8f, .9f);
    }

    [Fact]
    public void BirdCarriesThePlayerUntilThePowerRunsOutThenInvincibleForThreeSeconds()
    {
        // After 34 seconds of running, Space brings the bird; 7 seconds in all later it has left,
        // and the player is transparent with 2.5 to 3 seconds of invincibility left, back to the
        // normal material 3 seconds on.
        Play("tap 400 1000", "wait 34", "key Space", "wait 0.5");
        Assert.True(Model.flyingWithBird);
        Assert.InRange(Player.y, 9, 10);
        Play("wait 6.5");
        Assert.False(Model.flyingWithBird);
        Assert.Equal(Model.PlayerBodyMaterialTransparent, Model.KidMesh.renderer.material);
        Assert.InRange(Model.InvincibleUntil, Time.time + 2.5f, Time.time + 3);
        Play("wait 3");
        Assert.Equal(Model.PlayerBodyMaterial, Model.KidMesh.renderer.material);
    }

    [Fact]
    public void CrashShowsTheFailScreenDarkensAndSignsInOnline()
    {
        string printed = Play("net on", "tap 400 1000", "wait 4", "put Obstacle", "wait 1");
        Assert.Contains("CharacterHitAudio plays", printed);
        Assert.Contains("Play Games: signed in", printed);
        Assert.True(Shown("SaveMeButton"));
        Assert.InRange(Gui.SaveMeButtonWidth, 150, 220);
        Assert.Equal(1, Fader.getInstance().Darkness);
        Assert.False(Model.BackgrounMusic.audio.isPlaying);
        Assert.Equal(PlAYER_STATE.DIED, Model.CurrentState);
    }

    [Fact]
    public void SaveMeGoesOnWithEnoughCoinsElseTheScoreScreenFollows()
    {
        // With 30 saved coins and one taken, save-me at 350 790 resumes the run and leaves 21; the
        // later crash's score screen doesn't count that coin again.
        Restart("TotalCoins=30");
        Play("tap 400 1000", "wait 4", "put GoldCoin", "put Obstacle", "tap 350 790");
        Assert.Equal(GUIModel.ScreenList.GAME_PLAY, Gui.CurrentScreen);
        Assert.Equal(21, History.TotalCoins);
        Assert.Equal(PlAYER_STATE.ONGROUND, Model.CurrentState);
        // The coin taken before the save-me is counted once at the end
        Play("wait 4", "put Obstacle", "wait 2.5");
        Assert.Equal(21, History.TotalCoins);
        // Without saved coins the same tap shows DontHaveSufficientCoin and the score screen
        // follows; a 4-second run scores in the 400s, so the saved high score starts with 4.
        Restart();
        Crash();
        Play("tap 350 790");
        Assert.True(Shown("DontHaveSufficientCoin"));
        Play("wait 2");
        Assert.Equal(GUIModel.ScreenList.PLAYER_SCORE, Gui.CurrentScreen);
        Assert.Contains("HighScore=4", File.ReadAllText(prefs));
    }

    [Fact]
    public void ScoreScreenCongratulatesANewHighScoreElseShowsIt()
    {
        Restart("TotalCoins=7");
        // An 8-second run sets a high score, so Congratulation shows with the 7 saved coins; the
        // shorter Crash run after it doesn't, so its screen shows a high score starting with 8.
        Play("tap 400 1000", "wait 8", "put Obstacle", "wait 2.1");
        Assert.True(Shown("Congratulation"));
        Assert.True(Shown("7"));
        Crash();
        Play("wait 2.1");
        Assert.Contains(Engine.Controls, c => c.Text.StartsWith("HIGH SCORE :8"));
        Play("tap 400 1000");
        Assert.Equal(GUIModel.ScreenList.GAME_PLAY, Gui.CurrentScreen);
    }

    [Fact]
    public void RateUsAndShareOpenTheirLinksAndRewardOnlyTheFirstTime()
    {
        Crash();
        // Rate us at 100 650 and share at 100 100 each open their link twice, with 350 760 closing
        // the message between, but each rewards only once: 500 plus 500 gives 1000 coins.
        string printed = Play("wait 2.1", "tap 100 650", "tap 350 760", "tap 100 650", "tap 100 100", "tap 350 760", "tap 100 100");
        Assert.Equal(2, printed.Split("open market://details?id=").Length - 1);
        Assert.Equal(2, printed.Split("open https://www.facebook.com/sharer/").Length - 1);
        Assert.Equal(1000, History.TotalCoins);
        Assert.Equal("You have got 500 coins", Gui.Message);
    }

    [Fact]
    public void LeaderboardOnlineShowsTheHighScoreOfflineAsksForTheInternet()
    {
        Crash();
        // Offline, the leaderboard tap asks for the internet; after OK and net on it shows the
        // leaderboard with a best starting with 4, the crashed run's score.
        Play("wait 2.1", "tap 150 1000");
        Assert.True(Gui.ShowInternetConnectivityDialog);
        string printed = Play("tap 350 760", "net on", "tap 150 1000");
        Assert.Contains("Play Games: leaderboard ****, best 4", printed);
    }

    [Fact]
    public void ObjectivesTickWhatTheHighScoreReachesAndGoBack()
    {
        Restart("HighScore=12000");
        Crash();
        // The objectives screen lists 7 titles and the saved high score of 12000 ticks 2 of them;
        // 30 600 goes back to the score screen.
        Play("wait 2.1", "tap 660 600", "wait 0.04");
        Assert.Equal(7, Engine.Controls.Count(c => c.Style == "ObjectiveTitle"));
        Assert.Equal(2, Engine.Controls.Count(c => c.Style == "TickSign"));
        Play("tap 30 600");
        Assert.Equal(GUIModel.ScreenList.PLAYER_SCORE, Gui.CurrentScreen);
    }

    [Fact]
    public void SettingsTurnSoundAndTutorialOffAndClose()
    {
        // Settings at 600 100, then sound at 350 490 and tutorial at 350 630; each off state is
        // saved as 1.
        Play("tap 600 100", "tap 350 490", "tap 350 630", "wait 0.04");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("SOUND - OFF"));
        Assert.True(Shown("TUTORIAL-OFF"));
        Assert.Contains("AudioStatus=1", File.ReadAllText(prefs));
        Assert.Contains("TutorialStatus=1", File.ReadAllText(prefs));
        Play("tap 500 800");
        Assert.False(Gui.ShowSettingDialog);
        // Escape closes the settings without also raising the exit question.
        Play("tap 600 100", "key Escape");
        Assert.False(Gui.ShowSettingDialog);
        Assert.False(Gui.ShowExitAskDialog);
    }

    [Fact]
    public void TutorialPausesUntilOkThenTheFinishEndsIt()
    {
        // A tutorial trigger pauses time and sound and fills the power to 100; OK at 350 980
        // resumes both.
        Play("tap 400 1000", "wait 4", "put TutorialDoubleTap");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("TutorialDoubleTap"));
        Assert.Equal(100, Model.PowerProgressPercentage);
        Play("tap 350 980");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Once TutorialFinish has been reached, a later tutorial trigger neither pauses nor shows
        // its dialog.
        Play("put TutorialFinish", "put TutorialJump");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Gui.ShowTutorialMessageDialog);
    }

    [Fact]
    public void ObstacleSetIsTheFirstInTheTutorialElseRandomButNotTheFirstOnATutorialSegment()
    {
        // With the tutorial on, as by default, Segment1 gets set 0; with it off, twelve Segment0
        // copies never get set 0 and take 2 sets, while Segment1 copies take 3.
        Assert.Equal("0", SetOf("Segment1"));
        Restart("TutorialStatus=1");
        var tutorialSets = Enumerable.Range(0, 12).Select(_ => SetOf("Segment0")).ToList();
        var otherSets = Enumerable.Range(0, 12).Select(_ => SetOf("Segment1")).ToList();
        Assert.DoesNotContain("0", tutorialSets);
        Assert.Equal(2, tutorialSets.Distinct().Count());
        Assert.Equal(3, otherSets.Distinct().Count());
    }

    /// <summary>Places a copy of the segment prefab, as the game does, and reads the set it printed.</summary>
    static string SetOf(string segment)
    {
        GameObject prefab = Scene.Prefabs[segment];
        // Play captures only what the wait prints, so the set read is one printed during that
        // frame, on a line holding a single digit.
        Object.Destroy(Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation));
        return Regex.Match(Play("wait 0.04"), @"^\d$", RegexOptions.Multiline).Value;
    }

    [Fact]
    public void CaveFenceBreaksAndTheRunGoesOnFromItsDestination()
    {
        // Breaking the fence keeps only Segment0 at first; 0.3 seconds later the run goes on from
        // the fence's destination, Segment2, heading 180 and one segment length along x.
        string printed = Play("tap 400 1000", "wait 4", "put CaveFense");
        Assert.Contains("CaveBreakAudio plays", printed);
        Assert.Contains("segments=Segment0 ", printed);
        printed = Play("wait 0.3");
        Assert.Contains("CaveBreakAfterEffectAudio plays", printed);
        Assert.Contains("heading=180 ", printed);
        Assert.Contains("segments=Segment2 ", printed);
        Assert.Equal(Scene.SegmentLength, Player.x, 1);
    }

    [Fact]
    public void EscapeAsksToExitNoResumesYesQuits()
    {
        // Escape mid-run shows an interstitial and pauses time; 200 760 answers no and resumes,
        // 500 760 answers yes and quits.
        Assert.Contains("AdMob: interstitial shown", Play("tap 400 1000", "key Escape"));
        Assert.Equal(0, Time.timeScale);
        Play("tap 200 760");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Gui.ShowExitAskDialog);
        Play("key Escape", "tap 500 760");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MessageAndConnectivityDialogsCloseWithOkOrEscape()
    {
        Crash();
        // Escape closes the connectivity dialog and the rate-us message, OK at 350 760 closes the
        // share message, and none of these raises the exit question.
        Play("wait 2.1", "tap 150 1000", "key Escape");
        Assert.False(Gui.ShowInternetConnectivityDialog);
        Play("tap 100 650", "key Escape");
        Assert.False(Gui.ShowMessageDialog);
        Play("tap 100 100", "tap 350 760");
        Assert.False(Gui.ShowMessageDialog);
        Assert.False(Gui.ShowExitAskDialog);
    }

    [Fact]
    public void ScoresRewardsAndSettingsLastToTheNextStart()
    {
        Crash();
        // Rewards, the rate-us flag and settings go to the prefs file, so building the scene again
        // from it brings back 500 coins, sound off and tutorial off.
        Play("wait 2.1", "tap 100 650", "tap 350 760", "tap 600 100", "tap 350 490", "tap 350 630");
        Scene.Build(prefs);
        Play("wait 0.1");
        Assert.InRange(History.HighScore, 400, 500);
        Assert.Equal(500, History.TotalCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialStatus"));
        Assert.Equal(0, AudioListener.volume);
    }
}
