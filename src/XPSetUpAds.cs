using UnityEngine;
using UnityEngine.Advertisements;

public class XPSetUpAds : MonoBehaviour
{
     public string iosGameID;
	public string androidGameID;


    void Start()
    {
        // Initializes Unity Ads with the game ID of the platform it runs on, with test mode off,
        // when the scene starts.
        Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameID : androidGameID, false);
    }


}
