/*
 * Uses Easy Mobile to show one kind of ad per component, chosen by showBanner, showAdmobInter and
 * showUnityNonRewardVideo in that order of priority. Awake initializes the Easy Mobile runtime if
 * needed. Unity runs the IEnumerator Start as a coroutine, and StartAds can start it again. Start
 * loops only if the time since the app was first loaded exceeds the XPTimeNagging delay. The loop
 * then polls every second until the AdMob client is initialized, makes one attempt at the chosen
 * ad and sets isShowingAd, and after that it only keeps adMobNowIntialized up to date.
 */
using System.Collections;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class XPAdsEasyMobile : MonoBehaviour {
 
    //**** GLOBAL ***
    public static bool testMode =true;

    public static string unityAdIOS = "UNITY_ADS_IOS_GAME_ID";
    public static string unityAdAndroid = "UNITY_ADS_ANDROID_GAME_ID";

    public bool showBanner;
    public bool showAdmobInter;
    public bool showUnityNonRewardVideo;

    private string gameId = unityAdAndroid;

    public bool adMobNowIntialized;

   public bool isShowingAd;

    void Awake()
    {
        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
        
    }

    public static void HideBanner()
    {
        Advertising.HideBannerAd();
    }



    /// <summary>
    /// A second loop started here shares isShowingAd with Unity's own Start run, so only the first
    /// loop to find AdMob initialized attempts an ad.
    /// </summary>
    public void StartAds()
    {
        StartCoroutine(Start());
    }

    IEnumerator Start()
    {
          bool canShowAd = false;
          print("time since install" + XPTimeNagging.GetTimeSinceLastAction(XPTimeNagging.PLAYER_FIRST_LOADED_APP));
          // canShowAd is decided once, before the loop; if it is false the coroutine ends after
          // the 0.2 second wait.
          if (XPTimeNagging.GetTimeSinceLastAction(XPTimeNagging.PLAYER_FIRST_LOADED_APP) > XPTimeNagging.timeBeforeShowingAdsForFirstUserInSeconds )
          {
              canShowAd = true;
          }
            
          yield return new WaitForSeconds(0.2f);
            print("shoead >>>>>>>  " + canShowAd);
            while (canShowAd)
            {
                print("shoead >>>>>>>  " + canShowAd);
                print("is admob insytalized " + canShowAd);
                if (Advertising.AdMobClient.IsInitialized)
                {
                    if (!isShowingAd)
                    {
                        if (showBanner)
                        {

                            print("SHOWING BANNER!!!!!!!!!!!!!!!!! ");
                            Advertising.ShowBannerAd(BannerAdPosition.Top);
                        }


                        else if (showAdmobInter)
                        {
                            print("CHECKINGIN INTER LAST WATCHED " + XPTimeNagging.GetTimeSinceLastAction(XPTimeNagging.PLAYER_LAST_WATCHED_INTERSTITIAL));
                            var timeSinceLastInterstitial = XPTimeNagging.GetTimeSinceLastAction(XPTimeNagging.PLAYER_LAST_WATCHED_INTERSTITIAL);
                            // A value of -1 also passes, so the interstitial shows then as well as
                            // when more than minInterstitialTimeInSeconds has passed.
                            if (timeSinceLastInterstitial > XPTimeNagging.minInterstitialTimeInSeconds || timeSinceLastInterstitial==-1)
                            {
                                print("SHOWING INTER!!!!!!!!!!!!!!! ");
                                Advertising.HideBannerAd();
                                Advertising.ShowInterstitialAd();
                                // Records this showing so the next check measures from now.
                                XPTimeNagging.SetNewTimeReset(XPTimeNagging.PLAYER_LAST_WATCHED_INTERSTITIAL);
                            }

                        }

                        else if (showUnityNonRewardVideo)
                        {
                            Advertising.HideBannerAd();
                            Advertisement.Show();
                        }
                        // Set even when the time check skipped the interstitial or no flag is set,
                        // so each component makes at most one attempt.
                        isShowingAd = true;
                    }

                }
                // Once true this is never reset here.
                if (Advertising.AdMobClient.IsInitialized)
                {
                    adMobNowIntialized = true;
                }

            yield return new WaitForSeconds(1f);
        }

 
        
    }
}
