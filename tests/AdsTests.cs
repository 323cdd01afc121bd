/*
 * Drives the ads flow through the game's screens and checks the counters that the ad classes and
 * PlayerPrefs keep. It covers how often the Ads screen shows a video and how clicks on
 * Interstitial count up to a Unity video and then an AdMob interstitial. It also covers when
 * EasyMobile's first interstitial appears and the reward video cooldown. Each test starts from the
 * fresh state GameTest sets up, but XPTimeNagging's delays are statics that GameTest does not
 * reset, so a test that changes them puts them back.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void AdScreenShowsAnAdOnEveryOtherVisitAfterTheFirstTwo()
    {
        Run("wait 2.5");
        // Four visits to the Ads screen: under the every-other-visit-after-two rule only the third
        // qualifies, giving exactly one Unity show.
        for (int visit = 1; visit <= 4; visit++) Run("click Ads", "wait 1.2", "click Back", "wait 0.1");
        Assert.Equal(1, Advertisement.timesShown);
        Assert.Equal(0, XPNewAds.timesShown);
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
    }

    [Fact]
    public void RunInterCountsToTheVideoThenToTheInterstitial()
    {
        Run("wait 2.5", "click Ads", "wait 1.2");
        XPBannerAds.Instance.RequestAdmobInter();
        for (int i = 0; i < 3; i++) Run("click Interstitial");
        // After three clicks both counters read 3; the fourth click shows the Unity video and
        // zeroes the video counter, and the fifth shows the AdMob interstitial and zeroes the
        // fullscreen counter.
        Assert.Equal(3, PlayerPrefs.GetInt("NumOfTimesVideoCalled"));
        Assert.Equal(3, PlayerPrefs.GetInt("NumOfTimesFullscreenCalled"));
        Run("click Interstitial");
        Assert.Equal(1, Advertisement.timesShown);
        Assert.Equal(0, PlayerPrefs.GetInt("NumOfTimesVideoCalled"));
        // Read just before the fifth click so the check counts only that click's show, whatever
        // earlier tests left in this static, which GameTest does not reset.
        int before = GoogleMobileAds.Api.InterstitialAd.timesShown;
        Run("click Interstitial");
        Assert.Equal(before + 1, GoogleMobileAds.Api.InterstitialAd.timesShown);
        Assert.Equal(0, PlayerPrefs.GetInt("NumOfTimesFullscreenCalled"));
        PlayerPrefs.SetInt("Unlock", 1);
        Run("click Interstitial");
        Assert.Equal(1, PlayerPrefs.GetInt("NumOfTimesVideoCalled"));
    }

    [Fact]
    public void EasyMobileWaitsForTheFirstUserThenShowsTheInterstitial()
    {
        Run("wait 2");
        Assert.Equal(0, Advertising.interstitialsShown);
        Assert.True(RuntimeManager.IsInitialized());
        var first = XPTimeNagging.timeBeforeShowingAdsForFirstUserInSeconds;
        var inter = XPTimeNagging.minInterstitialTimeInSeconds;
        // Negative delays let the interstitial go out within the two seconds waited after
        // StartAds; the finally block restores them because these statics outlive the test.
        XPTimeNagging.timeBeforeShowingAdsForFirstUserInSeconds = -2;
        XPTimeNagging.minInterstitialTimeInSeconds = -2;
        try
        {
            GameObject.Find("AdsManager").GetComponent<XPAdsEasyMobile>().StartAds();
            Run("wait 2");
            Assert.Equal(1, Advertising.interstitialsShown);
        }
        finally
        {
            XPTimeNagging.timeBeforeShowingAdsForFirstUserInSeconds = first;
            XPTimeNagging.minInterstitialTimeInSeconds = inter;
        }
    }

    [Fact]
    public void ARewardVideoIsOfferedAgainOnlyAfterItsCooldown()
    {
        Assert.Equal(0, XPTimeNagging.GetTimeTillNextRewardVid());
        XPTimeNagging.SetNewTimeReset(XPTimeNagging.PLAYER_LAST_WATCHED_REWARD_VIDEO);
        // The cooldown starts at 600 seconds; the 590 lower bound leaves room for time passing
        // between the two calls.
        Assert.InRange(XPTimeNagging.GetTimeTillNextRewardVid(), 590, 600);
        // 599.5 seconds comes out as ten minutes, so the formatting rounds to the nearest second;
        // truncating would give 00:09:59.
        Assert.Equal("00:10:00", XPTimeNagging.TimeInHoursMinsSeconds(599.5));
        // The first query of a key never set gives -1 and the repeat gives 0 to 5 seconds, so the
        // first query leaves a timestamp behind for that key.
        Assert.Equal(-1, XPTimeNagging.GetTimeSinceLastAction("NEVER_DONE"));
        Assert.InRange(XPTimeNagging.GetTimeSinceLastAction("NEVER_DONE"), 0, 5);
    }
}
