/*
 * Copies coins, stage level and player name from PlayerPrefs into Self08_GameInformation's static
 * fields, then logs them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Self09_LoadInformation 
{
	public static void LoadAllInformation()
	{
		//load game info
		Self08_GameInformation.CoinS = PlayerPrefs.GetInt("COINS");
		Self08_GameInformation.StageLevel = PlayerPrefs.GetInt("STAGELEVEL");
		Self08_GameInformation.PlayerName = PlayerPrefs.GetString("PLAYERNAME");
		Debug.Log(Self08_GameInformation.PlayerName + "/" + Self08_GameInformation.CoinS + "/" + Self08_GameInformation.StageLevel);
	}
}
