/*
 * Controls the game session. It freezes time until StartGame, shows the HUD and the first-run
 * help, and pauses by near-zero time scale. On game over it stores the score, money and best
 * score, then loads scenes through the "Loader" scene. Static fields carry the session state and
 * the last results across scene loads, and Instance gives other scripts such as CountDown their
 * way in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;
using ECM.Examples;
using ECM.Components;




public class GameManager : MonoBehaviour {

	public GameObject Player;



    public static string prefHighScoreName = "score";
	public static GameManager Instance;

    public static bool unlimitedTime = false;

	public static bool hasGameStarted;
	public static bool hasGameEnded;

	public bool quickStart;
	public bool noSound;


	public bool canControl;

	public static bool isPaused = false;
    public static int maxNumberOfExplosionsOnScreenAtOnce = 10;

	public static int timesVidCalled;

    //score per game
    public static float lastScore;

    public static int lastMoney;



    public int collectedMoney;

	void Awake(){
		// Static fields outlive a scene load, so each new scene has to reset the start and end
		// flags here before any game can begin.
		canControl = false;
		hasGameStarted = false;
		hasGameEnded = false;
		Instance = this;
		Player = GameObject.Find("SkaterNew");
	}

    public void ReloadGame(){
    
		XPSettings.CurrentLevelToLoad = Application.loadedLevelName;
        Application.LoadLevel("Loader");
    }
    
    
	void Start()
    {
		if(noSound){
            AudioListener.volume = 0;
		}
        
		// The game stays frozen until StartGame restores the time scale, either when quickStart is
		// set or later from the UI.
		Time.timeScale = 0;

		MasterAudio.StartPlaylist("Music");
		Application.targetFrameRate = 60;
        if (quickStart)
        {
            StartGame();
        }
	}

    public void LoadStore(){

        
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.goatpro");
    }

    
    public void StartGame()
    {
        lastScore = 0;
        lastMoney = 0;
        StartCoroutine(iStartGame());
    }

    void EndAds()
    {
        XPBannerAds.Instance.RequestAdmobInter();
        XPBannerAds.Instance.AdmobShowBannerAd(false);
    }

    IEnumerator iStartGame()
    {

        Time.timeScale = 1;
		XPAdsEasyMobile.HideBanner();
		XPBannerAds.Instance.RequestAdmobInter();
        
        if (UIManager.Instance != null)
        {
            UIManager.Instance.ShowHud();
        }
        
        // hasGameStarted and control only become true after this short wait, which comes after the
        // HUD is shown.
        yield return new WaitForSeconds(0.1f);
        hasGameStarted = true;

		// The help panel opens only on the first run; the stored "Help" flag stops it from opening
		// on later runs.
		if(PlayerPrefs.GetInt("Help")==0){
            ToggleHelp();
			PlayerPrefs.SetInt("Help",1);
		}

		canControl = true;
    }









	public void PauseGame()
	{
        isPaused = true;
		Debug.Log("Game Paused");
        // Pausing sets the time scale close to zero rather than exactly zero; UnPauseGame puts it
        // back to 1.
        Time.timeScale = 0.000001f;
        UIManager.Instance.ShowPause();
	}

	public void UnPauseGame()
	{
        // Unpausing before the game has started starts the game, so the same UI action can serve
        // as both start and resume.
        if (!hasGameStarted)
        {
            StartGame();
        }

        
        isPaused = false;
		Time.timeScale = 1;

        UIManager.Instance.ShowHud();
	}

	/// <summary>
	/// Saves the score and the run's money before the scene changes, because the skater object does
	/// not survive the load, counts the game, and keeps the best score. The Loader then opens the
	/// Info scene.
	/// </summary>
	public void GameOver()
	{
        lastScore = Player.GetComponent<NewSkater>().score;
        lastMoney = collectedMoney;
        PlayerPrefs.SetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS, PlayerPrefs.GetInt(XPTimesPlayedGame.TIMES_PLAYED_PREFS) + 1);
        if (lastScore > GetBestScore())
        {
            // The float score is truncated to an int when saved; for example 1234.9 is stored as
            // 1234.
            PlayerPrefs.SetInt(prefHighScoreName, (int)lastScore);
        }

        
        hasGameStarted = false;

		// Time.timeScale is global and survives a scene load, so it is reset here in case the game
		// ended while paused.
		Time.timeScale = 1;
		XPSettings.LastLevelLoaded = SceneManager.GetActiveScene().name;
		XPSettings.CurrentLevelToLoad = "Info";
		SceneManager.LoadScene("Loader");
	}

	bool helpOn;
	public void ToggleHelp()
	{
		if(helpOn){
            UIManager.Instance.DoHelp(false);
            helpOn = false;

		}else{
			UIManager.Instance.DoHelp(true);
			helpOn = true;
		}
	}



	public void CollectCoinsAndAddCash()
	{
        // Each collection adds 30 in the bought or unlocked version and 10 otherwise.
        if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1)
        {
            collectedMoney += 30;
        }else{collectedMoney += 10;}
	}

	public void QuitMac()
	{
		Application.Quit();
	}

	public void QuitMenu()
	{
        Time.timeScale = 1;
		XPSettings.CurrentLevelToLoad = "MenuChooseBike";
		Application.LoadLevel("Loader");
	}

    public int GetBestScore()
    {
        
        // Returns 0 when no best score has been saved yet, so the first finished game always sets
        // one.
        if (PlayerPrefs.HasKey(prefHighScoreName))
        {
            return PlayerPrefs.GetInt(prefHighScoreName);
        }else{return 0;}
    }

    public delegate void BellRang();
    public static event BellRang OnBellRang;
    
}
