/*
 * Holds the HUD, pause, help and game-over panels behind a static Instance that Awake sets, so the
 * last UIManager to wake is the one others reach. ShowGameOver runs a timed sequence: show the
 * score, after one second work out the cash, show it and add it to the player's money, then after
 * two more seconds show the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public static UIManager Instance;

    public GameObject hudPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject gameStartPanel;
    public GameObject gameOverButtons;
    public GameObject helpTipsPanel;
    public GameObject boardButton;

    public Text infoLabel;
    public Text scoreLabelGameOver;
    public Text cashLabelGameOver;

    void Awake()
    {
        Instance = this;
    }

    public void ShowPause()
    {
        pausePanel.SetActive(true);
    }

    public void ShowHud()
    {
        hudPanel.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void ShowInfo(string text)
    {
        infoLabel.text = text;
        // Each call starts its own timer, so the label is cleared 3 seconds after the earliest
        // pending call, even if newer text has replaced it since.
        StartCoroutine("HideInfo");
    }

    IEnumerator HideInfo()
    {
        yield return new WaitForSeconds(3f);
        infoLabel.text = "";
    }

    public void HideHud()
    {
        hudPanel.SetActive(false);
    }

    public void ShowGameOver(float score)
    {
        // Started by name so the float score passes through StartCoroutine's object argument.
        StartCoroutine("iShowGameOver", score);
    }

    public void DoHelp(bool on)
    {
        if (on)
        {
            helpTipsPanel.SetActive(true);
        }
        else
        {
            helpTipsPanel.SetActive(false);
        }
    }

    IEnumerator iShowGameOver(float score)
    {
        HideHud();
        gameOverPanel.SetActive(true);
        scoreLabelGameOver.text = "Score : " + score.ToString("n0");

        // Wall-clock waits, unaffected by Time.timeScale, so the sequence still moves on while the
        // game is paused.
        System.DateTime timeToShowNextElement = System.DateTime.Now.AddSeconds(1);


        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }

        // Score converts at 1/20, or 1/5 when bought or unlocked, and Convert rounds half to even:
        // 1250 gives 62 normally and 250 when unlocked.
        int amount = System.Convert.ToInt32(score / 20f);

        if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1)
        {
            amount = System.Convert.ToInt32(score / 5f);
        }

        amount += GameManager.Instance.collectedMoney;

        cashLabelGameOver.text = "Money : $" + amount.ToString("n0");

        // Added once per sequence, so a second ShowGameOver call pays out again.
        ConfigurationDirector.Player.Money += amount;

        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);

        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return null;
        }
        gameOverButtons.SetActive(true);
    }

}
