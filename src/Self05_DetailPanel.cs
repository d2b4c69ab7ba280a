/*
 * Shows the details of one weapon, chosen by ID. The preview under samplePanel is replaced with a
 * fresh copy of the weapon UI prefab, and the stat texts are filled from the turret, auto-turret
 * or aircraft component chosen by the preview's tag. For each kind, showerA switches the five
 * XPanel objects, and the three label texts are rewritten, so the same text fields hold different
 * stats per kind. A negative ID sets the stat texts to "N/A" and shows all panels. Wording is
 * English or Chinese according to IsEnglish.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class Self05_DetailPanel : MonoBehaviour {

	public GameObject samplePanel;
	public Text nameText;
	public Text detailText;
	public Text damegeText;
	public Text stableText;
	public Text timesText;
	public Text coolText;
	public Text explodeText;
	public GameObject[] XPanel;

	public Text VH_DRANGE;
	public Text DMG_AR;
	public Text COOL_HP;

	private GameObject showing;
	private string[] tempArray;
	private Common00_Turrets tempTurret;
	private Vector2 size = new Vector2(1.5f, 1.5f);
	private Vector2 size2 = new Vector2(2f, 2f);
	private Vector2 pos = new Vector2(0f, -5f);
	
	public void show_ID(int ID){

		// Destroy takes effect at the end of the frame, and clearing the field at once keeps the
		// old preview from being used again.
		Destroy(showing);
		showing = null;
		if (ID >= 0) {
			showing = (GameObject)Instantiate (Self08_GameInformation.Data.get_WeaponUI (ID), Vector2.zero, Quaternion.identity);
			showing.transform.SetParent (samplePanel.transform);
			showing.transform.localScale = size;
			showing.GetComponent<RectTransform> ().anchoredPosition = pos;
			tempArray = Regex.Split (Self08_GameInformation.Data.get_WeaponUI( ID).name, "_", RegexOptions.IgnoreCase);
			nameText.text = tempArray [1];
			// A preview that has an Image, or is an aircraft, hides the "UI"-tagged children of
			// samplePanel; any other preview shows them again.
			if (showing.GetComponent<UnityEngine.UI.Image> () || showing.tag == "Jetter") {
				foreach (Transform child in samplePanel.transform) {
					if (child.tag == "UI") {
						child.gameObject.SetActive (false);
					}
				}
			} else {
				foreach (Transform child in samplePanel.transform) {
					if( child.tag == "UI")
						child.gameObject.SetActive(true);
				}
			}
			
			if (showing.tag == "Turret") {
				tempTurret = showing.GetComponent<Common00_Turrets> ();
				timesText.text = "" + tempTurret.get_Times ();
				// Stability prints 100 minus V and 100 minus twice H, each cast to int first. V
				// 20.6 and H 12.7 give "80% / 76%".
				stableText.text = "" + (100 - (int)tempTurret.get_V ()) + "% / " + (100 - (int)tempTurret.get_H ()*2) + "%";
				coolText.text = "" + tempTurret.get_CD (); 
				if (tempTurret.type == 1) { //MG
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "MachineGun(S)" : "機槍";
				}else if( tempTurret.type == 2){    //MGL
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "MachineGun(L)" : "機砲";
				}else if( tempTurret.type == 3){	//MT
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "NavalArtillery" : "主砲";
				}else if( tempTurret.type == 4){				//MTQ
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "NavalArtillery(QF)" : "快砲";
				}else if( tempTurret.type == 5){				//MSML
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "Launcher(S)" : "發射器";
				}else if( tempTurret.type == 6){				//MSL
					showerA (false, true, false, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "Launcher(L)" : "大型發射器";
				}else if( tempTurret.type == 7){				//Torpedo
					showerA (false, false, true, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "Torpedo" : "魚雷發射器";
				}else if( tempTurret.type == 8){				//Barrier
					showerA (true, true, true, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "Shield" : "護盾";
				}else if( tempTurret.type == 9){				//Depth
					showerA (true, false, true, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "DepthCharge" : "深水炸彈";
				}else if( tempTurret.type == 10){				//spa
					showerA (true, false, true, false, false);
					detailText.text = Self08_GameInformation.IsEnglish? "SuperWeapon" : "超級武器";
				}else if( tempTurret.type == 11){				//Mine
					showerA (false, false, true, true, true);
					detailText.text = Self08_GameInformation.IsEnglish? "NavalMine" : "水雷";
				}
				else{
					showerA (false, true, false, true, true);
					Debug.Log("ERR SHOW!");
				}
				
				damegeText.text = tempTurret.sloted.GetComponent<Common01_Projectile>().get_Damage();
				explodeText.text = tempTurret.sloted.GetComponent<Common01_Projectile> ().get_Range ();
				DMG_AR.text = Self08_GameInformation.IsEnglish? "Damage/Week :" : "傷害/弱點 :";
				VH_DRANGE.text = Self08_GameInformation.IsEnglish? "StabilityV/H :" : "穩定度V/H :";
				COOL_HP.text = Self08_GameInformation.IsEnglish? "Cool Down：" : "冷卻時間 :";
				
			}else if (showing.tag == "AutoTurret") {
				Common06_AutoTurrets autoTurret = showing.GetComponent<Common06_AutoTurrets>();
				showerA (true, true, true, false, true);
				if (autoTurret.flack) {
					detailText.text = Self08_GameInformation.IsEnglish? "AA MachineGun" : "防空機砲";
				}else{
					detailText.text = Self08_GameInformation.IsEnglish? "AA Missile" : "防空飛彈";
				}
				damegeText.text = autoTurret.sloted.GetComponent<Common07_Missile>().get_Damage ();
				timesText.text = "" + autoTurret.times;
				stableText.text = "" + showing.GetComponent<CircleCollider2D>().radius;
				coolText.text = "" + autoTurret.get_CD (); 
				explodeText.text = "" + autoTurret.sloted.GetComponent<Common07_Missile>().explodeRange; 
				DMG_AR.text = Self08_GameInformation.IsEnglish? "Damage/Week :" : "傷害/弱點 :";
				VH_DRANGE.text = Self08_GameInformation.IsEnglish? "DefenseRange :" : "防禦範圍 :";
				COOL_HP.text = Self08_GameInformation.IsEnglish? "Cool Down：" : "冷卻時間 :";
			}else if(showing.tag == "Jetter"){
				// Aircraft previews are drawn larger, and every non-"UI" grandchild is moved onto
				// its parent's anchor point.
				showing.transform.localScale = size2;
				tempTurret = showing.GetComponent<Common00_Turrets> ();
				foreach( Transform child1 in tempTurret.transform){
					foreach( Transform child2 in child1.transform){
						if( child2.tag != "UI"){
							child2.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
						}
					}
				}

				showerA (false, true, false, true, true);
				// For aircraft, coolText holds armor and stableText holds speed, matching the
				// relabelled COOL_HP and VH_DRANGE.
				coolText.text = tempTurret.sloted.GetComponent<Common08_HealthPointObj>().get_HP (); 
				stableText.text = tempTurret.sloted.GetComponent<Common05_Plane>().get_Speed (); 
				damegeText.text = tempTurret.sloted.GetComponent<Common05_Plane>().get_Damage ();
				explodeText.text = tempTurret.sloted.GetComponent<Common05_Plane>().get_Range ();
				timesText.text = tempTurret.sloted.GetComponent<Common05_Plane>().get_Times ();
				detailText.text = Self08_GameInformation.IsEnglish? "Aircraft" : "艦載機";
				DMG_AR.text = Self08_GameInformation.IsEnglish? "Damage/Week :" : "傷害/弱點 :";
				VH_DRANGE.text = Self08_GameInformation.IsEnglish? "Speed :" : "速度 :";
				COOL_HP.text = Self08_GameInformation.IsEnglish? "Armor :" : "裝甲 :";
			}
		} else {
			// No preview remains; the three label texts keep whatever the last weapon set.
			nameText.text = "N/A";
			detailText.text = "N/A";
			damegeText.text = "N/A";
			stableText.text = "N/A";
			timesText.text = "N/A";
			coolText.text = "N/A";
			explodeText.text = "N/A";
			showerA (true, true, true, true, true);
			
		}

	}

	/// <summary>
	/// Each flag sets one XPanel entry active, in order a to e, so XPanel needs at least five
	/// entries. Type 10, for example, hides the fourth and fifth.
	/// </summary>
	private void showerA(bool a, bool b, bool c, bool d, bool e){

		XPanel [0].SetActive(a);
		XPanel [1].SetActive(b);
		XPanel [2].SetActive(c);
		XPanel [3].SetActive(d);
		XPanel [4].SetActive(e);

	}
}
