/*
 * Drives a ship panel that has two uses, picked by mode. In mode 0 players buy ships, raise their
 * level and develop or equip alternative equipment slots with coins. In mode 1 they see only owned
 * ships with their supply values, measured against the budget in UI04_Cost_Count.Cost. Start
 * caches the labels, builds the random-pick tables and fills the scrolling list through show_Type;
 * after that, UI callbacks run everything. The row, upgrade and slot handlers preview ship buyID,
 * write a "coins - cost = rest" line and, when the player can afford the action, arm one of three
 * pending flags; buy_This then carries out the armed action. Ship data comes from
 * Self08_GameInformation and from each prefab's name, split on underscores into fields read by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Common09_buttonPuter : MonoBehaviour
{

	/// <summary>
	/// Slot 0 is the base equipment; slot i (from 1) follows character i-1 of the ship's ShipEQInfo
	/// string, as drawn by show_EQ.
	/// </summary>
	public GameObject[] equip;
	public GameObject lightB, lightF;
	public GameObject controller, shower, upgrade;
	/// <summary>
	/// 0 is the develop screen and 1 the owned-ship list. T_Shower, T_SR, upButton, upMask, upSLT
	/// and normalColor are only set in mode 0, so the buy, upgrade and equip methods rely on mode
	/// 0.
	/// </summary>
	public int mode;
	public GameObject tagButton;
	public GameObject shipPlace;
	/// <summary>
	/// Static, so the choice carries over between panels; when true, buy_This(GameObject) runs the
	/// purchase at once.
	/// </summary>
	public static bool quickDevelope = false;
	public GameObject G_COINS, G_NAME, G_LV, G_SR, G_AR, G_SP, G_ACC;
	private Text T_Shower, T_Name, T_LV, T_SR, T_AR, T_SP, T_ACC;
	/// <summary>
	/// Parallel arrays read by random_Set: randID[k] is the ShipSet index of an owned ship and
	/// randSUP[k] is that ship's name field 4.
	/// </summary>
	private sbyte[] randID;
	private sbyte[] randSUP;
	private Button upButton;
	private GameObject upMask, upSLT, showing;
	/// <summary>
	/// Each setter that arms an action sets one of these true and the other two false; buy_This
	/// checks them in the order equipment, ship, upgrade.
	/// </summary>
	private bool upgradeSHIP, buyingSHIP, buyingEQ;
	/// <summary>
	/// buyID is the ShipSet index being previewed and starts at 0. buyEQ is the 1-based slot
	/// waiting to be developed. showMode holds the previously equipped slot for a single show_EQ
	/// call.
	/// </summary>
	private int buyID, buyEQ, showMode = -1;
	private Color word, normalColor;
	private Color noColor = new Color(0.5f, 0.5f, 0.5f, 1);
	private Color errColor = new Color(1, 0.05f, 0.05f, 1);
	/// <summary>
	/// Set by upgrade_This and passed on by buy_This, so an upgrade is charged at the rate computed
	/// when the upgrade was last selected.
	/// </summary>
	private float tempRate;
	/// <summary>
	/// Static so the static refresh can reach the rows; every instance shares it, and show_Type
	/// destroys whatever rows it holds before building new ones.
	/// </summary>
	private static GameObject[] list;
	/// <summary>
	/// listID[i] is the ShipSet index of row i, parsed from name field 0.
	/// </summary>
	private int[] listID;
	private RectTransform lister;
	
	void Start ()
	{
		T_Name = G_NAME.GetComponent<Text>();
		if(!Self08_GameInformation.IsEnglish)
			T_Name.fontSize-=4;
		T_LV = G_LV.GetComponent<Text>();
		// normalColor is read from the name label before anything recolours it; show_EQ reuses it
		// for locked and developed slot labels.
		if(mode == 0){
			T_SR = G_SR.GetComponent<Text>();
			normalColor = T_Name.color;
		}
		T_AR = G_AR.GetComponent<Text>();
		T_SP = G_SP.GetComponent<Text>();
		T_ACC = G_ACC.GetComponent<Text>();

		// Both arrays are sized by get_BuyNum, while the loop writes one entry per ship with
		// shipLV above -1, so those two counts must agree.
		randID = new sbyte[Self08_GameInformation.get_BuyNum()];
		randSUP = new sbyte[Self08_GameInformation.get_BuyNum()];
		int tmp = 0;
		for(int i=0; i<Self08_GameInformation.shipLV.Length; i++){
			if(Self08_GameInformation.shipLV[i] > -1){
				string[] info = Regex.Split(Self08_GameInformation.ShipSet[i].name,"_",RegexOptions.IgnoreCase);
				randID[tmp] = (sbyte) i;
				randSUP[tmp] = (sbyte) int.Parse(info[4]);
				tmp++;
			}
		}

		// The child tagged UI becomes the scroll content that show_Type resizes, so this loop must
		// run before show_Type(1). Every other child gets the MisType texture when one is set.
		foreach(Transform child in transform){
		    if(child.tag == "UI")
				lister = child.GetComponent<RectTransform>();
			else if(Self08_GameInformation.MisType != null)
				child.GetComponent<RawImage>().texture = Self08_GameInformation.MisType;
		}

		show_Type(1);

		if(mode == 0){
			// Sets the toggle named QD from the static flag so a reopened panel shows the current
			// choice.
			GameObject.Find("QD").GetComponent<Toggle>().isOn = quickDevelope;

			T_Shower = shower.GetComponent<Text>();
			word = T_Shower.color;
	
			// Upgrade controls are found by tag: Com becomes the mask shown at the level cap, CD
			// becomes upSLT, which this code only ever hides, and Button becomes the upgrade
			// button.
			foreach(Transform child in upgrade.transform){
			    if(child.tag == "Com")
					upMask = child.gameObject;
				else if(child.tag == "CD")
					upSLT = child.gameObject;
				else if(child.tag == "Button")
					upButton = child.GetComponent<Button>();	
			}
	
			show();
			if(mode == 0){
				show_EQ();
				// The level cap is 30 per age: with age 2, a ship below level 60 can still be
				// upgraded, and at 60 the mask covers the button.
				if(Self08_GameInformation.shipLV[buyID] < 30*Self08_GameInformation.age){
					upButton.interactable = true;
					upSLT.SetActive(false);
					upMask.SetActive(false);
				}
				else{
					upSLT.SetActive(false);
					upMask.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the rows for one ship type from scratch. Name field 0 is the ShipSet index, field 1
	/// the English name, fields 2 to 4 go to the row component in mode 1, and field 4 is shown as
	/// supply.
	/// </summary>
	public void show_Type(int IDtype){
		if(list != null){
			for(int i=0; i<list.Length; i++){
				Destroy(list[i]);
			}
		}
		// Cleared first so buy_This finds null when the type has no ships.
		listID = null;
		GameObject[] SHIP;
		SHIP = (mode == 0) ? Self08_GameInformation.get_ShipSet(IDtype) : Self08_GameInformation.get_ShipSetBuy(IDtype);
		
		// Content height is 252 for up to six rows, and 258 plus 36 for each row past seven
		// otherwise; for example, 10 ships give 258 + 3*36 = 366.
		lister.sizeDelta = new Vector2(lister.sizeDelta.x,252);
		if(SHIP != null){
			int i;
			if(SHIP.Length >= 7)
				lister.sizeDelta = new Vector2(lister.sizeDelta.x,258+(SHIP.Length-7)*36);
			
			list = new GameObject[SHIP.Length];
			listID = new int[SHIP.Length];
			
			for(i=0; i<SHIP.Length; i++){
				string[] info = Regex.Split(SHIP[i].name,"_",RegexOptions.IgnoreCase);
				listID[i] = int.Parse(info[0]);
				
				// Mode 1 skips unowned ships but keeps their index, so list holds null at that
				// position and the remaining rows keep the gap.
				if(mode==0 || Self08_GameInformation.shipLV[listID[i]] > -1){
					list[i] = Instantiate(tagButton, transform.position, Quaternion.identity) as GameObject;
					list[i].transform.SetParent(lister.transform);
					list[i].transform.localScale = Vector3.one;
					// Rows sit 36 units apart starting 18 down: row 0 at -18, row 2 at -90.
					list[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-18+i*-36);
					if(mode == 1){
						UI00_Ship_Button referS = list[i].GetComponent<UI00_Ship_Button>();
						referS.set(listID[i],int.Parse(info[2]),int.Parse(info[3]),int.Parse(info[4]));
					}
					// Unowned ship: grey name, price with an "s" suffix in red when it exceeds
					// CoinS, and the LO object shown.
					if(Self08_GameInformation.shipLV[listID[i]] == -1){
						foreach(Transform child in list[i].transform){
							if(child.name == "Name"){
								if(Self08_GameInformation.IsEnglish)
									child.GetComponent<Text>().text = info[1];
								else{
									child.GetComponent<Text>().text = SHIP[i].GetComponent<Con01_Ship>().Cname;
									child.GetComponent<Text>().fontSize-=6;
								}
								child.GetComponent<Text>().color = noColor;
							}
							else if(child.name == "ShowC"){
								// The 0,0 format groups thousands, so 12500 becomes 12,500.
								child.GetComponent<Text>().text = string.Format("{0:0,0}",Self08_GameInformation.ShipCost[listID[i]])+"s";
								if(Self08_GameInformation.ShipCost[listID[i]] > Self08_GameInformation.CoinS){
									child.GetComponent<Text>().color = errColor;
								}
							}
							else if(child.name == "LO"){
								child.gameObject.SetActive(true);
							}
							else if(mode == 1 && child.name == "X" && UI04_Cost_Count.Cost < int.Parse(info[4])){
								child.gameObject.SetActive(true);
							}
						}
					}
					else{
						foreach(Transform child in list[i].transform){
							if(child.name == "Name"){
								if(Self08_GameInformation.IsEnglish)
									child.GetComponent<Text>().text = info[1];
								else{
									child.GetComponent<Text>().text = SHIP[i].GetComponent<Con01_Ship>().Cname;
									child.GetComponent<Text>().fontSize-=6;
								}
							}
							else if(mode == 0 && child.name == "ShowL"){
								child.GetComponent<Text>().text = Self08_GameInformation.shipLV[listID[i]].ToString();
							}
							else if(mode == 1 && child.name == "SUPPLY"){
								child.GetComponent<Text>().text = int.Parse(info[4]).ToString();
							}
							else if(child.name == "LV"){
								child.gameObject.SetActive(true);
							}
							else if(mode == 1 && child.name == "X" && UI04_Cost_Count.Cost < int.Parse(info[4])){
								child.gameObject.SetActive(true);
							}
						}
					}
				}
			}
			// Returns the content to the top for the new list.
			lister.anchoredPosition = new Vector2(lister.anchoredPosition.x,0);
		}
		
	}
	
	/// <summary>
	/// Finds the clicked row in list to get its ShipSet index. The old preview is destroyed even
	/// when no row matches, and buyID then stays unchanged.
	/// </summary>
	public void show(GameObject thisObj){
		if(showing != null)
			Destroy(showing);
		for(int i=0; i<list.Length; i++){
			if(thisObj == list[i]){
				// The preview is a fresh copy of the ship prefab in shipPlace at (90,54), turned
				// 90 degrees, with its drag component on and its NetworkView off.
				showing = Instantiate(Self08_GameInformation.ShipSet[listID[i]], transform.position,Quaternion.identity)as GameObject;
				showing.tag = "Player1";
				showing.transform.SetParent(shipPlace.transform);
				showing.transform.localScale = Vector3.one;
				showing.GetComponent<Const00_DrageEven>().enabled = true;
				showing.GetComponent<RectTransform>().anchoredPosition = new Vector2(90,54);
				showing.GetComponent<NetworkView>().enabled = false;
				showing.transform.Rotate(new Vector3(0,0,90));
				GetComponent<Self04_InfoPanel>().show_Info(showing);
				buyID = listID[i];
				
				show_Att(showing);
			}
		}
	}

	/// <summary>
	/// Same preview as show(GameObject), but for the current buyID; used once buyID is already
	/// known, such as after a purchase or an equipment change.
	/// </summary>
	public void show(){
		if(showing != null)
			Destroy(showing);
		showing = Instantiate(Self08_GameInformation.ShipSet[buyID], transform.position,Quaternion.identity)as GameObject;
		showing.tag = "Player1";
		showing.transform.SetParent(shipPlace.transform);
		showing.transform.localScale = Vector3.one;
		showing.GetComponent<Const00_DrageEven>().enabled = true;
		showing.GetComponent<RectTransform>().anchoredPosition = new Vector2(90,54);
		showing.GetComponent<NetworkView>().enabled = false;
		showing.transform.Rotate(new Vector3(0,0,90));
		GetComponent<Self04_InfoPanel>().show_Info(showing);
		
		show_Att(showing);
	}

	/// <summary>
	/// Prices the next level. tempRate = 1.044 - f2*f3*0.002 from name fields 2 and 3, and cost =
	/// (int)(ShipCost * 0.1 * tempRate^level). If f2*f3 is 6, tempRate is 1.032, so ShipCost 1000
	/// at level 5 gives (int)(100 * 1.1706) = 117.
	/// </summary>
	public void upgrade_This(){
		string[] info = Regex.Split(Self08_GameInformation.ShipSet[buyID].name,"_",RegexOptions.IgnoreCase);
		tempRate = 1.044f - int.Parse(info[2])*int.Parse(info[3])*0.002f;
		
		T_Shower.text = string.Format("{0:0,0}",Self08_GameInformation.CoinS) +" - "+ string.Format("{0:0,0}",(int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID]))) +" = "+ string.Format("{0:0,0}",Self08_GameInformation.CoinS - (int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID])));
		// When the player cannot afford it, the controller is hidden and the flags keep whatever
		// values they had before.
		if(Self08_GameInformation.CoinS - (int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID])) < 0){
			T_Shower.color = errColor;
			controller.SetActive(false);
		}
		else
			T_Shower.color = word;
		
		if((int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID])) <= Self08_GameInformation.CoinS){
			controller.SetActive(true);
			buyingSHIP = false;
			upgradeSHIP = true;
			buyingEQ = false;
		}
		show();
		if(mode == 0)
			show_EQ();
	}
	
	/// <summary>
	/// Row click handler. An unowned ship is priced at full ShipCost with upgrading disabled; an
	/// owned ship shows "--" and allows an upgrade below the level cap.
	/// </summary>
	public void show_This(GameObject thisObj){
		// Drops any equipment choice left pending by equip_This.
		Self08_GameInformation.tempEQ = -1;
		show(thisObj);
		if(mode == 0)
			show_EQ();
		
		if(Self08_GameInformation.shipLV[buyID] == -1){
			T_Shower.text = string.Format("{0:0,0}",Self08_GameInformation.CoinS) +" - "+ string.Format("{0:0,0}",Self08_GameInformation.ShipCost[buyID]) +" = "+ string.Format("{0:0,0}",Self08_GameInformation.CoinS - Self08_GameInformation.ShipCost[buyID]);
			if(Self08_GameInformation.CoinS - Self08_GameInformation.ShipCost[buyID] < 0){
				T_Shower.color = errColor;
				controller.SetActive(false);
			}
			else
				T_Shower.color = word;
			
			upButton.interactable = false;
			upSLT.SetActive(false);
			upMask.SetActive(false);
			if(Self08_GameInformation.ShipCost[buyID] <= Self08_GameInformation.CoinS){
				controller.SetActive(true);
				buyingSHIP = true;
				upgradeSHIP = false;
				buyingEQ = false;
			}
		}
		else if(Self08_GameInformation.shipLV[buyID] > -1){
			T_Shower.text = "--";
			T_Shower.color = word;
			controller.SetActive(false);
			if(Self08_GameInformation.shipLV[buyID] < 30*Self08_GameInformation.age){
				upButton.interactable = true;
				upSLT.SetActive(false);
				upMask.SetActive(false);
			}
			else{
				upSLT.SetActive(false);
				upMask.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Slot click handler with a 1-based slot ID, where 0 is the base slot. Digit ID-1 of
	/// ShipEQInfo[buyID] gives the slot state: 2 is developed and is simply equipped, 1 is
	/// developable and gets priced, and any other digit only logs.
	/// </summary>
	public void equip_This(int ID){
		controller.SetActive(false);
		upButton.interactable = true;
		upSLT.SetActive(false);
		upMask.SetActive(false);
		string infos = Self08_GameInformation.ShipEQInfo[buyID];
		// ID < 1 is tested first, so the string is never read at index -1.
		if(ID < 1 || int.Parse(Self08_GameInformation.ShipEQInfo[buyID][ID-1].ToString()) == 2){
			Self08_GameInformation.tempEQ = -1;
			controller.SetActive(false);
			T_Shower.text = "--";
			T_Shower.color = word;
		}
		else if(int.Parse(infos[ID-1].ToString()) == 1){
			// The slot equipped so far is kept in showMode and tempEQ before ShipEQ is overwritten
			// below, so show_EQ still marks it.
			showMode = Self08_GameInformation.ShipEQ[buyID];
			Self08_GameInformation.tempEQ = Self08_GameInformation.ShipEQ[buyID];
			buyEQ = ID;
			int thisCost = Self08_GameInformation.ShipCost[buyID];
			// Development costs ShipCost plus 85% of it, truncated: 1000 gives 1000 + 850 = 1850.
			// buy_This repeats this formula, so both places must change together.
			thisCost+= (int)(thisCost*0.85f);
			T_Shower.text = string.Format("{0:0,0}",Self08_GameInformation.CoinS) +" - "+ string.Format("{0:0,0}",thisCost) +" = "+ string.Format("{0:0,0}",Self08_GameInformation.CoinS - thisCost);
			T_Shower.color = (Self08_GameInformation.CoinS - thisCost < 0)? errColor : word;
			if(thisCost <= Self08_GameInformation.CoinS){
				controller.SetActive(true);
				buyingSHIP = false;
				upgradeSHIP = false;
				buyingEQ = true;
			}
		}
		else{
			Debug.Log("err");
		}
		// ShipEQ takes the clicked ID in every branch, including 0 and a slot that is not yet
		// developed.
		Self08_GameInformation.ShipEQ[buyID] = (sbyte)ID;
		show();
		if(mode == 0)
			show_EQ();
		
		if(Self08_GameInformation.shipLV[buyID] < 30*Self08_GameInformation.age){
			upButton.interactable = true;
			upSLT.SetActive(false);
			upMask.SetActive(false);
		}
		else{
			upSLT.SetActive(false);
			upMask.SetActive(true);
		}
	}
	
	/// <summary>
	/// Redraws the slots of ship buyID; each slot has a label N, a button B and an equipped marker
	/// E. Slot i is shown only when ShipEQInfo has at least i characters, so a two-character string
	/// shows slots 1 and 2 and hides the rest.
	/// </summary>
	public void show_EQ(){
		string equips = Self08_GameInformation.ShipEQInfo[buyID];
		foreach(Transform child in equip[0].transform){
		    if(child.name == "B"){
				if(Self08_GameInformation.shipLV[buyID] > -1)
					child.GetComponent<Button>().interactable = true;
				else
					child.GetComponent<Button>().interactable = false;
			}
			else if(child.name == "E"){
				if(Self08_GameInformation.ShipEQ[buyID] == 0 || showMode == 0)
					child.gameObject.SetActive(true);
				else
					child.gameObject.SetActive(false);
			}
		}
		
		for(int i=1; i<equip.Length; i++){
			if(equips.Length >= i){
				equip[i].SetActive(true);
				// An unowned ship shows every existing slot as locked.
				if(Self08_GameInformation.shipLV[buyID] == -1){
					foreach(Transform child in equip[i].transform){
						if(child.name == "N"){
							child.GetComponent<Text>().text = "? ? ? ? ?";
							child.GetComponent<Text>().color = normalColor;
						}
						else if(child.name == "B"){
							child.GetComponent<Button>().interactable = false;
						}
						else if(child.name == "E"){
							child.gameObject.SetActive(false);
						}
					}
				}
				else{
					// Digit 0 is locked; 1 is developable, with a grey label and a clickable
					// button; 2 is developed, with a normal label and a marker when equipped or
					// held in showMode.
					if(int.Parse(equips[i-1].ToString()) == 0){
						foreach(Transform child in equip[i].transform){
							if(child.name == "N"){
								child.GetComponent<Text>().text = "? ? ? ? ?";
								child.GetComponent<Text>().color = normalColor;
							}
							else if(child.name == "B"){
								child.GetComponent<Button>().interactable = false;
							}
							else if(child.name == "E"){
								child.gameObject.SetActive(false);
							}
						}
					}
					else if(int.Parse(equips[i-1].ToString()) == 1){
						foreach(Transform child in equip[i].transform){
							if(child.name == "N"){
								child.GetComponent<Text>().text = Self08_GameInformation.IsEnglish? "TYPE "+i : "型態 "+i;
								child.GetComponent<Text>().color = noColor;
							}
							else if(child.name == "B"){
								child.GetComponent<Button>().interactable = true;
							}
							else if(child.name == "E"){
								child.gameObject.SetActive(false);
							}
						}
					}
					else if(int.Parse(equips[i-1].ToString()) == 2){
						foreach(Transform child in equip[i].transform){
							if(child.name == "N"){
								child.GetComponent<Text>().text = Self08_GameInformation.IsEnglish? "TYPE "+i : "型態 "+i;
								child.GetComponent<Text>().color = normalColor;
							}
							else if(child.name == "B"){
								child.GetComponent<Button>().interactable = true;
							}
							else if(child.name == "E"){
								if(Self08_GameInformation.ShipEQ[buyID] == i || showMode == i)
									child.gameObject.SetActive(true);
								else
									child.gameObject.SetActive(false);
							}
						}
					}
				}
			}
			else
				equip[i].SetActive(false);
		}
		// Resetting here means showMode only affects the redraw that follows equip_This.
		showMode = -1;
	}
	
	/// <summary>
	/// Fills the stat labels from the previewed object: name field 1 for the English name, shipLV
	/// through field 0 for the level (0 if unowned), HP, speed and acceleration from its
	/// components, and SUP in mode 0 only.
	/// </summary>
	public void show_Att(GameObject showed){
		string[] info = Regex.Split(showed.name,"_",RegexOptions.IgnoreCase);
		if(Self08_GameInformation.IsEnglish)
			T_Name.text = info[1];
		else
			T_Name.text = showed.GetComponent<Con01_Ship>().Cname;
		T_LV.text = Self08_GameInformation.shipLV[int.Parse(info[0])] > -1 ? Self08_GameInformation.shipLV[int.Parse(info[0])].ToString() : "0";
		T_AR.text = showed.GetComponent<Common03_HealthPoint>().get_HP().ToString();
		T_SP.text = showed.GetComponent<Const00_DrageEven>().get_Speed().ToString();
		T_ACC.text = showed.GetComponent<Const00_DrageEven>().get_ACC().ToString();
		if(mode == 0)
			T_SR.text = showed.GetComponent<Con01_Ship>().get_SUP().ToString();
	}
	
	/// <summary>
	/// Restores every row except thisObj: its Button-tagged children are enabled again and its SLT
	/// child hidden, so only the clicked row keeps its selected look.
	/// </summary>
	public void reset(GameObject thisObj){
		if(list != null){
			for(int i=0; i<list.Length; i++){
				if(list[i] != thisObj){
					foreach(Transform child in list[i].transform){
					    if(child.tag == "Button")
							child.GetComponent<Button>().interactable = true;
						else if(child.name == "SLT")
							child.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Static so it can run after Cost changes without a panel reference. Shows X on each existing
	/// row whose ship costs more than Cost and hides it otherwise, skipping null rows.
	/// </summary>
	public static void refresh(){
		if(list != null){
			for(int i=0; i<list.Length; i++){
				if(list[i] != null){
					if(list[i].GetComponent<UI00_Ship_Button>().get_cost() > UI04_Cost_Count.Cost){
						foreach(Transform child in list[i].transform){
							if(child.name == "X")
								child.gameObject.SetActive(true);
						}
					}
					else{
						foreach(Transform child in list[i].transform){
							if(child.name == "X")
								child.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps picking owned ships at random, about 9 in 20 chance per cheaper ship, and takes an
	/// exact-fit ship every time. It loops until Cost is no longer positive, or no owned ship fits
	/// what is left.
	/// </summary>
	public void random_Set(){
		bool fits = true;
		// fits starts each pass false and becomes true only when a strictly cheaper ship is seen;
		// an exact fit brings Cost to 0, which ends the loop on its own. With Cost 5 and supplies
		// 2 and 5, taking the 2 leaves 3, so the 5 no longer matches and the next pass tries the 2
		// again.
		while(UI04_Cost_Count.Cost > 0 && fits){
			fits = false;
			for(int i=0; i<randSUP.Length; i++){
				if(randSUP[i] < UI04_Cost_Count.Cost){
					fits = true;
					// Integer Range(0,20) returns 0 to 19, so only 11 to 19 pass.
					if(Random.Range(0,20) > 10){
						controller.GetComponent<UI00_Ship_Button>().create(randID[i]);
						// The Cost setter adds the value, so a negative value deducts the supply.
						UI04_Cost_Count.Cost = -randSUP[i];
					}
				}
				else if(randSUP[i] == UI04_Cost_Count.Cost){
					controller.GetComponent<UI00_Ship_Button>().create(randID[i]);
					UI04_Cost_Count.Cost = -randSUP[i];
				}
			}
		}
	}
	
	/// <summary>
	/// With quick develop off, only disclick is activated and no purchase is made here.
	/// </summary>
	public void buy_This(GameObject disclick){
		if(quickDevelope == true)
			buy_This();
		else
			disclick.SetActive(true);
	}
	/// <summary>
	/// Carries out the action the last setter armed. The flags are not cleared afterwards; the
	/// controller is hidden instead.
	/// </summary>
	public void buy_This(){
		if(buyingEQ == true){
			int thisCost = Self08_GameInformation.ShipCost[buyID];
			thisCost+= (int)(thisCost*0.85f);
			if(Self08_GameInformation.CoinS - thisCost>= 0){
				if(Self08_GameInformation.IsEnglish)
					Self08_GameInformation.Print.set_Text("Develope complete!");
				else
					Self08_GameInformation.Print.set_Text("開發完成!");
				Self08_GameInformation.CoinS -= thisCost;
				// Marks the slot as developed by replacing its digit with 2; "110" with buyEQ 2
				// becomes "120".
				Self08_GameInformation.ShipEQInfo[buyID] = Self08_GameInformation.ShipEQInfo[buyID].Remove(buyEQ-1,1).Insert(buyEQ-1,"2");
				G_COINS.GetComponent<Text>().text = string.Format("{0:0,0}",Self08_GameInformation.CoinS)+"s";
				show();
				if(mode == 0)
					show_EQ();
				controller.SetActive(false);
				T_Shower.text = "--";
				T_Shower.color = word;
			}
		}
		else if(buyingSHIP == true){
			// Self08_GameInformation.buy_This decides whether the purchase happens; the UI is only
			// refreshed when it returns true.
			if(Self08_GameInformation.buy_This(buyID)){
				if(Self08_GameInformation.IsEnglish)
					Self08_GameInformation.Print.set_Text("Develope complete!");
				else
					Self08_GameInformation.Print.set_Text("開發完成!");
				G_COINS.GetComponent<Text>().text = string.Format("{0:0,0}",Self08_GameInformation.CoinS)+"s";
				// Rebuilds the list for the bought ship's type so its row switches to the owned
				// layout.
				show_Type(Self08_GameInformation.ShipType[buyID]);
				show();
				if(mode == 0)
					show_EQ();
				upButton.interactable = true;
				upMask.SetActive(false);
				
				controller.SetActive(false);
				T_Shower.text = "--";
				T_Shower.color = word;
			}
		}
		else if(upgradeSHIP == true){
			// Uses the tempRate stored by upgrade_This.
			if(Self08_GameInformation.upgrade_This(buyID,tempRate)){
				if(Self08_GameInformation.IsEnglish)
					Self08_GameInformation.Print.set_Text("Develope complete!");
				else
					Self08_GameInformation.Print.set_Text("開發完成!");
				G_COINS.GetComponent<Text>().text = string.Format("{0:0,0}",Self08_GameInformation.CoinS)+"s";
				
				// Only the matching row's level text is updated instead of rebuilding the list;
				// the search stops at the first row with the same ShipSet index.
				if(listID != null){
					for(int i=0; i<listID.Length; i++){
						if(listID[i] == buyID){
							foreach(Transform child in list[i].transform){
								if(mode == 0 && child.name == "ShowL")
									child.GetComponent<Text>().text = Self08_GameInformation.shipLV[listID[i]].ToString();
							}
							break;
						}
					}
				}
				show_Att(showing);
				// At the era cap the upgrade is masked; otherwise the cost line is rewritten for the
				// next level.
				if(Self08_GameInformation.shipLV[buyID] >= Self08_GameInformation.age * 30){
					T_Shower.text = "--";
					T_Shower.color = word;
					upMask.SetActive(true);
					controller.SetActive(false);
				}
				else{
					T_Shower.text = string.Format("{0:0,0}",Self08_GameInformation.CoinS) +" - "+ string.Format("{0:0,0}",(int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID]))) +" = "+ string.Format("{0:0,0}",Self08_GameInformation.CoinS - (int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID])));
					if(Self08_GameInformation.CoinS - (int)(Self08_GameInformation.ShipCost[buyID] * 0.1f * Mathf.Pow(tempRate,Self08_GameInformation.shipLV[buyID])) < 0){
						T_Shower.color = errColor;
						controller.SetActive(false);
					}
					else
						T_Shower.color = word;
				}
				
				lightB.SetActive(true);
				lightF.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Toggle callback that stores the static flag read by buy_This(GameObject).
	/// </summary>
	public void quick_Develope(GameObject tog){
		quickDevelope = tog.GetComponent<Toggle>().isOn;
	}
}
