/*
 * Fills a Text with the player name on the left side, otherwise the enemy name, adding the wave in
 * infinity mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SetNameText : MonoBehaviour {

	public bool isLeft = false;
	void Start () {
		if(isLeft) {
				GetComponent<Text>().text = Self08_GameInformation.PlayerName;
		} else if(Self08_GameInformation.IsInfinityMode){
			GetComponent<Text>().text = Self08_GameInformation.enemyName + " LV: " + Self08_GameInformation.Wave;
		}else {
			GetComponent<Text>().text = Self08_GameInformation.enemyName;
		}
	}
}
