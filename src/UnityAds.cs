/*
 * Wraps Unity Ads in static methods, so callers need no instance. Two rewarded shows either add
 * coins or unlock a PlayerPrefs key, and they do so only when the result callback reports
 * Finished, which means after the ad ends and not when Show is called. A counted show plays an ad
 * only once a call count stored under "Ads" reaches numberBeforeAds, and both plain show methods
 * reset that count whenever an ad is actually shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds
{
    /// <summary>
    /// Threshold for the stored "Ads" count in ShowAdvert; with 1, every second call can show an
    /// ad.
    /// </summary>
    private static int numberBeforeAds=1;

    /// <summary>
    /// When no ad is ready this returns without any pop-up, whereas ShowWatchAdvertForUnlock shows
    /// one in that case.
    /// </summary>
    public static void ShowWatchAdvertForCoins(int coins)
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show(null, new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            ShowPopUpVideoWatched("Thanks! Heres $" + coins);
                            // Money rises only on Finished; Skipped and Failed leave it unchanged.
                            ConfigurationDirector.Player.Money += coins;
                            break;
                        case ShowResult.Skipped:
                            ShowPopUp("You must watch the whole video to gain reward");
                            break;
                        case ShowResult.Failed:
                            ShowPopUp("Sorry Video Not Available please try again later");
                            break;
                    }

                    Debug.Log(result.ToString());
                }
            });
        }
    }

    public static void ShowWatchAdvertForUnlock(string prefName)
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show(null, new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            ShowPopUpVideoWatched("Thanks. Item Unlocked!");
                            UnlockPref(prefName);
                            // Set together with the item key; nothing in this file clears it.
                            PlayerPrefs.SetInt("JustUnlocked", 1);
                            break;
                        case ShowResult.Skipped:
                            ShowPopUp("You must watch the whole video to gain reward");
                            break;
                        case ShowResult.Failed:
                            ShowPopUp("Sorry Video Not Available please try again later");
                            break;
                    }

                    Debug.Log(result.ToString());
                }
            });
        }
        else
        {
            ShowPopUp("Sorry Video Not Available please try again later");
        }
    }

    public static void ShowPopUp(string message)
    {
    }
    static void UnlockPref(string pref)
    {
        Debug.Log("unlocling " + pref);
        PlayerPrefs.SetInt(pref, 1);

    }

    public static void ShowPopUpVideoWatched(string message)
    {
    }

    /// <summary>
    /// Example with numberBeforeAds 1 and no stored count: the first call reads 0, stores 1 and
    /// returns false. The second reads 1, and if an ad is ready it shows it, resets the count to 0
    /// and returns true. While no ad is ready the count keeps rising, so the next ready call shows
    /// one.
    /// </summary>
    public static bool ShowAdvert()
    {
        int numOfTimesCalled=PlayerPrefs.GetInt("Ads");

        if (Advertisement.IsReady() &&  numOfTimesCalled >= numberBeforeAds)
        {
            Advertisement.Show();
            
            PlayerPrefs.SetInt("Ads",0);

            return true;
        }
        else
        {
            numOfTimesCalled++;
            PlayerPrefs.SetInt("Ads", numOfTimesCalled);
        }
        return false;
    }

    /// <summary>
    /// Ignores the count but still resets "Ads" to 0 when it shows an ad, so ShowAdvert starts
    /// counting again from zero.
    /// </summary>
    public static bool ShowAdvertNow()
    {
        

        if (Advertisement.IsReady())
        {
            Advertisement.Show();

            PlayerPrefs.SetInt("Ads", 0);

            return true;
        }
        
        return false;
    }




}
