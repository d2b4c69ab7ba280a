/*
 * A ship-selection button that spawns a draggable preview of a ship prefab over the placement
 * panel and shows that ship's info. The placement position, info panel and current preview are
 * static fields shared by every button. Only the controllerMode instance fills them, in Awake and
 * Start, so the other buttons depend on it having run. Each create destroys the previous preview,
 * so only one preview exists at a time.
 */
using UnityEngine;

public class UI00_Ship_Button : MonoBehaviour {
	
	//public
	public bool controllerMode;
	
	
	private GameObject ship;
	private GameObject image;
	private string shipName;
	private int cost;
	private int xSize;
	private int ySize;
	
	
	private static Self04_InfoPanel S_S4IP;
	private static Vector2 S_PlaceVec;
	private static Vector2 S_Pivot;
	private static float S_BlockSize;
	/// <summary>
	/// Offset for even-sized ships so they line up with grid cells: with a 40-unit block, a 2x3
	/// ship gets (-20, 0) and a 2x2 ship gets (-20, -20).
	/// </summary>
	private static Vector2 S_CreateOff = Vector2.zero;
	private static GameObject S_IsShowing = null;
	private static GameObject S_IsUsing = null;
	
	void Awake () {
		if(controllerMode){
			S_S4IP = GameObject.Find("InforPanel").GetComponent<Self04_InfoPanel>();
		}
	}
	
	void Start () {
		if(controllerMode){
			S_Pivot = new Vector2 ( Screen.width / 2, Screen.height / 2 );
			S_BlockSize = GameObject.Find("BoardPanel").GetComponent<Self00_BoardInitial>().get_blockLength() * Self08_GameInformation.ScaleOff;
			S_PlaceVec = GameObject.Find("PlacePanel").GetComponent<RectTransform>().anchoredPosition * Self08_GameInformation.ScaleOff + S_Pivot;
		}
	}
	
	public void set (int ID, int x, int y, int supply) {
		foreach(Transform tempTransform in transform){
			if(tempTransform.tag == "Image"){
				image = tempTransform.gameObject;
				break;
			}
		}
		xSize = x;
		ySize = y;
		ship = Self08_GameInformation.ShipSet[ID];
		cost = supply;
	}
	
	public void create () {
		if(S_IsUsing){
			Destroy (S_IsUsing);
		}
			
		// A controllerMode button skips this step and respawns whichever ship and offset the last
		// regular button stored.
		if(!controllerMode){
			S_IsShowing = ship;
			
			S_CreateOff = Vector2.zero;
			if(xSize % 2 == 0){
				S_CreateOff -= new Vector2(S_BlockSize / 2, 0);
			}
			if(ySize % 2 == 0){
				S_CreateOff -= new Vector2(0, S_BlockSize / 2);
			}
		}
		S_IsUsing = Instantiate(S_IsShowing, (S_PlaceVec + S_CreateOff), Quaternion.identity) as GameObject;
		S_IsUsing.GetComponent<Con00_DragShape>().enabled = true;
		S_IsUsing.GetComponent<NetworkView>().enabled = false;
		S_IsUsing.transform.SetParent(GameObject.Find("ShipSet").transform);
		S_IsUsing.transform.localScale = Vector3.one;
		S_S4IP.show_Info (S_IsUsing);
	}
	
	/// <summary>
	/// Places a ship directly, reading its sizes from the third and fourth underscore-separated
	/// parts of the prefab name, so a name like A_B_3_2 gives a 3 by 2 ship.
	/// </summary>
	public void create (int ID) {
		//xSize
		string[] tempString = System.Text.RegularExpressions.Regex.Split(Self08_GameInformation.ShipSet[ID].name,"_", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		xSize = int.Parse(tempString[2]);
		ySize = int.Parse(tempString[3]);
		//destory
		if(S_IsUsing){
			Destroy (S_IsUsing);
		}
		//create, move
		S_IsShowing = Self08_GameInformation.ShipSet[ID];
			
		S_CreateOff = Vector2.zero;
		if(xSize % 2 == 0){
			S_CreateOff -= new Vector2(S_BlockSize / 2, 0);
		}
		if(ySize % 2 == 0){
			S_CreateOff -= new Vector2(0, S_BlockSize / 2);
		}
		
		S_IsUsing = Instantiate(S_IsShowing, (S_PlaceVec + S_CreateOff), Quaternion.identity) as GameObject;
		S_IsUsing.GetComponent<Con00_DragShape>().enabled = true;
		S_IsUsing.GetComponent<NetworkView>().enabled = false;
		S_IsUsing.transform.SetParent(GameObject.Find("ShipSet").transform);
		S_IsUsing.transform.localScale = Vector3.one;
		S_IsUsing.GetComponent<Con00_DragShape>().auto_place (xSize, ySize);
		// Clearing the reference stops the next create from destroying this auto-placed ship.
		S_IsUsing = null;
	}
	
	public int get_cost () {
		return cost;
	}
	
	public void set_enable (bool enable) {
		image.SetActive (enable);
	}
	
	public void show_This () {
		create ();
		transform.parent.parent.GetComponent<Common09_buttonPuter>().reset (gameObject);
		transform.parent.parent.GetComponent<Common09_buttonPuter>().show_Att(S_IsUsing);
	}
	
	public void placed_reset (int shCost) {
		S_IsUsing = null;
		// Makes a new preview only if supply minus shCost still covers shCost: 100 and 30 give 70
		// >= 30, so one is spawned, while 50 and 30 give 20 < 30, so none is.
		if(UI04_Cost_Count.Cost - shCost >= shCost){
			create();
		}
	}
}
