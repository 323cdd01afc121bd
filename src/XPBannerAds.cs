/*
 * Loads an AdMob banner and interstitial through the Google Mobile Ads API and decides when
 * full-screen ads play, using counters kept in PlayerPrefs. Awake can initialize Unity Ads. Start
 * picks the platform's unit ids, loads a top smart banner and hides it, and AdmobShowBannerAd
 * toggles it afterwards. RequestAdmobInter must run before RunInter reaches its interstitial
 * branch, because that is the only place interstitial is created. RunInter tries a Unity video
 * once every numberOfTimesBeforeVideo calls and falls back to an interstitial counted by
 * numberOfTimesBeforeFullScreen.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The first instance becomes Instance and survives scene loads. A later instance removes itself in
/// Awake, so only the first makes a banner.
/// </summary>
public class XPBannerAds : MonoBehaviour
{
    public static XPBannerAds Instance;



    // Our Basic admob AD Banner ID. 


    //GOOGLE
    public string admobAndroidIdBanner = "ADMOB_ANDROID_BANNER_UNIT_ID";
    public string admobAndroidIdInter = "";
    public string admobIOSIdBanner = "ADMOB_IOS_BANNER_UNIT_ID";
    public string admobIOSIdInter = "";
    //-----

    //REVMOB
    public string revmobIOS="";
    public string revmobAndroid="";
    //------

    //UNITY

   public static string unityAdIOS = "UNITY_ADS_IOS_GAME_ID";
    public static string unityAdAndroid = "UNITY_ADS_ANDROID_GAME_ID";
    public bool manualUnityAdsIntialize;

  

    //----


  public int numberOfTimesBeforeFullScreen = 3;
  public int numberOfTimesBeforeVideo = 3;

    public string zoneIdKey = "Ad Zone #1.";
    private string bannerId = "";
    private string interId = "";
    
    

    // A ad request.
    AdRequest request;

    //Banner Object
    private BannerView bannerView;

    //Interstitial
    private InterstitialAd interstitial;

  private static bool admobReceived;
  /// <summary>
  /// Set when the banner is shown; static, so shared by all instances.
  /// </summary>
  private static bool admobCalled;
  private static bool iadCalled;
  private static bool interCalled;


  public bool testMode=true;


   
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (Instance != this)
        {
            // Removes only this component, and the return skips Unity Ads initialization for the
            // duplicate.
            Destroy(this);
            return;
        }

        if (manualUnityAdsIntialize)
        {
            // Manual initialization passes the game id of the platform and this component's testMode.
            Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? unityAdIOS : unityAdAndroid, testMode);
        }
    }
    // Use this for initialization
    void Start()
    {


        // Every platform other than iPhone, the editor included, uses the Android ids.
        bool ios = Application.platform == RuntimePlatform.IPhonePlayer;
        bannerId = ios ? admobIOSIdBanner : admobAndroidIdBanner;
        interId = ios ? admobIOSIdInter : admobAndroidIdInter;

        

        // Restores normal game speed when this component starts.
        Time.timeScale = 1;

        //Banner

        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);

        request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID_1")
            .AddTestDevice("TEST_DEVICE_ID_2")

            .Build();

        //Load it
        bannerView.LoadAd(request);

        //Hide until loaded
       bannerView.Hide();

    }

    public void AdmobShowBannerAd(bool show)
    {
        if (Debug.isDebugBuild)
        {
            zoneIdKey = "test";
        }


        //Show Banner
        if (show)
        {
            admobCalled = true;
            // Needs Start to have created bannerView first.
            bannerView.Show();
        }
        else
        {
                bannerView.Hide();   
        }
    }


    public void RequestAdmobInter()
    {

        // Each call builds and loads a new interstitial, replacing the previous reference.
        interstitial = new InterstitialAd(interId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID_1")
            .AddTestDevice("TEST_DEVICE_ID_2")

            .Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void RunInter(bool playNow)
	{
		// A stored "Unlock" of 1 stops every full-screen ad.
		if (PlayerPrefs.GetInt("Unlock") == 1) {
			return;
		}

		// With playNow false nothing happens.
		if (playNow)
        {

	        int numOfTimesAdCalled = PlayerPrefs.GetInt("NumOfTimesVideoCalled");
	        Debug.Log("CHECKING Fullscreen video - Times before diplay "+numberOfTimesBeforeVideo+" : current num " + numOfTimesAdCalled);
	        // Example with numberOfTimesBeforeVideo 3 and a counter starting at 0: calls one to
	        // three raise it to 1, 2 and 3 and go on to the interstitial check. Call four reads 3,
	        // shows the video if one is ready, resets the counter to 0 and returns. If no video is
	        // ready, the counter keeps rising and the video plays on the next call that finds one
	        // ready.
	        if ((numOfTimesAdCalled < numberOfTimesBeforeVideo) || !Advertisement.IsReady())
	        {
		        Debug.Log("Not reached number of times to play vid or vid not availble... trying revmob");
		        numOfTimesAdCalled++;
		        PlayerPrefs.SetInt("NumOfTimesVideoCalled", numOfTimesAdCalled);
	        }
	        else
	        {
				//play video
		        Debug.Log("Trying video...");
		        if (Advertisement.IsReady())
		        {
			        Advertisement.Show();
			        ResetNumberOfTimesOpenedVideo();
			        return;
		        }
	        }
	    

			
            // Reached only when no video was shown on this call.
            if (interCalled == false)
            {
				
	            int numOfTimesFullscreenCalled = PlayerPrefs.GetInt("NumOfTimesFullscreenCalled");
				Debug.Log("CHECKING Fullscreen - Times before diplay "+numberOfTimesBeforeFullScreen+" : current num " + numOfTimesFullscreenCalled);
	            // Below the threshold this call only counts and returns; the interstitial is tried
	            // once the count reaches numberOfTimesBeforeFullScreen.
	            if (numOfTimesFullscreenCalled < numberOfTimesBeforeFullScreen)
	            {

					
		            Debug.Log("Not reached number of times to play fullscreen... exiting");
		            numOfTimesFullscreenCalled++;
		            PlayerPrefs.SetInt("NumOfTimesFullscreenCalled", numOfTimesFullscreenCalled);
		            return;
				} else {
					
		            Debug.Log("Trying interstisial");
		            // If nothing is loaded the counter keeps its value, so the next call tries
		            // again.
		            if (interstitial.IsLoaded())
		            {
			            interstitial.Show();
					    ResetNumberOfTimesOpenedFullScreen();
		            }
				}
	            

            }

        }
    }


    public bool CheckIfVideoIsAvailble()
    {
        return false;
    }

    public bool PlayVideoNow()
    {
        return false;
    }

    /// <summary>
    /// Called only after an interstitial is shown, restarting its count.
    /// </summary>
    void ResetNumberOfTimesOpenedFullScreen()
    {
		PlayerPrefs.SetInt("NumOfTimesFullscreenCalled", 0);
	}
	
	/// <summary>
	/// Called only after a video is shown, restarting its count.
	/// </summary>
	void ResetNumberOfTimesOpenedVideo()
	{
		PlayerPrefs.SetInt("NumOfTimesVideoCalled", 0);
	}
	
    public void PlayUnityAdRewarded()
    {
        
    }

    public void PlayUnityAdInterstitial()
    {
        Advertisement.Show();
    }
}
