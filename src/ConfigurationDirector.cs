using UnityEngine;

/// <summary>
/// The player's data that lasts from run to run. Money is kept in PlayerPrefs; a new player starts
/// with XPSettings.CurrentCash.
/// </summary>
public static class ConfigurationDirector
{
	public static class Player
	{
		const string PLAYER_MONEY = "PLAYER_MONEY";

		public static int Money
		{
			get { return PlayerPrefs.GetInt(PLAYER_MONEY, XPSettings.CurrentCash); }
			set { PlayerPrefs.SetInt(PLAYER_MONEY, value); }
		}
	}
}
