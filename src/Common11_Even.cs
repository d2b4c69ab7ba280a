/*
 * When scene index 1 starts, it shows the ad banner and copies the ship, item and HP bar
 * references from Self08_GameInformation.Data into static fields. Every ship whose Con01_Ship rank
 * is above 1 gets shipLV -2. A debug value above 100 sets the stage level to 100, coins to
 * 1,000,000 and the ladder to 110.
 */
using UnityEngine;

public class Common11_Even : MonoBehaviour {

	void Start () {
		if(Application.loadedLevel == 1){
			Self08_GameInformation.Data.GetComponent<AdBanner>().ShowBanner();
			Self08_GameInformation.ShipSet = Self08_GameInformation.Data.get_ShipSet();
			Self08_GameInformation.ItemSet = Self08_GameInformation.Data.D_ItemUI;
			Self08_GameInformation.HPBar = Self08_GameInformation.Data.HPBar;
			Self08_GameInformation.HPTGTBar = Self08_GameInformation.Data.HPTGTBar;
			for (int i = 0; i < Self08_GameInformation.Data.D_Ship.Length; i++) {
				if (Self08_GameInformation.Data.D_Ship[i].GetComponent<Con01_Ship>().rank > 1) {
					Self08_GameInformation.shipLV[i] = -2;
				}
			}
			if (Self08_GameInformation.Data.debug > 100) {
				Self08_GameInformation.StageLevel = 100;
				Self08_GameInformation.CoinS = 1000000;
				Self08_GameInformation.Ladder = 110;
			}
			
		}
		
	}
	

}
