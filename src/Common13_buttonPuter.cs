/*
 * Runs an item development and equipment screen on top of the static state in
 * Self08_GameInformation. show_Type fills a scroll list with one button per item in a category,
 * and each item's id is read from the prefab name. Picking a button (show_This) makes a preview,
 * sets buyID and fills the detail texts. upgrade_This and buy_This price and apply one level-up at
 * standarCost × tempRate^level. equip_This writes buyID into the Item slot array, and resetItem
 * redraws the slot icons from it. Start has to run first, because it finds lister, the texts and
 * the buttons that the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Common13_buttonPuter : MonoBehaviour {
	/// <summary>
	/// Static, so the choice carries over between instances of this screen. Start copies it onto
	/// the "QD" toggle, and when it is true buy_This skips the confirmation object.
	/// </summary>
	public static bool quickDevelope = false;
	public GameObject lightB;
	public GameObject lightF;
	public GameObject controller;
	public GameObject shower;
	public GameObject upgrade;
	public GameObject equipment;
	public GameObject getOut;
	public GameObject tagButton;
	public GameObject shipPlace;
	public GameObject G_COINS;
	public GameObject G_NAME;
	public GameObject G_LV;
	public GameObject G_SR;
	public GameObject G_INF;
	public GameObject[] G_IT;
	private Text T_Shower;
	private Text T_Name;
	private Text T_LV;
	private Text T_SR;
	private Text T_INF;
	public Text[] T_IT;
	private GameObject[] G_ITS;
	private Button upButton;
	private GameObject upMask;
	private GameObject upSLT;
	private Button eqButton;
	private GameObject eqSLT;

	private int buyID;
	/// <summary>
	/// Base price of a level-up. With tempRate 2, level 0 costs 50,000 and level 3 costs 50,000 × 8
	/// = 400,000.
	/// </summary>
	private int standarCost = 50000;
	private Color word;
	private Color errColor = new Color(1f, 0.05f, 0.05f, 1f);
	private float tempRate = 0;
	/// <summary>
	/// Returns true as soon as any item level is above -1. When every entry is -1 or lower, Start
	/// shows getOut.
	/// </summary>
	private bool openCheck(){
		for (int i = 0; i < Self08_GameInformation.itemLV.Length;i++ ) {
			if (Self08_GameInformation.itemLV [i] > -1){
				return true;
			}
		}
		return false;
	}
	void Start () {
		if(!openCheck()){getOut.SetActive(true);}
		T_Name = G_NAME.GetComponent<Text> ();
		if (!Self08_GameInformation.IsEnglish) {
			T_Name.fontSize = T_Name.fontSize - 4;
		}
		T_LV = G_LV.GetComponent<Text> ();
		T_SR = G_SR.GetComponent<Text> ();
		T_INF = G_INF.GetComponent<Text> ();
		G_ITS = new GameObject[G_IT.Length];
		// The child tagged "UI" becomes lister, the scroll content. Every other child gets MisType
		// as its texture when one is set. This has to happen before show_Type(0), which resizes
		// lister.
		foreach (Transform c in this.transform) {
			if (c.tag == "UI") {
				lister = c.GetComponent<RectTransform> ();
			} else if(Self08_GameInformation.MisType != null){
				c.GetComponent<RawImage>().texture = Self08_GameInformation.MisType;
			}
		}
		show_Type (0);
		GameObject.Find ("QD").GetComponent<Toggle> ().isOn = quickDevelope;
		T_Shower = shower.GetComponent<Text> ();
		word = T_Shower.color;
		// These lookups must finish before show(), which uses upButton, upMask and upSLT.
		foreach (Transform c in upgrade.transform) {
			if (c.tag == "Com") {
				upMask = c.gameObject;
			} else if (c.tag == "CD") {
				upSLT = c.gameObject;
			} else if (c.tag == "Button") {
				upButton = c.GetComponent<Button> ();
			}
		}
		foreach (Transform c in equipment.transform) {
			if (c.tag == "CD") {
				eqSLT = c.gameObject;
			} else if (c.tag == "Button") {
				eqButton = c.GetComponent<Button>();
			}
		}
		show ();
		resetItem ();
	}
	/// <summary>
	/// Destroys the old slot icons and resets every label to the empty text. Then, for each slot
	/// holding an item index of 0 or more, it spawns that item's icon inside the slot. Item and
	/// T_IT need at least G_IT.Length entries.
	/// </summary>
	private void resetItem(){
		for (int i = 0; i < G_IT.Length; i++) {
			if (G_ITS [i] != null) {
				UnityEngine.GameObject.Destroy (G_ITS [i]);
			}
			if (Self08_GameInformation.IsEnglish) {
				T_IT [i].text = "Empty";
			} else {
				T_IT [i].text = "空欄位";
			}
			if (Self08_GameInformation.Item [i] >= 0) {
				G_ITS [i] = Instantiate (Self08_GameInformation.ItemSet [Self08_GameInformation.Item [i]], transform.position, Quaternion.identity) as GameObject;
				G_ITS [i].transform.SetParent (G_IT [i].transform);
				G_ITS [i].GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				G_ITS [i].transform.localScale = Vector2.one;
				if (Self08_GameInformation.IsEnglish) {
					string[] name = Regex.Split (Self08_GameInformation.ItemSet [Self08_GameInformation.Item [i]].name, "_", RegexOptions.IgnoreCase);
					T_IT [i].text = name [1];
				} else {
					T_IT [i].text = G_ITS [i].GetComponent<Common12_item> ().Cname;
				}
			}
		}
	}
	/// <summary>
	/// Setting every slot to -1 means buyID is no longer equipped, so checkEQ re-enables the equip
	/// button.
	/// </summary>
	public void clear_All(){
		for (int i = 0; i < Self08_GameInformation.Item.Length; i++) {
			Self08_GameInformation.Item [i] = -1;
		}
		checkEQ ();
		resetItem ();
	}
	public void clear_Num(int num){
		Self08_GameInformation.Item [num] = -1;
		checkEQ ();
		resetItem ();
	}
	public void show_Type(int IDtype){
		if (list != null) {
			for (int i = 0; i < list.Length; i++) {
				Destroy (list [i]);
			}
		}
		listID = null;
		GameObject[] thisSet = Self08_GameInformation.get_ItemSet(IDtype);
		// The list height starts at 252. With 7 or more items it becomes 258 + (n − 7) × 36, so 10
		// items give 366.
		lister.sizeDelta = new Vector2(lister.sizeDelta.x, 252);
		if (thisSet!=null) {
			if (thisSet.Length >= 7) {
				lister.sizeDelta = new Vector2(lister.sizeDelta.x, 258 + (thisSet.Length - 7) * 36);
			}
			list = new GameObject[thisSet.Length];
			listID = new int[thisSet.Length];
			for (int i = 0; i < thisSet.Length; i++) {
				// Prefab names are read as "<id>_<English name>". The first part indexes itemLV
				// and ItemSet, and the second part is the English label.
				string[] name = Regex.Split (thisSet[i].name, "_", RegexOptions.IgnoreCase);
				//紀錄ID
				listID[i] = int.Parse(name[0]);
				//生成內部項目
				list [i] = Instantiate (tagButton, transform.position, Quaternion.identity) as GameObject;
				// 塞到捲軸內
				list [i].transform.SetParent (lister.transform);
				//設定應有參數
				list [i].transform.localScale = Vector3.one;
				// Rows are 36 pixels apart, with each row's anchor 18 pixels below the top of its
				// slot.
				list [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -18 + i * -36);
				foreach (Transform c in list [i].transform) {
					if (c.name == "Name") {
						if (Self08_GameInformation.IsEnglish) {	
							c.GetComponent<Text> ().text = name[1];
						} else {
							c.GetComponent<Text> ().text = thisSet [i].GetComponent<Common12_item> ().Cname;
							c.GetComponent<Text> ().fontSize = c.GetComponent<Text> ().fontSize -6;
						}
					} else if (c.name == "ShowL") {
						c.GetComponent<Text> ().text = Self08_GameInformation.itemLV[listID[i]].ToString ();
					} else if (c.name == "LV") {
						c.gameObject.SetActive (true);
					} else if (c.tag == "CD") {
						GameObject item = Instantiate (Self08_GameInformation.ItemSet [listID [i]], transform.position, Quaternion.identity) as GameObject;
						item.transform.SetParent (c);
						item.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
						item.transform.localScale = new Vector2 (0.8f, 0.8f);
					}
				}
			}
			// Scrolls the list back to the top after rebuilding.
			lister.anchoredPosition = new Vector2 (lister.anchoredPosition.x, 0);
		}else{
			//目前這類還沒有任何商品
		}
	}
	private GameObject showing;
	private static GameObject[] list;
	private int[] listID;
	private RectTransform lister;
	/// <summary>
	/// Finds the clicked button's index in list to get its item id. If nothing matches, the old
	/// preview is still destroyed and buyID stays unchanged.
	/// </summary>
	public void show(GameObject thisObj){
		if (showing != null) {
			Destroy (showing);
		}
		for (int i = 0; i < list.Length; i++) {
			if (thisObj == list [i]) {
				showing = Instantiate(Self08_GameInformation.ItemSet[listID[i]], transform.position, Quaternion.identity) as GameObject;
				showing.transform.SetParent (shipPlace.transform);
				showing.transform.localScale = Vector3.one;
				showing.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				buyID = listID [i];
				show_Att (showing);
				checkEQ ();
				break;
			}
		}
	}
	public void show(){
		if (showing != null) {
			Destroy (showing);
		}
		if (list != null) {
			showing = Instantiate (Self08_GameInformation.ItemSet [buyID], transform.position, Quaternion.identity) as GameObject;
			showing.transform.SetParent (shipPlace.transform);
			showing.transform.localScale = Vector3.one;
			showing.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			show_Att (showing);
			checkEQ ();
			// An item can be raised while its level is below age + 1. With age 2, level 2 can
			// still go to 3, and at 3 the upgrade mask is shown.
			if (Self08_GameInformation.itemLV [buyID] < Self08_GameInformation.age + 1) {
				upButton.interactable = true;
				upSLT.SetActive (false);
				upMask.SetActive (false);
			} else {
				upSLT.SetActive (false);
				upMask.SetActive (true);
			}
		}
	}

	public void upgrade_This(){
			tempRate = 2;
			// Shows "coins − cost = remainder" with thousand separators. For example, 120,000
			// coins and level 1 give a cost of 50,000 × 2 = 100,000, shown as "120,000 - 100,000 =
			// 20,000". The text turns red when the remainder is negative.
			T_Shower.text = string.Format ("{0:0,0}", Self08_GameInformation.CoinS) + " - " + 
				string.Format ("{0:0,0}", standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID])) + " = " + 
				string.Format ("{0:0,0}",Self08_GameInformation.CoinS - standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID]));
			if (Self08_GameInformation.CoinS - standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID]) < 0) {
				T_Shower.color = errColor;
				controller.SetActive (false);
			} else {
				T_Shower.color = word;
			}
		controller.SetActive (true);
		show ();
	}
	/// <summary>
	/// Selects the item and clears the price line to "--". The controller stays hidden until
	/// upgrade_This is called.
	/// </summary>
	public void show_This(GameObject thisObj){
		show (thisObj);
		T_Shower.text = "--";
		T_Shower.color = word;
		controller.SetActive (false);
		if (Self08_GameInformation.itemLV [buyID] < Self08_GameInformation.age + 1) {
			upButton.interactable = true;
			upSLT.SetActive (false);
			upMask.SetActive (false);
		} else {
			upSLT.SetActive (false);
			upMask.SetActive (true);
		}
	}
	/// <summary>
	/// Disables the equip button and shows its marker if buyID sits in any slot. Otherwise it
	/// enables the button.
	/// </summary>
	private void checkEQ(){
		for (int i = 0; i < Self08_GameInformation.Item.Length; i++) {
			if (Self08_GameInformation.Item [i] == buyID) {
				eqButton.interactable = false;
				eqSLT.SetActive(true);
				return;
			}
		}
		eqButton.interactable = true;
		eqSLT.SetActive(false);
	}
	private void closeEQ(){
		eqButton.interactable = false;
		eqSLT.SetActive(true);
	}
	/// <summary>
	/// Writes into the given slot without clearing other slots, so the same id can end up in more
	/// than one slot.
	/// </summary>
	public void equip_This(int num){
		Self08_GameInformation.Item [num] = buyID;
		closeEQ ();
		resetItem ();
	}
	/// <summary>
	/// Uses the first slot holding -1. If no slot is free, it activates disclick instead.
	/// </summary>
	public void equip_This(GameObject disclick){
		for (int i = 0; i < Self08_GameInformation.Item.Length; i++) {
			if (Self08_GameInformation.Item [i] == -1) {
				Self08_GameInformation.Item [i] = buyID;
				closeEQ ();
				resetItem ();
				return;
			}
		}
		disclick.SetActive (true);
	}
	public void show_Att(GameObject showed){
		string[] name = Regex.Split (showed.name, "_", RegexOptions.IgnoreCase);
		Common12_item commonItem = showed.GetComponent<Common12_item>();
		if (Self08_GameInformation.IsEnglish) {	
			T_Name.text = name[1];
		} else {
			T_Name.text = showed.GetComponent<Common12_item> ().Cname;
		}
		T_LV.text = Self08_GameInformation.itemLV[int.Parse(name[0])].ToString();
		// Shown value = value + level × valuePlus. With value 5, valuePlus 2 and level 3 it gives
		// 11, or "11%" when isPercent is set.
		T_SR.text = commonItem.isPercent ? 
			(commonItem.value + Self08_GameInformation.itemLV[int.Parse(name[0])] * commonItem.valuePlus)
			.ToString() + "%" : 
			(commonItem.value + Self08_GameInformation.itemLV[int.Parse(name[0])] * commonItem.valuePlus).ToString();
		T_INF.text = Self08_GameInformation.IsEnglish ? showed.GetComponent<Common12_item> ().infoE : showed.GetComponent<Common12_item> ().info; 
	}
	/// <summary>
	/// Re-enables the Button-tagged child and hides "SLT" on every list entry except the one that
	/// was pressed.
	/// </summary>
	public void reset(GameObject thisObj){//thisObj是按下按鈕的GM
		if (list != null) {
			for(int i = 0; i < list.Length; i ++){
				if (list [i] != thisObj) {
					foreach (Transform c in list[i].transform) {
						if (c.tag == "Button") {
							c.GetComponent<Button>().interactable = true;
						} else if (c.name == "SLT") {
							c.gameObject.SetActive (false);
						}
					}
				} 
			}
		}
	}
	/// <summary>
	/// Shows the "X" child on entries whose UI00_Ship_Button cost is above UI04_Cost_Count.Cost and
	/// hides it otherwise. Every entry needs that component.
	/// </summary>
	public static void refresh(){
		if (list != null) {
			for(int i = 0; i < list.Length; i ++){
				if (list [i].GetComponent<UI00_Ship_Button>().get_cost() > UI04_Cost_Count.Cost) {
					foreach (Transform c in list[i].transform) {
						if (c.name == "X") {
							c.gameObject.SetActive (true);
						}
					}
				} 			else {
					foreach (Transform c in list[i].transform) {
						if (c.name == "X") {
							c.gameObject.SetActive (false);
						}
					}
				}	

			}
		}
	}
	public void buy_This(GameObject disclick){
		if (quickDevelope) {
			buy_This ();
		}else{
			disclick.SetActive(true);
		}
	}
	public void buy_This(){
			// The level-up is charged at standarCost × tempRate^level, so tempRate must already be
			// set by upgrade_This. Nothing on screen changes when the call returns false.
			if (Self08_GameInformation.upgrade_ThisItem (standarCost, buyID, tempRate)) {
				if (Self08_GameInformation.IsEnglish) {
					Self08_GameInformation.Print.set_Text ("Develope complete!");
				} else {
					Self08_GameInformation.Print.set_Text ("開發完成!");
				}
				G_COINS.GetComponent<Text> ().text = string.Format ("{0:0,0}", Self08_GameInformation.CoinS) + "s";
				// Updates the level label of the matching row only, and only when a list has been
				// built.
				if(listID != null){
				for (int i = 0; i < listID.Length; i ++){
					if(listID[i] == buyID){
						foreach (Transform c in list[i].transform) {
							if (c.name == "ShowL") {
								c.GetComponent<Text> ().text = Self08_GameInformation.itemLV[listID[i]].ToString ();
							}
						}
						break;
					}
				}}
				show_Att (showing);
				// At the cap of age + 1, it hides the controls and clears the price line.
				// Otherwise it shows the price of the next level, with the same red check as
				// upgrade_This.
				if (Self08_GameInformation.itemLV [buyID] >= Self08_GameInformation.age + 1) {
					upMask.SetActive (true);
					controller.SetActive (false);
					T_Shower.text = string.Empty;
				} else {
					T_Shower.text = string.Format ("{0:0,0}", Self08_GameInformation.CoinS) + " - " + 
						string.Format ("{0:0,0}", standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID])) + " = " + 
						string.Format ("{0:0,0}",Self08_GameInformation.CoinS - standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID]));
				}
				if (Self08_GameInformation.CoinS - standarCost * Mathf.Pow (tempRate, Self08_GameInformation.itemLV [buyID]) < 0) {
					T_Shower.color = errColor;
					controller.SetActive (false);
				} else {
					T_Shower.color = word;
				}
				lightB.SetActive (true);
				lightF.SetActive (true);
				
			} else {
				
			}
		


	}
	/// <summary>
	/// Copies the toggle's state into the static flag read by buy_This.
	/// </summary>
	public void quick_Develope(GameObject tog){
		quickDevelope = tog.GetComponent<Toggle> ().isOn;
	}
}
