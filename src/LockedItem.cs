/*
 * Gates a menu item behind a PlayerPrefs flag named after its GameObject. Awake sets the flag to 1
 * when the item starts unlocked, when the games-played count reaches xplevelUnlock, or when the
 * flag is already set, and it handles a one-shot JustUnlocked flag. Each frame Update reads the
 * flag, shows or hides the info text and buy button, and enables or disables the level button and
 * slider. PlayVID asks UnityAds to show an unlock advert under this item's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedItem : MonoBehaviour
{
    private string lockedName;
    public bool unlocked;
    public int xplevelUnlock = 10;
    public bool unlockedAtStart;
    public Text info;
    public Button buyButton;
    public Button levelButton;
    public Slider slider;
    private bool canShowVid;
    void Awake()
    {
        // The key comes from the object name, so two items with the same name share one unlock
        // flag.
        lockedName = gameObject.name;
        
        print(lockedName);
        if (unlockedAtStart)
        {
            Unlock();
        }
        
        if (PlayerPrefs.GetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS) >= xplevelUnlock)
        {
            Unlock();
        }
        
        info.text = "Unlocked after playing " + xplevelUnlock + " games";
        if (PlayerPrefs.GetInt(lockedName) == 1)
        {
            Unlock();
        }

        // JustUnlocked is cleared right after it is read, so only the first item whose Awake sees
        // it shows the come-back message and hides its buy button.
        if (PlayerPrefs.GetInt("JustUnlocked") == 1)
        {
            info.gameObject.SetActive(true);
            info.text = "Come back later to watch vid";
            buyButton.gameObject.SetActive(false);
            PlayerPrefs.SetInt("JustUnlocked",0);
            canShowVid = false;
        }
        else
        {
            canShowVid = true;
        }
    }

   void Update()
    {
        
        
        if(PlayerPrefs.GetInt(lockedName) == 1)
        {
            unlocked = true;
            info.gameObject.SetActive(false);
            if (buyButton)
            {
                buyButton.gameObject.SetActive(false);
            }

            if (levelButton)
            {
                levelButton.interactable = true;
            }

            if (slider)
            {
                slider.interactable = true;
            }
        }
        else
        {
            
            if (PlayerPrefs.GetInt("JustUnlocked") == 1 || !canShowVid)
            {
                // The come-back message that Awake shows when no video can be shown stays.
                info.gameObject.SetActive(!canShowVid);
                
                buyButton.gameObject.SetActive(false);
            }
            
           

            if (levelButton)
            {
                levelButton.interactable = false;
            }

            if (slider)
            {
                slider.interactable = false;
            }
            
            } 
  }

    void Unlock()
    {
        PlayerPrefs.SetInt(lockedName, 1);
    }

    public void PlayVID()
    {
        Debug.Log("Playing vid " + lockedName);
        UnityAds.ShowWatchAdvertForUnlock(lockedName);
    }
}
