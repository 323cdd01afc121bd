using EasyMobile;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The button of a rewarded video. It is enabled only after the cooldown in XPTimeNagging.
/// </summary>
[RequireComponent (typeof (Button))]
public class RewardedAdsButton : MonoBehaviour, IUnityAdsListener {

    private string gameId =  XPAdsEasyMobile.unityAdAndroid;
#pragma warning disable 0414
    public string myPlacementId = "rewardedVideo";
#pragma warning restore 0414
    Button myButton;
    public Text buttonText;
    // Initialize the Ads listener and service:
    void Start() {
        myButton = GetComponent<Button>();
        buttonText = myButton.GetComponentInChildren<Text>();
        // Map the ShowRewardedVideo function to the button’s click listener:
        myButton.interactable = Advertisement.IsReady(myPlacementId);
        if (myButton) myButton.onClick.AddListener(ShowRewardedVideo);
        
        // Initialize the Ads listener and service:
        if (Application.platform == RuntimePlatform.IPhonePlayer) gameId = XPAdsEasyMobile.unityAdIOS;
        Advertisement.AddListener(this);
        // The listener is added before Initialize so the ready and finish callbacks are not
        // missed.
        Advertisement.Initialize(gameId, XPAdsEasyMobile.testMode);
        
    }

    void OnDestroy() {
        Advertisement.RemoveListener(this);
    }

    // Implement a function for showing a rewarded video ad:
    void ShowRewardedVideo() {
        print("SHOW VIDEO");
        Advertisement.Show(myPlacementId);
        
       
        
    }

    // Implement IUnityAdsListener interface methods:
    public void OnUnityAdsReady(string placementId) {
        // If the ready Ad Unit or legacy Placement is rewarded, show the ad:
        if (placementId == myPlacementId) {
            // Optional actions to take when theAd Unit or legacy Placement becomes ready (for example, enable the rewarded ads button)
            myButton.interactable = true;
        }
    }

    void Update()
    {
        // A value of zero or less means the cooldown is over.
        var secondsTillNextVideo = XPTimeNagging.GetTimeTillNextRewardVid();
     

        // Update overrides OnUnityAdsReady, so ad readiness does not gate the button here.
        myButton.interactable = secondsTillNextVideo <= 0;

        if (!buttonText)
        {
            return;
        }
        
        if (myButton.interactable)
        {
            buttonText.text = "YES!";
            buttonText.fontSize = 30;
        }
        else
        {
            buttonText.text = "REWARD AVAILABLE IN " + XPTimeNagging.TimeInHoursMinsSeconds(secondsTillNextVideo);
            buttonText.fontSize = 12;
        }

    }

    /// <summary>
    /// Only a finished video pays out 500 and restarts the cooldown. Skipped and failed videos just
    /// show a message.
    /// </summary>
    public void OnUnityAdsDidFinish (string placementId, ShowResult showResult) {
      
        // Define conditional logic for each ad completion status:
        if (showResult == ShowResult.Finished) {
            ShowPopUpVideoWatched ("Thanks! Heres $" + 500);
            ConfigurationDirector.Player.Money += 500;
            XPTimeNagging.SetNewTimeReset( XPTimeNagging.PLAYER_LAST_WATCHED_REWARD_VIDEO );
        } else if (showResult == ShowResult.Skipped) {
            ShowPopUp("You must watch the whole video to gain reward");
        } else if (showResult == ShowResult.Failed) {
            ShowPopUp("Sorry Video Not Available please try again later");
            Debug.LogWarning("The ad did not finish due to an error.");
        }
    }

    public void OnUnityAdsDidError(string message) {
    }

    public void OnUnityAdsDidStart(string placementId) {
       
    }

    public void ShowPopUp(string message)
    {
        NativeUI.Alert("HEY!", message);
    }
    
    static void UnlockPref(string pref)
    {
        Debug.Log("unlocling " + pref);
        PlayerPrefs.SetInt(pref, 1);
        
    }

    public void ShowPopUpVideoWatched(string message)
    {
        
        NativeUI.Alert("Thanks!", message);
    }
}
