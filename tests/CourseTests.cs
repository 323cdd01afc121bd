/*
 * Drives the default skate course end to end. It covers the frozen countdown before Start, the
 * help and pause panels, and the game-over tally in the Info scene with its money, high score,
 * play count and reward video. It also covers the NewSkater's jumps, flips, grabs, flies, manuals,
 * grinds, deaths, coins and gnomes, plus the scooter course. PlayCourse brings each test from the
 * first scene to a started run, and PlayerPrefs set before it select bought upgrades. Waits that
 * depend on the wall clock, such as the tally's buttons, go through Until.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using RootMotion.Demos;
using UnityEngine;
using Xunit;

public class CourseTests : GameTest
{
    /// <summary>
    /// Looked up again on every use, so it finds the skater of whichever scene is loaded, as after
    /// a second PlayCourse.
    /// </summary>
    static NewSkater Skater => Find<NewSkater>("SkaterNew");

    [Fact]
    public void RunIsFrozenUntilStartThenHelpOpensOnTheFirstRunOnly()
    {
        // Two MenuButton clicks reach the course; with no Start click the clock stays at 75 and
        // timeScale at 0.
        Run("wait 2.5", "click MenuButton", "wait 1.2", "click MenuButton", "wait 1.2", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Time : 75", Label("CountDown"));
        // Start unfreezes it: one second later the clock reads 74, and the first run opens
        // HelpPanel.
        Run("click Start", "wait 1.1");
        Assert.Equal("Time : 74", Label("CountDown"));
        Assert.True(GameObject.Find("Hud"));
        Assert.True(GameObject.Find("HelpPanel"));
        Assert.Equal("Music", MasterAudio.playlist);
        // Pausing closes help, and a second of waiting while paused leaves the clock at 74.
        Run("click Help", "click Pause", "wait 1");
        Assert.False(GameObject.Find("HelpPanel"));
        Assert.True(GameObject.Find("PausePanel"));
        Assert.Equal("Time : 74", Label("CountDown"));
        Run("click Resume", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameObject.Find("PausePanel"));
        // End leads to the tally, whose buttons are awaited in real time; Reload returns to Park,
        // where the second run opens no help.
        Run("click End");
        Until(() => GameObject.Find("GameOverButtons"));
        Run("click Reload", "wait 1.2");
        Assert.Equal("Park", Engine.activeScene);
        Run("click Start", "wait 0.5");
        Assert.False(GameObject.Find("HelpPanel"));
        Run("click Pause", "click Quit", "wait 1.2");
        Assert.Equal("MenuChooseBike", Engine.activeScene);
    }

    [Fact]
    public void GameOverKeepsTheRunsMoneyCountsTheGameAndKeepsTheBestScore()
    {
        PlayCourse();
        // The coin gives 200 points and collecting coins banks $10; GameOver records both, counts
        // one game and stores 200 as the best score.
        Run("touch SkaterNew Coin1", "wait 0.1", "click CollectCoins");
        Find<GameManager>("GameManager").GameOver();
        Assert.Equal(10, GameManager.lastMoney);
        Assert.Equal(200f, GameManager.lastScore);
        Assert.Equal(1, PlayerPrefs.GetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS));
        Assert.Equal(200, PlayerPrefs.GetInt(GameManager.prefHighScoreName));

        // A best of 500 set now must survive the second run's lower score.
        PlayerPrefs.SetInt(GameManager.prefHighScoreName, 500);
        Run("wait 1.2");
        Assert.Equal("Info", Engine.activeScene);
        Until(() => GameObject.Find("GameOverButtons"));
        // Tally pay: 200 / 20 = 10 from the score plus the 10 collected, so $20 over the starting
        // cash.
        Assert.Equal(XPSettings.CurrentCash + 200 / 20 + 10, ConfigurationDirector.Player.Money);
        Run("click Menu", "wait 1.2");
        PlayCourse();
        Find<GameManager>("GameManager").GameOver();
        Assert.Equal(0, GameManager.lastMoney);
        Assert.Equal(2, PlayerPrefs.GetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS));
        Assert.Equal(500, Find<GameManager>("GameManager").GetBestScore());
    }

    [Fact]
    public void TimeRunsOutIntoTheTallyAndTheSecondTallyOffersTheVideo()
    {
        PlayCourse();
        // 78 seconds runs past the 75-second clock, so the run ends itself into the Info scene.
        Run("touch SkaterNew Coin1", "wait 78");
        Assert.Equal("Info", Engine.activeScene);
        Until(() => GameObject.Find("GameOverButtons"));
        Assert.Equal("Score : 200", Label("GameOverScore"));
        // Without CollectCoins the tally pays 200 / 20 = $10 for the score alone, and the first
        // tally offers no reward panel.
        Assert.Equal("Money : $10", Label("GameOverCash"));
        Assert.Equal(XPSettings.CurrentCash + 10, ConfigurationDirector.Player.Money);
        Assert.False(GameObject.Find("RewardPanel"));
        Run("click Menu", "wait 1.2");
        Assert.Equal("MenuChooseBike", Engine.activeScene);

        PlayCourse();
        Find<GameManager>("GameManager").GameOver();
        Run("wait 1.2");
        // The second game over offers the reward video; claiming it adds 500 and turns the text
        // into a countdown to the next reward.
        Until(() => GameObject.Find("RewardPanel"));
        Run("wait 0.1");
        Assert.Equal("YES!", Label("RewardText"));
        Run("click Reward", "wait 0.1");
        Assert.Equal(XPSettings.CurrentCash + 10 + 500, ConfigurationDirector.Player.Money);
        Assert.StartsWith("REWARD AVAILABLE IN 00:", Label("RewardText"));
        Assert.Equal(0, XPInfoScreen.rewardVidWaitCount);
        Run("click NoThanks", "wait 0.1");
        Assert.Equal("MenuChooseBike", Engine.activeScene);
        // The store's FreeCash still pays another 500 while that countdown runs.
        Run("click Store", "wait 1.2", "click FreeCash");
        Assert.Equal(XPSettings.CurrentCash + 10 + 500 + 500, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void BoughtTimeUpgradeStopsTheClock()
    {
        // With the Time upgrade bought, the run is still in Park 80 seconds later and the
        // countdown label is blank.
        PlayerPrefs.SetInt("Time", 1);
        PlayCourse();
        Run("wait 80");
        Assert.Equal("Park", Engine.activeScene);
        Assert.Equal("", Label("CountDown"));
    }

    [Fact]
    public void EndShowsTheCourseTallyWithTheCollectedMoney()
    {
        PlayCourse();
        Run("touch SkaterNew Coin1", "wait 0.1", "click CollectCoins", "click End");
        Until(() => GameObject.Find("GameOverButtons"));
        // Matches the GameOver test's 200 / 20 + 10 = $20 when coins are collected before End.
        Assert.Equal("Money : $20", Label("GameOverCash"));
        Assert.Equal(XPSettings.CurrentCash + 20, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void UnlockedTalliesPayAFifthOfTheScore()
    {
        // The Unlock pref pays a fifth of the score, 200 / 5 = 40, in both runs, whether ended by
        // GameOver or End, 80 in all.
        PlayerPrefs.SetInt("Unlock", 1);
        PlayCourse();
        Run("touch SkaterNew Coin1", "wait 0.1");
        Find<GameManager>("GameManager").GameOver();
        Run("wait 1.2");
        Until(() => GameObject.Find("GameOverButtons"));
        Assert.Equal("Money : $40", Label("GameOverCash"));
        Run("click Menu", "wait 1.2");
        PlayCourse();
        Run("touch SkaterNew Coin1", "wait 0.1", "click End");
        Until(() => GameObject.Find("GameOverButtons"));
        Assert.Equal("Money : $40", Label("GameOverCash"));
        Assert.Equal(XPSettings.CurrentCash + 2 * 200 / 5, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void TrickButtonsStayHiddenInTheAirUntilTricksIsBought()
    {
        PlayCourse();
        // Without the Tricks pref, BackFlip stays disabled even in the air.
        Run("hold Jump", "wait 0.2");
        Assert.False(Find<UnityEngine.UI.Button>("BackFlipButton").enabled);
    }

    [Fact]
    public void JumpWithASpinAndAFlipScores()
    {
        PlayerPrefs.SetInt("Tricks", 1);
        PlayCourse();
        // With Tricks bought the controller's speed is 5; in the air Jump disables and BackFlip
        // enables.
        Assert.Equal(5f, Find<ECM.Controllers.BaseCharacterController>("SkaterNew").speed);
        Run("axis Vertical 1", "wait 0.5", "hold Jump", "wait 0.1", "axis Horizontal 1", "hold BackFlip", "wait 0.2");
        Assert.False(Find<UnityEngine.UI.Button>("JumpButton").enabled);
        Assert.True(Find<UnityEngine.UI.Button>("BackFlipButton").enabled);
        Run("wait 1.2", "release BackFlip", "axis Horizontal 0");
        // Holding BackFlip while spinning for over a second must score more than 150 + 360 / 5 =
        // 222.
        Assert.True(Skater.score > 150 + 360 / 5, "score " + Skater.score);
        Assert.StartsWith(" Rotate! ", Label("Info"));
        Assert.False(Skater.hasFallen);
        Assert.Contains("Land", MasterAudio.played);
    }

    [Fact]
    public void LandingSidewaysAfterAGrabbedSpinCrashes()
    {
        PlayCourse();
        // A grabbed spin held for 0.9 seconds must crash on landing and leave the score at 0.
        Run("hold Jump", "wait 0.1", "hold StaleGrab", "axis Horizontal 1", "wait 0.9", "axis Horizontal 0", "wait 1.5");
        Assert.True(Skater.hasFallen);
        Assert.Equal(0, Skater.score);
    }

    [Fact]
    public void FlyIsBankedOnReleaseInTheAirAndCrashesWhenHeldOnLanding()
    {
        PlayerPrefs.SetInt("Tricks", 1);
        PlayCourse();
        // Releasing Fly in the air banks more than 20 points; holding it through the next landing
        // crashes, shows "Points lost" and leaves the banked score unchanged.
        Run("hold Jump", "wait 0.2", "hold Fly", "wait 0.3", "release Fly", "wait 0.1");
        int banked = Skater.score;
        Assert.True(banked > 20);
        Run("wait 1", "hold Jump", "wait 0.2", "hold Fly", "wait 1.5");
        Assert.True(Skater.hasFallen);
        Assert.Equal("Points lost", Skater.tricksString);
        Assert.Equal(banked, Skater.score);
    }

    [Fact]
    public void DeathContactRagdollsAndRespawnsAtTheNearestPoint()
    {
        PlayCourse();
        var rig = GameObject.Find("SkaterNew");
        // From (36, 0, 38) the respawn is expected at (40, 0, 40).
        rig.transform.position = new Vector3(36, 0, 38);
        Run("touch SkaterNew Death", "wait 0.1", "part SkaterNew Death");
        Assert.True(Find<RagdollUtilityDemo>("Ragdoll").isRagdoll);
        Assert.True(rig.GetComponent<Rigidbody>().isKinematic);
        // The skater is still down 3.3 seconds after the contact and back up 0.3 seconds later,
        // ragdoll off, at the respawn point.
        Run("wait 3.3");
        Assert.True(Skater.hasFallen);
        Run("wait 0.3");
        Assert.False(Skater.hasFallen);
        Assert.False(Find<RagdollUtilityDemo>("Ragdoll").isRagdoll);
        Assert.Equal(new Vector3(40, 0, 40), rig.transform.position);
    }

    [Fact]
    public void AManualIsBankedOnReleaseAndStallingItOrAGrindCrashes()
    {
        PlayCourse();
        // Holding ManualHeel while rolling takes control away and names the trick Manual; release
        // banks points and gives control back.
        Run("axis Vertical 1", "wait 1", "hold ManualHeel", "wait 0.3");
        Assert.False(Skater.canControl);
        Assert.Equal("Manual", Skater.tricksString.Split(' ')[0]);
        Run("release ManualHeel", "wait 0.1");
        int banked = Skater.score;
        Assert.True(banked > 0);
        Assert.True(Skater.canControl);
        // Holding the manual for two seconds crashes without losing the banked points.
        Run("hold ManualHeel", "wait 2");
        Assert.True(Skater.hasFallen);
        Assert.Equal(banked, Skater.score);
        // After a four-second wait, rolling again with a FootTrigger rail contact grinds as
        // "Royal!", and stopping for half a second crashes out of the grind.
        Run("release ManualHeel", "axis Vertical 0", "wait 4", "axis Vertical 1", "wait 1", "touch FootTrigger Slider", "wait 0.2");
        Assert.True(Skater.isGrinding);
        Assert.Contains("Royal!", Skater.tricksString);
        Run("axis Vertical 0", "wait 0.5");
        Assert.True(Skater.hasFallen);
        Assert.False(Skater.isGrinding);
    }

    [Fact]
    public void CoinScoresOnceAndCollectablesTellHowManyAreFound()
    {
        PlayCourse();
        // The second touch of Coin1 scores nothing and the coin's renderer is off, so its 200
        // counts once.
        Run("touch SkaterNew Coin1", "wait 0.1", "part SkaterNew Coin1", "touch SkaterNew Coin1", "wait 0.1");
        Assert.Equal(200, Skater.score);
        Assert.False(GameObject.Find("Coin1").GetComponent<MeshRenderer>().enabled);
        Run("touch SkaterNew Gnome1", "wait 0.1");
        Assert.Equal("1 out of 5 gnome found + 100 points", Label("InfoToo"));
        Assert.True(GameObject.Find("Gnome1Effect"));
        Run("wait 1", "touch SkaterNew Gnome2", "wait 0.5");
        // 400 = 200 for the coin + 100 for each gnome, and InfoToo is blank a second after the
        // second gnome.
        Assert.Equal(400, Skater.score);
        Assert.Equal(2, Skater.collectablesDone);
        Assert.Equal("1 out of 5 gnome found + 100 points", Label("InfoToo"));
        Run("wait 0.5");
        Assert.Equal("", Label("InfoToo"));
        Assert.Contains("Gnome", MasterAudio.played);
    }

    [Fact]
    public void ScooterRigTakesTheGearAndItsAnimation()
    {
        // One Next selects the scooter course; pushing forward settles the body's speed at 5 along
        // z and sets the animator's layer 1 to full weight.
        PlayCourse(1);
        Assert.Equal("ScooterPark", Engine.activeScene);
        Run("axis Vertical 1", "wait 0.5");
        Assert.Equal(5f, GameObject.Find("SkaterNew").GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(1f, Find<BikerAnimation>("SkaterNew").animator.GetLayerWeight(1));
        Assert.Empty(Engine.errors);
    }
}
