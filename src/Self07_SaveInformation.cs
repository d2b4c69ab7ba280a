/*
 * Copies coins, stage level and player name from Self08_GameInformation into PlayerPrefs under
 * fixed keys.
 */
using UnityEngine;

public class Self07_SaveInformation
{
	public static void SaveAllInformation()
	{
		PlayerPrefs.SetInt ("COINS", Self08_GameInformation.CoinS);
		PlayerPrefs.SetInt ("STAGELEVEL", Self08_GameInformation.StageLevel);
		PlayerPrefs.SetString ("PLAYERNAME",Self08_GameInformation.PlayerName);
		Debug.Log ("SaveAll");
	}
}
