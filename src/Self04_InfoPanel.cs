/*
 * Fills five weapon panels with the short names and IDs of a ship's slotted weapons. The overload
 * without a ship resets every panel to "--" with ID -1.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class Self04_InfoPanel : MonoBehaviour {
	public GameObject[] weaponPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	public void show_Info (GameObject ship) {

		string[] temp;
		Con01_Ship conShip = ship.GetComponent<Con01_Ship> ();
		int[] slots = conShip.get_Slots ();
		string show;

		for (int i = 0; i < 5; i++) {
			if(i < slots.Length){
				// Shows the second "_"-separated part of the weapon UI prefab's name. Panels past
				// the ship's slot count show "--" and ID -1.
				temp = Regex.Split(Self08_GameInformation.Data.get_WeaponUI(slots[i]).name, "_", RegexOptions.IgnoreCase);
				show = temp[1];
				weaponPanel[i].GetComponent<UI_Button>().set_Text(show);
				weaponPanel[i].GetComponent<UI06_Buttontoucher>().set_ID( slots[i] );
				
			}
			else{
				weaponPanel[i].GetComponent<UI_Button>().set_Text("--");
				weaponPanel[i].GetComponent<UI06_Buttontoucher>().set_ID( -1 );
			}

		}
		
	}
	public void show_Info () {
		for (int i = 0; i < weaponPanel.Length; i++) {
			weaponPanel[i].GetComponent<UI_Button>().set_Text("--");
			weaponPanel[i].GetComponent<UI06_Buttontoucher>().set_ID( -1 );
		}	
	}
}
