/*
 * Runs the game-over sequence. The coroutine counts the score up with a beep, converts the score
 * to money plus GameManager.lastMoney and credits the player. It then opens the reward panel, or
 * shows an advert half the time before revealing the game-over buttons. rewardVidWaitCount is
 * static, so it persists across scenes, and it gates the reward panel together with
 * XPTimeNagging's cooldown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XPInfoScreen : MonoBehaviour {

    public bool showGameOverOnStart;
    public GameObject hudPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject gameStartPanel;
    public GameObject gameOverButtons;

    public GameObject rewardPanel;
   

    public GameObject helpTipsPanel;
    public GameObject boardButton;
   
    public Text infoLabel;
    
    public Text scoreLabelGameOver;
    public Text cashLabelGameOver;
    
    public AudioSource audioBeep;
    public AudioSource audioCash;

    public static int rewardVidWaitCount;
    
    // Use this for initialization
    void Start () {
      
        if (showGameOverOnStart)
            ShowGameOver(GameManager.lastScore);
    }

    public void ShowGameOver(float score)
    {
        StartCoroutine("iShowGameOver", score);
    }
    
    public void IncreaseRewardVidWaitCount()
    {
        rewardVidWaitCount++;
    }

    public void ResetRewardVidWaitCount()
    {
        rewardVidWaitCount = 0;
    }
    
    public static int showAd;
    

    public void LoadMenu()
    {
        XPSettings.CurrentLevelToLoad = "MenuChooseBike";
        SceneManager.LoadScene(XPSettings.CurrentLevelToLoad);
    }
    IEnumerator iShowGameOver(float score)
    {
        gameOverPanel.SetActive(true);
        var i = 0;
        print("DO IT");
        float yieldTime = 1f;
      
        // Each step waits 4/score and adds 10, so the count takes about 0.4 s plus frame time:
        // score 200 waits 0.02 s over 21 steps. A score of 0 keeps 1 s and one step.
        if(score>0)
        yieldTime = 4f / score;
        while (i <= score)
        {
           if (!audioBeep.isPlaying)
            {
                audioBeep.Play();
            }
           scoreLabelGameOver.text = "Score : " + i.ToString("n0");
            yield return new WaitForSeconds(yieldTime);
            i += 10;
        }
     
     

        // The loop stops on the last multiple of 10 not above the score, so this shows the exact
        // value.
        scoreLabelGameOver.text = "Score : " + score.ToString("n0");

        // Waiting on DateTime.Now instead of WaitForSeconds makes this pause run in real time even
        // when Time.timeScale is 0.
        DateTime timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
	        yield return null;
        }
        
        print("do money");
     
        // Convert.ToInt32 rounds ties to even: score 250 gives 12.5, which becomes 12, while the
        // paid rate below gives 50.
        int money = Convert.ToInt32(score/20);
        print("money " + money);
        if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1)
        {
            money = Convert.ToInt32(score / 5);
        }

        money += GameManager.lastMoney;
       if (!audioCash.isPlaying)
       {
           audioCash.Play();
       }
       cashLabelGameOver.text = "Money : $" + money.ToString("n0");
      
        ConfigurationDirector.Player.Money += money;

        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
	        yield return null;
        }
        var waitTime = XPTimeNagging.GetTimeTillNextRewardVid();
       
        
        print("time till reward" + waitTime);
        if (waitTime <= 0 && rewardVidWaitCount >= XPTimeNagging.rewardVidCount)
        {
             rewardPanel.SetActive(true);
        }
        else
            
        {
            // Range with ints excludes 2, so chance is 0 or 1 with equal odds.
            int chance = UnityEngine.Random.Range(0, 2);
            print("chance" + chance);

            if (chance == 1)
            {
              
                infoLabel.gameObject.SetActive(true);
                yield return new WaitForSeconds(1);
              
                
                UnityAds.ShowAdvertNow();
                yield return new WaitForSeconds(1);
            
            
            }
            
            gameOverButtons.SetActive(true);
           
          
           
        }
       



    }
}
