/*
 * Shows the stored games-played count on the attached Text, re-reading PlayerPrefs every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPTimesPlayedGame : MonoBehaviour
{
    public static string TIMES_PLAYED_PREFS = "TIMES_PLAYED";
    Text info;

    void Start()
    {
        info = GetComponent<Text>();
    }

    void Update()
    {
        info.text = "Games Played : " + PlayerPrefs.GetInt(TIMES_PLAYED_PREFS);
    }
}
