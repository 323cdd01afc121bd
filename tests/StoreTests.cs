/*
 * Opens the store from the bike menu and checks its purchases, video rewards, locked-course
 * unlocks, graphics setting and free-versus-bought layout through PlayerPrefs, money, labels and
 * object presence. Static flags and the ad result are set before the clicks that read them.
 * isBoughtVersion is restored afterwards.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// The 1.2 s wait covers the one-second scene change, as in the menu tests.
    /// </summary>
    void OpenStore() => Run("wait 2.5", "click Store", "wait 1.2");

    [Fact]
    public void BuyingTheTricksUpgradeSetsItsPrefAndHidesItsButton()
    {
        OpenStore();
        // The first store item is the Tricks upgrade, costing 3000.
        Run("click MenuButton", "click Buy", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Tricks"));
        Assert.Equal(XPSettings.CurrentCash - 3000, ConfigurationDirector.Player.Money);
        Assert.Equal("Unlocked!", Label("MenuButtonText"));
        Assert.False(Find<Button>("MenuButton").enabled);
        // The second item, Time, labels itself Bought rather than Unlocked! after purchase.
        Run("click Next", "wait 0.1", "click MenuButton", "click Buy", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Time"));
        Assert.Equal("Bought", Label("MenuButtonText"));
    }

    [Fact]
    public void AFinishedVideoPaysAndASkippedOneDoesNot()
    {
        OpenStore();
        // The result set here is what the next video reports. A skipped video pays nothing and a
        // finished one pays 500.
        Advertisement.result = ShowResult.Skipped;
        Run("click FreeCash");
        Assert.Equal(XPSettings.CurrentCash, ConfigurationDirector.Player.Money);
        Advertisement.result = ShowResult.Finished;
        Run("click FreeCash");
        Assert.Equal(XPSettings.CurrentCash + 500, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void LockedItemUnlocksByAVideoAndThenHidesTheVideoOnce()
    {
        OpenStore();
        Assert.Equal("Unlocked after playing 10 games", Label("ClassicInfo"));
        // Classic stays locked until 10 games or a watched video.
        Assert.False(Find<Button>("ClassicCourse").interactable, "locked before");
        Run("click WatchToUnlock", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Classic"));
        Assert.True(Find<Button>("ClassicCourse").interactable);
        Assert.False(GameObject.Find("WatchToUnlock"));
        Assert.Equal(1, PlayerPrefs.GetInt("JustUnlocked"));
        // Back to the bike menu, on to the course menu and two Next clicks reach the third course,
        // now playable.
        Run("click Back", "wait 1.2", "click MenuButton", "wait 1.2", "click Next", "click Next", "wait 0.1");
        Assert.Equal("Play", Label("MenuButtonText"));
    }

    [Fact]
    public void LockedItemUnlocksAfterEnoughPlayedGames()
    {
        // The count is set before the store opens, so the store reads 10 when it loads and unlocks
        // Classic then.
        PlayerPrefs.SetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS, 10);
        OpenStore();
        Assert.Equal("Games Played : 10", Label("TimesPlayed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Classic"));
        Assert.False(GameObject.Find("ClassicInfo"));
    }

    [Fact]
    public void GraphicsChoiceIsSavedAndTakenBackInALaterRun()
    {
        OpenStore();
        Assert.True(Find<Toggle>("Graphics").isOn);
        Run("click Graphics");
        Assert.Equal(0, PlayerPrefs.GetInt("graphics"));
        Assert.Equal(30, Application.targetFrameRate);
        // Resetting the frame rate proves that reopening the store applies the saved setting
        // again.
        Application.targetFrameRate = -1;
        Run("click Back", "wait 1.2", "click Store", "wait 1.2");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.False(Find<Toggle>("Graphics").isOn);
        Assert.False(Find<XPUserSettings>("Settings").isHighGraphics);
    }

    [Fact]
    public void UnpaidStoreKeepsTheOfferAndRemovesThePaidOnlyParts()
    {
        OpenStore();
        // Without the bought version, the offer and Exit stay while the thanks text and badge are
        // absent.
        Assert.True(GameObject.Find("FullVersionOffer"));
        Assert.False(GameObject.Find("ThanksForBuying"));
        Assert.False(GameObject.Find("UnlockedBadge"));
        Assert.True(GameObject.Find("Exit"));
        Run("click Exit");
        // Exit asks the engine to quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BoughtVersionKeepsThePaidOnlyParts()
    {
        // Restored in finally so other tests see the free version.
        XPSettings.isBoughtVersion = true;
        try
        {
            OpenStore();
            Assert.False(GameObject.Find("FullVersionOffer"));
            Assert.True(GameObject.Find("ThanksForBuying"));
            Assert.True(GameObject.Find("UnlockedBadge"));
        }
        finally { XPSettings.isBoughtVersion = false; }
    }
}
