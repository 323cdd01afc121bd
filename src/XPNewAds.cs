/*
 * Counts scene starts in the static timesShown, which is shared by all instances and scenes, and
 * asks UnityAds for an ad once timesBeforeAd is reached.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class XPNewAds : MonoBehaviour
{

    public static int timesShown = 0;


    public int timesBeforeAd;

    void Start()
    {
        if (timesShown >= timesBeforeAd)
        {
            // Resets only when an ad was actually shown; otherwise timesShown stays at the
            // threshold.
            if (UnityAds.ShowAdvert())
            {
                
                timesShown = 0;
            }
        }
        else
        {
            timesShown++;
        }
    }
}
