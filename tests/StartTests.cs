/*
 * Checks that the splash scene opens the bike menu within 2.5 s, keeping AdsManager, dropping
 * XPLoader, leaving Unlock unset and logging no errors.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashOpensTheGearMenuWithTheAdsKept()
    {
        Assert.Equal("Splash", Engine.activeScene);
        Run("wait 2.5");
        Assert.Equal("MenuChooseBike", Engine.activeScene);
        Assert.NotNull(GameObject.Find("AdsManager"));
        Assert.Null(GameObject.Find("XPLoader"));
        Assert.NotEqual(1, PlayerPrefs.GetInt("Unlock"));
        Assert.Empty(Engine.errors);
    }
}
