/*
 * Runs a settings and mark-selection screen. It keeps a volume slider and two language toggles in
 * step with Self08_GameInformation. It builds a scrollable row of mark buttons from get_MarkSet,
 * and a clicked button's id goes into playerMark for the player picked by useing, which then
 * updates that player's two preview images. It also has item-slot and develop handlers working on
 * buyID, Item and upgrade_ThisItem. The static button list is shared by every instance, so the
 * static refresh can mark buttons the current Cost cannot cover.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common14_MarkPuter : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every instance and outlives this object. quick_Develope sets it,
	/// and buy_This(GameObject) reads it.
	/// </summary>
	public static bool quickDevelope = false;
	public Slider slider;
	public GameObject tagButton, shipPlace;
	/// <summary>
	/// G_IT, G_ITC and G_LTC use index 0 for Player1 and 1 for Player2, matching show. G_EC[0] is
	/// the toggle that stands for IsEnglish true.
	/// </summary>
	public GameObject[] G_IT, G_ITC, G_LTC, G_EC;
	public bool useing = true;
	private int buyID,standarCost = 50000;
	private float tempRate;
	/// <summary>
	/// Static so that refresh can reach it without an instance. show_Type destroys and rebuilds it.
	/// </summary>
	private static GameObject[] list;
	/// <summary>
	/// Runs parallel to list: listID[j] is the id of list[j].
	/// </summary>
	private int[] listID;
	/// <summary>
	/// Start sets this to the child tagged "UI". show_Type resizes it and parents buttons to it, so
	/// it must be found first.
	/// </summary>
	RectTransform lister;

	void Start () {
		slider.value = Self08_GameInformation.volume;
		if (Self08_GameInformation.IsEnglish ){
			G_EC[0].GetComponent<Toggle>().isOn = true;
		}else{
			G_EC[1].GetComponent<Toggle>().isOn = true;
		}
		// If several children carry the tag, the last one found wins.
		foreach (Transform t in transform) {
			if (t.tag == "UI"){
				lister = t.GetComponent<RectTransform>();
			}
		}
		show_Type ();
		// Fills the previews for Player2 (false) and then Player1 (true), so both show their
		// current mark.
		show (false);
		show (true);
		G_LTC [0].SetActive (true);
	}

	/* true = use Player1 false = Player2 */
	public void use(bool TF){ 
		useing = TF;
		if (TF) {
			G_LTC[0].SetActive (true);
			G_LTC[1].SetActive (false);
		}else{
			G_LTC[1].SetActive (true);
			G_LTC[0].SetActive (false);
		}
	}

	/// <summary>
	/// Keeps the two toggles opposite and IsEnglish matching, so one always stays on. Example: En
	/// true with G_EC[0] just turned off turns G_EC[1] on and sets IsEnglish false.
	/// </summary>
	public void useEC(bool En){
		if (En) {
			if (G_EC[0].GetComponent<Toggle>().isOn){
				G_EC[1].GetComponent<Toggle>().isOn = false;
				Self08_GameInformation.IsEnglish = true;
			}else{
				G_EC[1].GetComponent<Toggle>().isOn = true;
				Self08_GameInformation.IsEnglish = false;
			}
		}else{
			if (G_EC[1].GetComponent<Toggle>().isOn){
				G_EC[0].GetComponent<Toggle>().isOn = false;
				Self08_GameInformation.IsEnglish = false;
			}else{
				G_EC[0].GetComponent<Toggle>().isOn = true;
				Self08_GameInformation.IsEnglish = true;
			}
		}
	}

	public void useVO(){
		// The cast truncates, so a slider value of 57.8 stores 57. changeVolume then applies it.
		Self08_GameInformation.volume = (int)slider.value;
		Self08_GameInformation.Data.GetComponent<Con02_Scene_Switch>().changeVolume();
	}

	/* All Item unequip */
	public void clear_All(){
		for (int i = 0; i < Self08_GameInformation.Item.Length; i++) {
			// -1 is the empty-slot value that equip_This(GameObject) searches for.
			Self08_GameInformation.Item[i] = -1;
		}
		checkEQ ();
	}
	
	public void show_Type(){
		if (list != null) {
			// Destroys the previous buttons before building new ones.
			for (int i = 0;i < list.Length;i ++){
				Destroy (list[i]);
			}
		}
		listID = null;
		Texture[] tempList = Self08_GameInformation.get_MarkSet ();
		int[] tempid = Self08_GameInformation.get_MarkSetInt ();
		// The width is 350 by default and 54 per mark once there are seven or more. For example,
		// 10 marks give 540.
		lister.sizeDelta = new Vector2 (350, lister.sizeDelta.y);
		if (tempList != null) {
			if (tempList.Length >= 7) {
				lister.sizeDelta = new Vector2 ((tempList.Length >= 7)?tempList.Length*54:350, lister.sizeDelta.y);
			}
			list = new GameObject[tempList.Length];
			listID = new int[tempList.Length];
			for (int j = 0;j < tempList.Length;j ++){
					// Each button is created at this object's position and reparented, and its
					// scale is reset to one after SetParent.
					list[j] = Instantiate(tagButton,transform.position,Quaternion.identity) as GameObject;
					list[j].transform.SetParent(lister.transform);
					list[j].transform.localScale = Vector3.one;
					// The slots are 54 wide, and each button is centred in its slot: j=0 sits at
					// 27 and j=2 at 135.
					list[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(27+(j*54),0);
					// The id is stored as the button's name, and show_This parses it back.
					list[j].name = tempid[j].ToString();
					listID[j] = tempid[j];
					foreach (Transform t in list[j].transform){
						if (t.name == "Name"){
							t.GetComponent<RawImage>().texture = tempList[j];
						}
					}
			}
			// Scrolls the row back to y 0 after a rebuild.
			lister.anchoredPosition = new Vector2(lister.anchoredPosition.x,0);
		}
	}
	
	public void show(bool TF){
		// true selects Player1 (index 0). The mark texture is teamMark indexed by that player's
		// playerMark.
		int id = (TF)? 0:1;
		G_IT [id].GetComponent<RawImage> ().texture = Self08_GameInformation.Data.teamMark [Self08_GameInformation.playerMark [id]];
		G_ITC [id].GetComponent<RawImage> ().texture = Self08_GameInformation.Data.teamMark [Self08_GameInformation.playerMark [id]];
	}

	public void show(){
		// Same as show(bool), but the player is taken from useing.
		int id = (useing)? 0:1;
		G_IT [id].GetComponent<RawImage> ().texture = Self08_GameInformation.Data.teamMark [Self08_GameInformation.playerMark [id]];
		G_ITC [id].GetComponent<RawImage> ().texture = Self08_GameInformation.Data.teamMark [Self08_GameInformation.playerMark [id]];

	}

	public void upgrade_This(){
		// Sets the rate that the next buy_This passes to upgrade_ThisItem.
		tempRate = 2f;
		show ();
	}
	
	public void show_This(GameObject thisObj){
		// int.Parse throws if the name is not an integer. Names set by show_Type always are.
		int id = int.Parse(thisObj.name);
		if (useing) {
			Self08_GameInformation.playerMark[0] = id;
		}else{
			Self08_GameInformation.playerMark[1] = id;
		}
		show ();
	}

	private void checkEQ(){
		for (int i = 0; i < Self08_GameInformation.Item.Length; i++) {
			if (Self08_GameInformation.Item[i] == buyID){
				return;
			}
		}
	}
	
	public void equip_This(int num){
		// Writes into slot num directly, replacing whatever was there.
		Self08_GameInformation.Item [num] = buyID;
	}

	public void equip_This(GameObject disclick){
		// Fills the first empty (-1) slot. If every slot is full, disclick is shown instead.
		for (int i=0; i<Self08_GameInformation.Item.Length; i++) {
			if (Self08_GameInformation.Item [i] == -1){
				Self08_GameInformation.Item [i] = buyID;
				return;
			}
		}
		disclick.SetActive (true);
	}

	public void show_Att(GameObject showed){
	}

	public void reset(GameObject thisObj){
		// Every button except thisObj gets its children tagged "Button" made interactable and its
		// child "SLT" hidden.
		if (list != null) {
			for (int i=0;i<list.Length;i++){
				if (list[i] != thisObj){
					foreach (Transform t in list[i].transform){
						if (t.tag == "Button"){
							t.GetComponent<Button>().interactable = true;
						}else if (t.name == "SLT"){
							t.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	public static void refresh(){
		if (list != null) {
			for (int i=0;i<list.Length;i++){
				// Each button must carry UI00_Ship_Button. Its "X" child is shown when its cost
				// exceeds UI04_Cost_Count.Cost and hidden otherwise.
				if (list[i].GetComponent<UI00_Ship_Button>().get_cost() > UI04_Cost_Count.Cost){
					foreach (Transform t in list[i].transform){
						if (t.name == "X"){
							t.gameObject.SetActive(true);
						}
					}
				}else{
					foreach (Transform t in list[i].transform){
						if (t.name == "X"){
							t.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	public void buy_This(GameObject disclick){
		// With quick develop off, nothing is developed here; disclick is activated instead.
		if (quickDevelope) {
			buy_This(); 
		}else{
			disclick.SetActive (true);
		}
	}

	public void buy_This(){
		// On success, only the first button whose id equals buyID gets its "ShowL" text set to the
		// new itemLV.
		if (Self08_GameInformation.upgrade_ThisItem(standarCost,buyID,tempRate)) {
			Self08_GameInformation.Print.set_Text("Develope complete !");
			// listID holds each button's id, as show_Type filled it.
			if (listID != null) {
				for (int i=0;i<listID.Length;i++){
					if (listID[i] == buyID){
						foreach (Transform t in list[i].transform){
							if (t.name == "ShowL"){
								t.GetComponent<Text>().text = Self08_GameInformation.itemLV[listID[i]].ToString();
							}
						}
						break;
					}
				}
			}
		}
	}

	public void quick_Develope(GameObject tog){
		// Mirrors the toggle's state into the static flag.
		quickDevelope = tog.GetComponent<Toggle> ().isOn;
	}
}
