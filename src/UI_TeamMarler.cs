/*
 * Sets this RawImage's texture once at start to a team mark looked up through get_Mark. isEnemy
 * picks enemyMark over playerMark, and isA picks index 0 over index 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TeamMarler : MonoBehaviour {
    public bool isEnemy = false, isA = false;
	// Use this for initialization
	void Start () {
        if(!isEnemy){
            if(isA)
                GetComponent<RawImage>().texture = Self08_GameInformation.Data.get_Mark(Self08_GameInformation.playerMark[0]);
            else
                GetComponent<RawImage>().texture = Self08_GameInformation.Data.get_Mark(Self08_GameInformation.playerMark[1]);
        }else{
            if(isA)
                GetComponent<RawImage>().texture = Self08_GameInformation.Data.get_Mark(Self08_GameInformation.enemyMark[0]);
            else
                GetComponent<RawImage>().texture = Self08_GameInformation.Data.get_Mark(Self08_GameInformation.enemyMark[1]);
        }
	}
}
