/*
 * Holds a single PlayerPrefs key name as a static string.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;

public static class XPTimeManager
{
#pragma warning disable 0414
    public static string PLAYER_LAST_OPENED_APP  =   "PLAYER_LAST_OPENED_APP";
#pragma warning restore 0414
}
