using UnityEngine;
using UnityEngine.Advertisements;

public class XPSetUpAds : MonoBehaviour
{
     public string iosGameID;
	public string androidGameID;


    void Start()
    {
        // Initializes Unity Ads with androidGameID, with test mode off, when the scene starts.
        Advertisement.Initialize(androidGameID, false);
    }


}
