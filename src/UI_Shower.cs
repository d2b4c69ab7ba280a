/*
 * Fills one Text or RawImage on this object from shared game information. Only the first set flag
 * counts, in the order name, lv, n, n2, s, markA, markB, version, exp. getCoins adds a coin
 * reward, stamps the collection time, announces it and refreshes; refreshN resets Ladder to 1 and
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shower : MonoBehaviour {
    public bool name,lv,n,s,markA,markB,exp,n2,version;
	// Use this for initialization
	void Start () {
        refresh();
	}
	public void refresh(){
		if(name){
				if (Self08_GameInformation.PlayerName != null) {
						GetComponent<Text> ().text = Self08_GameInformation.PlayerName;
				}
		} else if (lv) {
				GetComponent<Text> ().text = Self08_GameInformation.PlayerLevel.ToString ();
		} else if (n) {
				GetComponent<Text> ().text = Self08_GameInformation.CoinN.ToString ();
		} else if (n2) {
				GetComponent<Text> ().text = "LV : " + Self08_GameInformation.Ladder;
		} else if (s) {
				GetComponent<Text> ().text = string.Format ("{0:0,0}",Self08_GameInformation.CoinS) + "s";
		} else if(markA) {
			GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[Self08_GameInformation.playerMark[0]];
        }else if(markB) {
			GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[Self08_GameInformation.playerMark[1]];
        }else if(version) {
			GetComponent<Text>().text = "SYS-VER : MS." + Self08_GameInformation.Data.debug + Self08_GameInformation.Data.version;
        }else if(exp) {
            if(Self08_GameInformation.PlayerLevel != Self08_GameInformation.MaxLV){
				// The next level needs 500 + 500 × level EXP, so at level 3 the text reads like
				// "1200 / 2000"; at max level the text is left unchanged.
				GetComponent<Text>().text = Self08_GameInformation.PlayereEXP + " / " + (500 + (Self08_GameInformation.PlayerLevel * 500));
            }
            float percentEXP = ((float)Self08_GameInformation.PlayereEXP / (500 + (Self08_GameInformation.PlayerLevel * 500)) * 100f);
			foreach(Transform t in transform){
				// Each child's name must parse as an integer; each child stands for a 5% step. At
				// 42%, children 0 to 8 turn on, and at max level all of them do. Children are
				// never switched off here.
				if((int.Parse(t.name) * 5) <= percentEXP || Self08_GameInformation.PlayerLevel == Self08_GameInformation.MaxLV){
					t.gameObject.SetActive(true);
				}
			}
        }
	}
	public void getCoins(){
		// The reward is CoinN × 1000 + 30000, times 1.2 in the paid version: CoinN 2 gives 32000,
		// or 38400 paid.
		int basei = Self08_GameInformation.CoinN * 1000 + 30000;
		if (Self08_GameInformation.Data.payVersion) {
			basei = (int)(basei * 1.2f);
		}
		Self08_GameInformation.CoinS += basei;
		Self08_GameInformation.FCmonth =  (sbyte)System.DateTime.Now.Month;
		Self08_GameInformation.FCday = (sbyte)System.DateTime.Now.Day;
		Self08_GameInformation.FChour = (sbyte)System.DateTime.Now.Hour;
		Self08_GameInformation.FCminute = (sbyte)(System.DateTime.Now.Minute);
		if (Self08_GameInformation.IsEnglish) {
			Self08_GameInformation.Print.set_Text(" Recive " + basei + "s, next team will arrive in 20 minutes!");
		} else {
			Self08_GameInformation.Print.set_Text(" 收到 " + basei + "s,下個船隊將在20分鐘後抵達!");
		}
		refresh();
	}
	public void refreshN(){
		Self08_GameInformation.Ladder = 1;
		refresh();
	}
	// Update is called once per frame
	void Update () {

	}
}
