/*
 * Runs a once-per-second countdown into a Text label and ends the game through GameManager when it
 * runs out. A stored "Time" preference of 1 skips the countdown entirely, so the game never times
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CountDown : MonoBehaviour {

    public static int time;

	Text timeLabel;

    IEnumerator Start () 
    {
		if(PlayerPrefs.GetInt("Time")==1){
            yield break;
        }
        if(Debug.isDebugBuild){
            time = 5;
        }else{
            time = 75;
        }


        timeLabel = GetComponent<Text>();

        // The loop also shows zero. From 75 the label reads 75 down to 0, and GameOver runs after
        // 76 waits of one second.
        while (time > -1)
        {
            timeLabel.text =  "Time : " + time;
            time--;

            yield return new WaitForSeconds(1);
        }

        GameManager.Instance.GameOver();
    

    }

	public void StartClock(){

    }

}
