/*
 * Drives the game from the splash scene through the bike, course and store menus and the Loader
 * scene with scripted waits, clicks and key presses. Each test then checks the active scene, label
 * texts, saved PlayerPrefs and the player's money. Every test starts with "wait 2.5", which
 * StartTests shows is when the splash scene hands over to MenuChooseBike. Money is compared with
 * XPSettings.CurrentCash, which the player holds while nothing is bought. A test that changes a
 * static setting puts it back in a finally block.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoaderWithoutAPrizeLoadsTheTargetAfterASecond()
    {
        // Only 0.5 s after the click, so the Loader scene must still be showing.
        Run("wait 2.5", "click MenuButton", "wait 0.5");
        Assert.Equal("Loader", Engine.activeScene);
        // Brings the total to 1.1 s after the click, just past the one-second delay, so the target
        // menu has loaded.
        Run("wait 0.6");
        Assert.Equal("MenuChooseCourse", Engine.activeScene);
    }

    [Fact]
    public void LoaderGivesADuePrizeAndKeepsTheCountBesideItsTime()
    {
        var wait = XPTimeNagging.minPrizeTimeInSeconds;
        // A negative minimum time makes a prize due at once; the saved value is restored in
        // finally.
        XPTimeNagging.minPrizeTimeInSeconds = -2;
        try
        {
            Run("wait 2.5", "click MenuButton", "wait 3");
            // The prize is whatever the player gained over the starting cash.
            var prize = ConfigurationDirector.Player.Money - XPSettings.CurrentCash;
            Assert.Contains(prize, new[] { 100, 250, 500 });
            Assert.Equal("$" + prize, Label("PrizeText"));
            // After one prize the counter pref reads 1.
            Assert.Equal(1, PlayerPrefs.GetInt(XPTimeNagging.PLAYER_TIMES_HAD_PRIZE));
            Assert.Equal("Loader", Engine.activeScene);
            // While a prize is shown, the loader waits for Continue instead of leaving on its own.
            Run("click Continue", "wait 0.1");
            Assert.Equal("MenuChooseCourse", Engine.activeScene);
        }
        finally { XPTimeNagging.minPrizeTimeInSeconds = wait; }
    }

    [Fact]
    public void GearMenuBrowsesByButtonsAndKeysAndKeepsTheChoice()
    {
        // Next moves from Elemental, the first bike, to UVX.
        Run("wait 2.5", "click Next", "wait 0.1");
        Assert.Equal("Name : UVX", Label("BikeName"));
        Run("key RightArrow", "wait 0.1");
        Assert.Equal("Name : WhyHi", Label("BikeName"));
        // Assert.False on a GameObject is true when Find returns null, so the Elemental model is
        // not active while another bike is shown.
        Assert.False(GameObject.Find("Elemental"));
        // One key press and one Prev click step back twice, from WhyHi to Elemental.
        Run("key LeftArrow", "click Prev", "wait 0.1");
        Assert.Equal("Name : Elemental", Label("BikeName"));
        Run("click Next", "click Store", "wait 1.2");
        Assert.Equal("Store", Engine.activeScene);
        // Coming back from the store shows UVX again, so the bike choice lasts across scenes.
        Run("click Back", "wait 1.2");
        Assert.Equal("Name : UVX", Label("BikeName"));
    }

    [Fact]
    public void CourseAndStoreMenusGetTheirOwnChoiceBack()
    {
        // Next moves the course menu to its second course and Back returns to the bike menu, which
        // never pressed Next. Reopening the course menu then shows each menu's own saved choice.
        Run("wait 2.5", "click MenuButton", "wait 1.2", "click Next", "click Back", "wait 1.2", "click MenuButton", "wait 1.2");
        Assert.Equal("ScooterPark", Label("CourseName"));
        Run("click Back", "wait 1.2");
        Assert.Equal("Name : Elemental", Label("BikeName"));
    }

    [Fact]
    public void NextPastTheLastItemSavesAnIndexThatTheMenuCanStartWith()
    {
        // Four Next clicks from index 0 with three bikes leave the saved index at 2. That is
        // WhyHi's index, and the menu opens on it after the store round trip.
        Run("wait 2.5", "click Next", "click Next", "click Next", "click Next", "click Store", "wait 1.2", "click Back", "wait 1.2");
        Assert.Equal(2, PlayerPrefs.GetInt("carIndex"));
        Assert.Equal("Name : WhyHi", Label("BikeName"));
        // Three Prev clicks from 2 end at 0 without any logged error.
        Run("click Prev", "click Prev", "click Prev", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("carIndex"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BuyingGearTakesTheMoneyAndTheItemStaysUnlockedInALaterRun()
    {
        Run("wait 2.5", "click Next", "wait 0.1");
        Assert.Equal("Buy", Label("MenuButtonText"));
        // UVX starts locked and offers Buy.
        Assert.True(GameObject.Find("PanelLocked"));
        Run("click MenuButton", "click Buy", "wait 0.1");
        // UVX costs 5000.
        Assert.Equal(XPSettings.CurrentCash - 5000, ConfigurationDirector.Player.Money);
        Assert.Equal("Select", Label("MenuButtonText"));
        Assert.True(GameObject.Find("UnlockEffect"));

        // Reset and reloading the first scene stand for a new launch. The unlock and the Select
        // label must still hold afterwards.
        Engine.Reset();
        Engine.LoadScene(Scenes.First, true);
        Run("wait 2.5");
        Assert.Equal("Name : UVX", Label("BikeName"));
        Assert.Equal("Select", Label("MenuButtonText"));
        Run("click MenuButton", "wait 1.2");
        Assert.Equal("UVX", XPSettings.currentBike);
        Assert.Equal("MenuChooseCourse", Engine.activeScene);
    }

    [Fact]
    public void TooLittleMoneyShowsTheCancelPanelAndNoClosesTheBuyPanel()
    {
        // Two Next clicks reach WhyHi, which the starting cash cannot pay for.
        Run("wait 2.5", "click Next", "click Next", "wait 0.1", "click MenuButton", "click Buy", "wait 0.1");
        Assert.True(GameObject.Find("PanelCancel"));
        // The cancel panel disables the menu button until OK is clicked, and the money stays
        // unchanged.
        Assert.False(Find<Button>("MenuButton").interactable);
        Assert.Equal(XPSettings.CurrentCash, ConfigurationDirector.Player.Money);
        Run("click OK", "wait 0.1");
        Assert.True(Find<Button>("MenuButton").interactable);
        Run("click MenuButton", "click No", "wait 0.1");
        Assert.False(GameObject.Find("PanelBuy"));
        Assert.Equal("Buy", Label("MenuButtonText"));
        Run("click Ads", "wait 1.2");
        Assert.Equal("Ad", Engine.activeScene);
    }

    [Fact]
    public void CourseMenuPlaysTheCourseNamedByTheItem()
    {
        // The first course is Park, which is free.
        Run("wait 2.5", "click MenuButton", "wait 1.2");
        Assert.Equal("Park", Label("CourseName"));
        Assert.Equal("Cost : $ 0", Label("Cost"));
        // Playing loads the scene named by the course item.
        Run("click MenuButton", "wait 1.2");
        Assert.Equal("Park", Engine.activeScene);
    }
}
