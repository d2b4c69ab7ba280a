/*
 * Holds a ship's data: ID, name, size and supply are read from the GameObject's name split on "_".
 * In scene index 0, Start fills Self08_GameInformation tables with cost, type, name and stage. In
 * any other scene it instead creates turret UI for the equipped weapon set. WeaponSlots holds
 * several sets, each WeaponPos.Length long, and ShipEQ picks which set is used. Fire orders are
 * relayed to other peers by turret index over RPC.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class Con01_Ship : MonoBehaviour {

	// Each ships' weaponList
	public string Cname;
	public int[] WeaponSlots;
	public Vector3[] WeaponPos;
	public int strength;
	public sbyte type;
	public int rank;
	public int getStage;
	private int TypeNum;
	private int xSize,ySize,supply,ID;
	private string typer = string.Empty;
	private string shipName = "ship";
	private GameObject[] turretData;

	void Awake () {
		// The name is expected as "ID_name_x_y_supply". Example: "12_Cruiser_3_1_400" gives ID 12,
		// size 3x1 and supply 400. Objects tagged "CD" have no supply part.
		string[] nameChange = Regex.Split (name, "_",RegexOptions.IgnoreCase);
		ID = int.Parse (nameChange [0]);
		shipName = nameChange [1];
		xSize = int.Parse (nameChange [2]);
		ySize = int.Parse (nameChange [3]);
		if (tag != "CD") {
			supply = int.Parse (nameChange [4]); 
		}
		if (Application.loadedLevel == 0) {
			try {
				// This is the number of sets minus one: 12 slots over 4 positions gives 2, so
				// typer becomes "11". An empty or missing array ends in the catch instead.
				TypeNum = WeaponSlots.Length / WeaponPos.Length - 1;
				for (int i = 0;i < TypeNum;i ++){
					typer += "1";
				}
			} catch {
				Debug.Log (ID+"WP Assign failed");
			}
		}
	}

	void Start () {
		if (Application.loadedLevel != 0) {
			turretData = new GameObject[WeaponPos.Length];
			GameObject temp;
			RectTransform tempR;
			// Player2 always uses the first set. Otherwise the offset is ShipEQ[ID] times the
			// position count: set 2 with 4 positions reads slots 8 to 11.
			int temps = (tag == "Player2")? 0:Self08_GameInformation.ShipEQ[ID]*WeaponPos.Length;
			for (int i = 0; i+temps < temps+WeaponPos.Length; i++) {
				temp = Instantiate (Self08_GameInformation.Data.get_WeaponUI(WeaponSlots[i+temps]));
				temp.transform.SetParent (transform);
				temp.transform.localScale = Vector3.one;
				tempR = temp.GetComponent<RectTransform>();
				tempR.anchoredPosition = WeaponPos[i];
				// rotation.z is a quaternion component, not an angle. At 0 degrees it is 0 and
				// adds nothing, at 90 degrees it is about 0.707 and adds 90, and at 180 degrees it
				// is 1 and adds 180.
				if ((transform.rotation.z) < 0.5f){
					tempR.Rotate (new Vector3(0,0,WeaponPos[i].z));
				}else if((transform.rotation.z) > 0.5f && (transform.rotation.z) < 1){
					tempR.Rotate (new Vector3(0,0,WeaponPos[i].z+90));
				}else{
					tempR.Rotate (new Vector3(0,0,WeaponPos[i].z+180));
				}
				turretData[i] = tempR.gameObject;
			}
			// A negative tempEQ means no pending equipment change.
			if (Self08_GameInformation.tempEQ >= 0) {
				Self08_GameInformation.ShipEQ[ID] = Self08_GameInformation.tempEQ; // for only this scene operator
			}
		} else {
			Self08_GameInformation.ShipEQInfo[ID] = typer;
			// Example: strength 5, rank 1 gives (8000 + 6000 + 6000) × 1.25 = 25000.
			Self08_GameInformation.ShipCost[ID] = (int)((8000f + 1200*strength*(0.8f+rank*0.2f)+rank*6000)*Mathf.Pow(1.25f,rank));
			Self08_GameInformation.ShipType[ID] = type;
			Self08_GameInformation.ShipName[ID] = shipName;
			// A positive getStage goes to ShipStage, a negative one goes to DropStage as its
			// absolute value, and zero clears both.
			if (getStage > 0){
				Self08_GameInformation.ShipStage[ID]= getStage;
				Self08_GameInformation.DropStage[ID]= 0;
			}else if(getStage < 0){
				Self08_GameInformation.ShipStage[ID]= 0;
				Self08_GameInformation.DropStage[ID]= -getStage;
			}else{
				Self08_GameInformation.ShipStage[ID]= 0;
				Self08_GameInformation.DropStage[ID]= 0;
			}
		}
	}

	public int get_Rank(){
		return rank;
	}

	public string get_Name(){
		return shipName;
	}

	public int get_SUP(){
		return supply;
	}

	public int get_ID(){
		return ID;
	}
	
	public int get_xsize(){
		return xSize;
	}

	public int get_ysize(){
		return ySize;
	}

	public int get_size(){
		return (xSize * ySize);
	}

	public int[] get_Slots(){
		// Returns a copy of the equipped set only.
		int[] temp = new int[WeaponPos.Length];
		for (int i = 0; i < temp.Length; i++) {
			temp[i] = WeaponSlots[Self08_GameInformation.ShipEQ[ID]*WeaponPos.Length+i];
		}
		return temp;
	}

	public int get_Slotsize(){
		return WeaponSlots.Length;
	}

	/// <summary>
	/// The parameter hides the ID field and indexes WeaponSlots directly.
	/// </summary>
	public int get_Slot(int ID){
		return WeaponSlots [ID];
	}

	/* For online */
	public void online_Fire(float dAngle, float dRange, GameObject obj){
		// Sends the turret's index rather than the object. Receivers scale dRange by their own
		// ScaleOff.
		GetComponent<NetworkView> ().RPC ("OrderFire", RPCMode.Others, dAngle, dRange, get_TurretID (obj));
	} 

	[RPC]
	private void OrderFire (float dAngle, float dRange, int ID){
		// Drops orders whose index does not match a turret here.
		if (!is_TurretID (ID)) {
			return;
		}
		turretData [ID].GetComponent<Common00_Turrets> ().Fire (dAngle, dRange * Self08_GameInformation.ScaleOff, false);
	}

	public void online_Fire2(float dAngle, GameObject obj){
		GetComponent<NetworkView> ().RPC ("OrderFire2", RPCMode.Others, dAngle, get_TurretID (obj));
	} 
	
	[RPC]
	private void OrderFire2 (float dAngle, int ID){
		if (!is_TurretID (ID)) {
			return;
		}
		turretData [ID].GetComponent<Common00_Turrets> ().Fire (dAngle, false);
	}

	private bool is_TurretID(int id){
		return turretData != null && id >= 0 && id < turretData.Length && turretData [id] != null;
	}

	private int get_TurretID(GameObject obj){
		int i = 0;
		for (i = 0; i < turretData.Length; i++) {
			if (turretData[i] == obj){
				return i;
			}
		}
		// When obj is not found, this returns turretData.Length, which is_TurretID rejects on the
		// receiving side.
		return i;
	}
}
