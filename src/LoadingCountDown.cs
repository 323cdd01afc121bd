/*
 * Runs on the loading screen. If enough time has passed since the last prize offer, Start shows
 * the prize panel, awards a random amount from amountsForPrize and records the prize in
 * PlayerPrefs and XPTimeNagging. Otherwise it waits a second and loads
 * XPSettings.CurrentLevelToLoad, and ButtonPressedLoad loads that same level on demand.
 */
using System.Collections;
using System.Collections.Generic;
using DoozyUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingCountDown : MonoBehaviour {
    private int timer = 4;

    public GameObject upgradePanel;
    public GameObject prizePanel;
    public GameObject adsPanel;
    public int[] amountsForPrize;
    public Text prizeText;
    private bool showPrize;

    private IEnumerator Start() {
        // The comparison is strict, so a gap exactly equal to minPrizeTimeInSeconds gives no
        // prize.
        if (XPTimeNagging.GetTimeSinceLastAction(XPTimeNagging.PLAYER_LAST_OFFERED_PRIZE)
            > XPTimeNagging.minPrizeTimeInSeconds) {
            showPrize = true;
        }

        if (showPrize) {
            yield return new WaitForSeconds(1);
            prizePanel.SetActive(true);
            yield return new WaitForSeconds(1);
            // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1
            // can be picked, and an empty array throws here.
            var prizeAmount = amountsForPrize[Random.Range(0, amountsForPrize.Length)];
            prizeText.text = "$" + prizeAmount;
            prizeText.GetComponent<TW_MultiStrings_RandomText>().ORIGINAL_TEXT = prizeText.text;
            prizeText.GetComponent<TW_MultiStrings_RandomText>().StartTypewriter();
            ConfigurationDirector.Player.Money += prizeAmount;
            // GetInt returns 0 for a missing key, so the first prize makes the count 1.
            var prizeCountInt = PlayerPrefs.GetInt(XPTimeNagging.PLAYER_TIMES_HAD_PRIZE);
            prizeCountInt++;
            PlayerPrefs.SetInt(XPTimeNagging.PLAYER_TIMES_HAD_PRIZE, prizeCountInt);
            XPTimeNagging.SetNewTimeReset(XPTimeNagging.PLAYER_TIMES_HAD_PRIZE);
            XPTimeNagging.SetNewTimeReset(XPTimeNagging.PLAYER_LAST_OFFERED_PRIZE);
            if (prizeCountInt >= XPTimeNagging.timesHadPrizeBeforeAskReview) {
                print("ASK FOR REVIEW");
            }
        }
        else {
            yield return new WaitForSeconds(1);
            if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1) {
                SceneManager.LoadScene(XPSettings.CurrentLevelToLoad);
            }
            else {
                SceneManager.LoadScene(XPSettings.CurrentLevelToLoad);
            }
        }
    }

    public void ButtonPressedLoad() {
        SceneManager.LoadScene(XPSettings.CurrentLevelToLoad);
    }
    
}
