/*
 * Shows the player name plus the device identifier's first nine upper-cased characters, grouped
 * 3-4-2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Log : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string s = SystemInfo.deviceUniqueIdentifier.ToUpper();
		GetComponent<Text> ().text = "ID : " + Self08_GameInformation.PlayerName + " / Ver : "+ s[0]+s[1]+s[2] + "-" +s[3]+s[4]+s[5]+s[6] + "-" + s[7]+s[8];
	}
}
