using UnityEngine;
using System.Text.RegularExpressions;

public class Self03_Data : MonoBehaviour {

	private Vector2[] posData;  //Position data
	private int[] shipData;		//ID Data
	private int[] faceData;		//Face Data

	public string version = ""; //Version code
	public float debug = 0f; //is debug
	public bool payVersion;
    /**! Obj for effect and use*/
    public GameObject Explode;  //Explode effect general
    public GameObject ExplodeAA; //Exploede effect for AAs
    public GameObject ExplodeC; //Explode effect for CA
    public GameObject ExplodeP; //Explode effect for Plane
    public GameObject ExplodePC; //Plane craft
    public GameObject ExplodeW; //Explode effect of weapons
    public GameObject ExplodeWB; //Explode effect for weapon in BossMode
    public GameObject HPTGTBar; //hp bar upon target
    public GameObject HPBar; //hp bar of ships 
    public GameObject ExplodeSB; //Ship explosion in menu version 
    public GameObject ExplodeSR; //Ship explotion version by script
    public GameObject ExplodeSBR; //Ship explotion but r == y
    /** General data type */
    public GameObject CargoEQ; //cargo
    public GameObject CargoCASH; //cash
    public GameObject CargoEXP; //exp
    public GameObject CargoSHIP; //ship
    public GameObject CargoITEM;

	public GameObject abilityShow; //Ability show in board scene

    //Data
    public GameObject[] D_WeaponUI; //Weapon UI Sample
    public GameObject[] D_ItemUI; //Item Sample
    public GameObject[] D_Ship; //Ship Set
    public GameObject[] D_Com; //Set of CIs
    public GameObject[] D_Port; //Port Block Set
    public Texture[] teamMark; //team mark -1 = obs 0 == red 1 == blue +1 not used
    //Status
    private float blockSize; //block size of ports


	// Use this for initialization
	void Awake () {

		//Link it
		Self08_GameInformation.Data = this;
		if (payVersion) {
			GetComponent<AdBanner>().enabled = false;
			Debug.Log(debug + version + ".V");
		}else{
			Debug.Log(debug + version + ".F");
		}

	}
	void Start(){

		blockSize = GameObject.Find ("RealButton").GetComponent<RectTransform> ().rect.width;
        Self08_GameInformation.ScaleOff = GameObject.Find("Canvas").transform.localScale.x;
	}
    public int[] randSet(int min, int max)
    {
        int[] result;
        int count = 0;
        string[] temp;
        //Count Out the legnth
        for (int i = 0; i < D_Com.Length; i++)
        {
            // D_Com names are split on "_"; field 1 equal to "B" marks the boss set and field 4 is
            // an integer level, so names with fewer fields throw.
            temp = Regex.Split(D_Com[i].name, "_", RegexOptions.IgnoreCase);
            // min and max are both inclusive.
            if (temp[1] != "B" && int.Parse(temp[4]) >= min && int.Parse(temp[4]) <= max)
            {
                count++;
            }
        }
        // Two passes: first count to size the array, then fill it with the matching D_Com indices
        // in list order.
        result = new int[count];
        count = 0;
        for (int j = 0; j < D_Com.Length; j++)
        {
            temp = Regex.Split(D_Com[j].name, "_", RegexOptions.IgnoreCase);
            if (temp[1] != "B" && int.Parse(temp[4]) >= min && int.Parse(temp[4]) <= max)
            {
                result[count++] = j;
            }
        }

        return result;
    }
    public int[] randSetB()
    {
        int[] result;
        int count = 0;
        string[] temp;
        //Count Out the legnth
        for (int i = 0; i < D_Com.Length; i++)
        {
            temp = Regex.Split(D_Com[i].name, "_", RegexOptions.IgnoreCase);
            if (temp[1] == "B")
            {
                count++;
            }
        }
        result = new int[count];
        count = 0;
        for (int j = 0; j < D_Com.Length; j++)
        {
            temp = Regex.Split(D_Com[j].name, "_", RegexOptions.IgnoreCase);
            if (temp[1] == "B")
            {
                result[count++] = j;
            }
        }

        return result;
    }

    public GameObject get_AbilityShower(){
		return abilityShow;
	}

    public Texture get_Mark(int ID){
        // Only the upper bound is checked; a negative ID throws instead of returning null.
        if (ID < teamMark.Length)
        {
            return teamMark[ID];
        }
        else
        {
            return null;
        }
    }
	public GameObject[] get_ShipSet(){
		return D_Ship;
	}
	public int get_ShipNum(){
		return D_Ship.Length;
	}
	public GameObject get_WeaponUI(int ID){
		if (ID < D_WeaponUI.Length) {
			return D_WeaponUI [ID];
		} else {
			return null;
		}
	}
	public GameObject get_CShip(int ID){
		if (ID < D_Com.Length) {
			return D_Com [ID];
		} else {
			return null;
		}
	}
	public GameObject get_Port(int ID){
		if (ID < D_Port.Length) {
			return D_Port [ID];
		} else {
			return null;
		}
	}
	public float get_blockSize(){
		return blockSize;
	}
	public Vector2[] get_posData(){
		return posData;
	}
	public int[] get_shipData(){
		return shipData;
	}
	public int[] get_faceData(){
		return faceData;
	}
	/// <summary>
	/// Stores the arrays themselves, so later changes by the caller show up here.
	/// </summary>
	public void set_ShipData(int[] dataS, Vector2[] dataP, int[] dataF){
		shipData = dataS;
		posData = dataP;
		faceData = dataF;
	}

}
