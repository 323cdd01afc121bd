using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs keys and thresholds for the timed nags: prizes, ads and reward videos. Times are wall
/// clock, so they span runs of the app.
/// </summary>
public static class XPTimeNagging
{
	public static string PLAYER_LAST_OFFERED_PRIZE = "PLAYER_LAST_OFFERED_PRIZE";
	public static string PLAYER_TIMES_HAD_PRIZE = "PLAYER_TIMES_HAD_PRIZE";
	public static string PLAYER_FIRST_LOADED_APP = "PLAYER_FIRST_LOADED_APP";
	public static string PLAYER_LAST_WATCHED_INTERSTITIAL = "PLAYER_LAST_WATCHED_INTERSTITIAL";
	public static string PLAYER_LAST_WATCHED_REWARD_VIDEO = "PLAYER_LAST_WATCHED_REWARD_VIDEO";

	public static double minPrizeTimeInSeconds = 5 * 60;
	public static int timesHadPrizeBeforeAskReview = 3;
	public static double timeBeforeShowingAdsForFirstUserInSeconds = 3 * 60;
	public static double minInterstitialTimeInSeconds = 2 * 60;
	public static int rewardVidCount = 1;
	static double minRewardVideoTimeInSeconds = 10 * 60;

	/// <summary>
	/// The time is kept under its own key, so a key that also holds a count (PLAYER_TIMES_HAD_PRIZE)
	/// keeps its count.
	/// </summary>
	static string TimeKey(string key)
	{
		return key + "_TIME";
	}

	public static void SetNewTimeReset(string key)
	{
		PlayerPrefs.SetString(TimeKey(key), DateTime.UtcNow.Ticks.ToString());
	}

	/// <summary>
	/// Seconds since the time recorded for the key. With no record yet it returns -1 and starts one,
	/// so the time counts from the first call.
	/// </summary>
	public static double GetTimeSinceLastAction(string key)
	{
		if (!PlayerPrefs.HasKey(TimeKey(key)))
		{
			SetNewTimeReset(key);
			return -1;
		}
		var recorded = new DateTime(long.Parse(PlayerPrefs.GetString(TimeKey(key))), DateTimeKind.Utc);
		return (DateTime.UtcNow - recorded).TotalSeconds;
	}

	/// <summary>
	/// Seconds left until a reward video may be offered again; zero or less means it may.
	/// </summary>
	public static double GetTimeTillNextRewardVid()
	{
		if (!PlayerPrefs.HasKey(TimeKey(PLAYER_LAST_WATCHED_REWARD_VIDEO)))
		{
			return 0;
		}
		return minRewardVideoTimeInSeconds - GetTimeSinceLastAction(PLAYER_LAST_WATCHED_REWARD_VIDEO);
	}

	public static string TimeInHoursMinsSeconds(double seconds)
	{
		var time = TimeSpan.FromSeconds(Math.Ceiling(seconds));
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
	}
}
