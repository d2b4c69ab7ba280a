/*
 * Holds game-wide state in static fields that every scene reads and writes: player progress,
 * coins, ship and item levels, the current battle's setup, and its outcome counters. Awake sizes
 * the per-ship and per-item arrays from the Self03_Data component on the same GameObject, and
 * Start then fills them with defaults before preloading the save file and running the first scene
 * setup. Shop methods spend CoinS to raise levels. Battle methods scan PlayerFleet and ComFleet
 * for survivors, advance waves, and total repair cost and survival rate. Filter helpers count
 * matches, then fill an exact-size array, returning null when nothing matches.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Self08_GameInformation : MonoBehaviour 
{

	public static Self03_Data Data;

	public static bool FirstTime = false;

	public static float ScaleOff;

	public static GameObject[] ShipSet;

	public static GameObject[] ItemSet;

	public static sbyte tempEQ = -1;

	public static int ShipSetNum = 0;

	public static String[] ShipName;

	public static int[] ShipCost;

	public static sbyte[] ShipType;

	public static int[] ShipStage;

	public static int[] DropStage;

	public static int MaxLV = 200;

	public static Self12_MapController MapCtrler;

	public static UI_SetText Print;

	public static bool IsPause = true;

	public static bool IsEnglish = true;

	public static string PlayerName = "Com";

	public static int volume = 25;

	public static int PlayerLevel = 1;
	
	public static int PlayereEXP = 0;

	public static int[] playerMark = new int[2];

	public static int CoinS = 50000;

	public static int CoinN = 0;

	public static int Ladder = 1;

	public static int StageLevel = 1;
	
	public static int[] Item = new int[3];

	public static String NextScene;

	public static int age = 1;

	public static sbyte FCmonth = 0;

	public static sbyte FCday = 0;

	public static sbyte FChour = 0;

	public static sbyte FCminute = 0;

	public static int[] enemyMark = new int[2];

	public static Texture MisType = null;

	public static GameObject HPTGTBar;

	public static GameObject HPBar;

	public static int TargetSup = 100;
	
	public static GameObject[] shipChanelU = new GameObject[10];

	public static GameObject[] shipChanelD = new GameObject[10];

	public static bool[] PngList;
	
	public static int[] itemLV;

	/// <summary>
	/// Per-ship state: -2 leaves a ship out of get_ShipSet, -1 lists it there but not in
	/// get_ShipSetBuy or get_BuyNum, and 0 or more is the bought level.
	/// </summary>
	public static int[] shipLV;

	public static sbyte[] ShipEQ;

	public static string[] ShipEQInfo;

	public static int stageID;

	public static String stageName;

	public static int PortType = -1;

	public static int AIBonus;

	public static bool isMain;

	public static bool isOther;

	public static bool isUpdate;

	public static string PlayerTag = "Player1";

	public static bool isRandom;

	public static bool isBonus;

	public static bool BonusCASH = false;
	
	public static bool BonusEXP = false;
	
	public static bool BonusPNG = false;
	
	public static bool BonusSHIP = false;
	
	public static bool BonusSKILL = false;

	public static int TDestroy = 0;
	
	public static int EDestroy = 0;
	
	public static int SDestroy = 0;
	
	public static int LeftRate = 0;
	
	public static int RepairCost = 0;
	
	public static int DestroyCost = 0;
	
	public static bool IsOnline;

	public static bool IsInfinityMode;

	public static bool IsRetreat;

	public static bool IsNormal;

	public static bool IsBaseMode;

	public static bool IsAttackMode;

	public static bool IsTargetMode;

	public static bool IsPVC;
	
	public static int RewardsEXP;

	public static int Rewards;

	public static int SAIRank;

	public static int TimeLimit;

	public static int EnemyLimit;

	public static String enemyName;

	public static int PortPlace;

	public static int WaveNum;

	public static int Wave;

	public static int Support;

	public static Vector2[] dePos;

	public static int[] ComFleetID;

	public static Vector2[] ComFleetPos;

	/// <summary>
	/// Parallel to ComFleetID and ComFleetPos, so entry i of all three arrays describes the same
	/// enemy ship.
	/// </summary>
	public static int[] ComFleetWave;

	public static int shipNum;

	public static String AlliyTag;

	public static int TGTNum;

	public static Vector2 playerTGT;

	public static Vector2 comTGT;

	public static GameObject[] PlayerFleet;

	public static GameObject[] ComFleet;

	public static Self05_GameBoard OurBoard;

	public static Self05_GameBoard EnemyBoard;

	public static Self15_PortInitial PortBoard;

	public static Self18_HealthPointMega HPMega;

	public static GameObject WinPanel;
	
	public static GameObject LossPanel;
	
	public static GameObject Light1Panel;
	
	public static GameObject Light2Panel;
	
	public static int actions = 0;
	
	public static float timePath = 0f;
	
	public static int hitTimes = 0;

	public static int score = 10000;

	void Awake()
	{
		// Awake runs before any Start, so these arrays already have their final lengths when Start
		// and the static helpers index into them.
		ShipSetNum = GetComponent<Self03_Data> ().get_ShipNum ();
		int itemNum = GetComponent<Self03_Data> ().D_ItemUI.Length;
		ShipName = new string[ShipSetNum];
		ShipCost = new int[ShipSetNum];
		ShipType = new sbyte[ShipSetNum];
		shipLV = new int[ShipSetNum];
		itemLV = new int[itemNum];
		ShipStage = new int[ShipSetNum];
		DropStage = new int[ShipSetNum];
		ShipEQ = new sbyte[ShipSetNum];
		ShipEQInfo = new string[ShipSetNum];
		PngList = new bool[GetComponent<Self03_Data> ().teamMark.Length];
	}
	
	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<shipLV.Length; i++)
		{
			// Every ship starts at -2, and only the indices set just below start at level 0.
			shipLV[i] = -2;
		}
		shipLV [0] = 0;
		shipLV [6] = 0;
		shipLV [53] = 0;

		for(int i=0; i<itemLV.Length; i++)
		{
			itemLV [i] = -1;
			// A debug value above 100 starts every item at level 0 instead of -1.
			if (Data.debug > 100) {
				itemLV [i] = 0;
			}
		}
		itemLV [0] = 0;

		for(int i=0; i<Item.Length; i++)
		{
			Item[i] = -1;
		}

		for(int i=0; i<PngList.Length; i++)
		{
			PngList[i] = false;
		}
		PngList [0] = true;
		PngList [1] = true;
		PngList [3] = true;
		PngList [53] = true;

		// The defaults above are written first, so whatever PreLoadFile restores overwrites them.
		Self10_IO.PreLoadFile ();
		GetComponent<Con02_Scene_Switch> ().FirstSet ();
	}

	public static bool loader()
	{
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + "//" + Self10_IO.fname);
		// With no save file, this marks a first run, sets the two default player marks, and writes
		// a new file, returning true without loading. Otherwise it returns whatever LoadFile
		// reports.
		if (!fi.Exists) 
		{
			FirstTime = true; 
			playerMark [0] = 0;
			playerMark [1] = 1;
			Self10_IO.SaveFile ();
			return true;
		} 
		else 
		{
			return Self10_IO.LoadFile();
		}
	}

	public static void countTotal()
	{
		int i = 0;
		int destroyed = 0;
		while(i<PlayerFleet.Length)
		{
			if(PlayerFleet[i]!=null)
			{
				int n = PlayerFleet[i].GetComponent<Con01_Ship>().get_ID();
				// The repair share grows with level. For example, cost 1000 at level 10 gives 1000
				// × 0.012 = 12, times a damage rate of 0.5 gives 6. The result adds to RepairCost,
				// which is not reset here.
				RepairCost += (int)(ShipCost[n] * (0.01f + 0.0002f * shipLV[n]) * PlayerFleet[i].GetComponent<Common03_HealthPoint>().get_DamageRate());
				destroyed += PlayerFleet[i].GetComponent<Con01_Ship>().get_SUP();
			}
			i++;
		}
		// Integer math: 30 destroyed support out of Support 120 gives 100 − 3000/120 = 75.
		LeftRate = 100 - destroyed * 100 / Support;
	}

	//Last will not be destroyed
	public static void countTotal(GameObject last)
	{
		int i = 0;
		int destroyed = 0;
		while(i<PlayerFleet.Length)
		{
			if(PlayerFleet[i]!=null && PlayerFleet[i]!=last)
			{
				int n = PlayerFleet[i].GetComponent<Con01_Ship>().get_ID();
				RepairCost += (int)(ShipCost[n] * (0.01f + 0.0002f * shipLV[n]) * PlayerFleet[i].GetComponent<Common03_HealthPoint>().get_DamageRate());
				destroyed += PlayerFleet[i].GetComponent<Con01_Ship>().get_SUP();
			}
			i++;
		}
		LeftRate = 100 - destroyed * 100 / Support;
	}

	public static int get_BuyNum()
	{
		int num = 0;
		for(int i=0; i<shipLV.Length; i++)
		{
			if(shipLV[i]>-1)num ++;
		}
		return num;
	}

	/// <summary>
	/// Returns as soon as one player ship remains. Only an empty fleet records a loss and totals
	/// the battle.
	/// </summary>
	public static void isPlayerAlive()
	{
		for(int i=0; i<PlayerFleet.Length; i++)
		{
			if(PlayerFleet[i]!=null)
			{
				return;
			}
		}
		Data.GetComponent<Connect02_GameConnect>().set_Winner(false);
		countTotal();
	}

	public static bool buy_This(int ID)
	{
		// The purchase succeeds only if CoinS stays at zero or above. Buying sets the level to 0,
		// which makes the ship count as owned.
		if(CoinS - ShipCost[ID]>=0)
		{
			CoinS -= ShipCost[ID];
			shipLV[ID]=0;
			return true;
		}
		return false;
	}

	public static bool upgrade_This(int ID, float rate)
	{
		// The upgrade price grows geometrically with level. For example, cost 1000, rate 1.5,
		// level 2 gives 1000 × 0.1 × 2.25 = 225.
		if(CoinS - (int)(ShipCost[ID]*0.1f*Mathf.Pow(rate,shipLV[ID]))>=0)
		{
			CoinS -= (int)(ShipCost[ID]*0.1f*Mathf.Pow(rate,shipLV[ID]));
			shipLV[ID]++;
			return true;
		}
		return false;
	}

	public static bool upgrade_ThisItem(int standarCost, int ID, float rate)
	{
		// The check compares the unrounded float price, but the deduction truncates it to int.
		if(CoinS - standarCost*Mathf.Pow(rate,itemLV[ID])>=0)
		{
			CoinS -= (int)(standarCost*Mathf.Pow(rate,itemLV[ID]));
			itemLV[ID]++;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes the ship from both lane arrays, then counts the enemy ships still present, leaving
	/// gOb out even if it is still referenced. Below EnemyLimit, it spawns wave 1's ship list at
	/// the given index.
	/// </summary>
	public static void RainForcement(GameObject gOb, int index)
	{
		int total = 0;
		for(int i=0; i<shipChanelU.Length; i++)
		{
			if(shipChanelU[i]==gOb)
			{
				shipChanelU[i]=null;
			}
			if (shipChanelD [i] == gOb) 
			{
				shipChanelD [i] = null;
			}
		}
		for(int i=0; i<ComFleet.Length; i++)
		{
			if(ComFleet[i]!=null && ComFleet[i]!=gOb)
			{
				total ++;
			}
		}
		if (total < EnemyLimit) 
		{
			EnemyBoard.AutoRainForce (get_shipData (1), index);
		}
	}

	public static void infinityUpgrade()
	{
		// At wave 50 both checks pass, so AIBonus rises by 4 and SAIRank by 1. At wave 10 only
		// AIBonus rises.
		if (Wave % 10 == 0) 
		{
			AIBonus += 4;
		}
		if (Wave % 50 == 0) 
		{
			SAIRank ++;
		}
	}

	public static void isComAlive()
	{
		for(int i=0; i<ComFleet.Length; i++)
		{
			if(ComFleet[i]!=null)
			{
				return;
			}
		}
		// Infinity mode applies a set_ShipP value of -1 on every fifth wave and -0.2 on other
		// waves. It also raises Ladder and CoinN to the reached wave and scales Rewards. For
		// example, 100 at wave 3 becomes 40 + 3 = 43.
		if (IsInfinityMode) 
		{
			if (Wave % 5 == 0) 
			{
				for(int i=0; i<PlayerFleet.Length; i++)
				{
					if(PlayerFleet[i]!=null)
					{
						PlayerFleet[i].GetComponent<Common03_HealthPoint>().set_ShipP(-1f);
					}
				}
				if(Wave>Ladder)
				{
					Ladder = Wave + 1;
				}
			} 
			else 
			{
				for(int i=0; i<PlayerFleet.Length; i++)
				{
					if(PlayerFleet[i]!=null)
					{
						PlayerFleet[i].GetComponent<Common03_HealthPoint>().set_ShipP(-0.2f);
					}
				}
			}

			if(CoinN < Wave)
			{
				CoinN = Wave;
			}

			infinityUpgrade();
			Rewards = (int)(Rewards * 0.4f) + Wave;
		}
		// The wave advances after the infinity handling, so those checks see the wave just
		// cleared.
		Wave ++;

		// Past the last wave the player wins. Otherwise the next wave's ships and positions are
		// placed together.
		if (Wave > WaveNum) 
		{
			Data.GetComponent<Connect02_GameConnect>().set_Winner(true);
			countTotal();
		} 
		else 
		{
			EnemyBoard.BoardInitialCom (get_shipData (Wave), get_posData (Wave));
		}
	}

	public static Vector2 getSShipPos()
	{
		// With equal odds, this picks the first or the last surviving player ship. It returns
		// Vector2.zero if none remain.
		if(UnityEngine.Random.Range(0,100)<50)
		{
			for (int i = 0; i < PlayerFleet.Length; i++) 
			{
				if(PlayerFleet[i]!=null)
				{
					return (Vector2)PlayerFleet[i].transform.position;}
			}
		}
		else
		{
			for (int i = PlayerFleet.Length - 1; 0 <= i; i--) 
			{
				if(PlayerFleet[i]!=null)
				{
					return (Vector2)PlayerFleet[i].transform.position;}
			}
		}
		return Vector2.zero;
	}
	
	public static Transform getSShipObj()
	{
		// Returns the first surviving ship whose isSub is false, or null if there is none.
		for (int i = 0; i < PlayerFleet.Length; i++) 
		{
			if(PlayerFleet[i]!=null && PlayerFleet[i].GetComponent<Common03_HealthPoint>().isSub==false)
			{
				return PlayerFleet[i].transform;
			}
		}
		return null;
	}

    
	public static int[] get_shipData (int waveNum)
	{
		int num = 0;
		int i = 0;
		int j = 0;
		// The first pass counts matching entries to size the result, and the second copies them in
		// array order. That order is the same as in get_posData, so result k of both describes one
		// ship.
		while (i<ComFleetWave.Length) 
		{
			if(ComFleetWave[i] == waveNum)
            {
                num++;
			}
			i++;
		}
		int[] shipIDs = new int[num];
		i = 0;
		while (i<ComFleetWave.Length) 
		{
			if(ComFleetWave[i] == waveNum)
			{
				shipIDs[j] = ComFleetID[i];
				j++;
			}
			i++;
		}
		return shipIDs;
	}

	public static Vector2[] get_posData (int waveNum)
	{
		int num = 0;
		int i = 0;
		int j = 0;
		while (i<ComFleetWave.Length) 
		{
			if(ComFleetWave[i] == waveNum)
			{
				num++;
			}
			i++;
		}
		Vector2[] positions = new Vector2[num];
		i = 0;
		while (i<ComFleetWave.Length) 
		{
			if(ComFleetWave[i] == waveNum)
			{
				positions[j] = ComFleetPos[i];
				j++;
			}
			i++;
		}
		return positions;
	}
	
	public static bool isAlliy(String check)
	{
		if(check == PlayerTag || check == AlliyTag)
		{
			return true;
		}
		return false;
	}

	public static GameObject[] get_ShipSet(int ID)
	{
		int num = 0;
		for(int i=0; i<ShipType.Length; i++)
		{
			// Includes levels -1 and above, which lists unbought ships that are not hidden.
			if(ShipType[i] == ID && shipLV[i] > -2)
			{
				num ++;
            }
		}
		if (num != 0) 
		{
			GameObject[] returnArray = new GameObject[num];
			num = 0;
			for (int i = 0; i < ShipType.Length; i++) 
			{
				if(ShipType[i] == ID && shipLV[i] > -2)
				{
					returnArray[num] = ShipSet[i];
					num++;
				}
			}
		    return returnArray;
		}
		return null;
	}

	public static GameObject[] get_ShipSetBuy(int ID)
	{
		int num = 0;
		for(int i=0; i<ShipType.Length; i++)
		{
			// Only levels 0 and above, meaning bought ships, are included.
			if(ShipType[i] == ID && shipLV[i] > -1)
			{
				num ++;
            }
		}
		if (num != 0) 
		{
			GameObject[] returnArray = new GameObject[num];
			num = 0;
			for (int i = 0; i < ShipType.Length; i++) 
			{
				if(ShipType[i] == ID && shipLV[i] > -1)
				{
					returnArray[num] = ShipSet[i];
					num++;
				}
			}
		    return returnArray;
		}
		return null;
	}

	public static GameObject[] get_ItemSet(int ID)
	{
		int num = 0;
		string[] name;
		for(int i=0; i<ItemSet.Length; i++)
		{
			// The type comes from the third "_"-separated part of the object name. A name with
			// fewer parts, or a part that is not a number, throws. itemLV must align index for
			// index with ItemSet.
			name = Regex.Split(ItemSet[i].name, "_", RegexOptions.IgnoreCase);
			if(int.Parse(name[2]) == ID && itemLV[i] > -1)
			{
				num ++;
			}
		}
		if (num != 0) 
		{
			GameObject[] returnArray = new GameObject[num];
			num = 0;
			for (int i = 0; i < ItemSet.Length; i++) 
			{
				name = Regex.Split(ItemSet[i].name, "_", RegexOptions.IgnoreCase);
				if(int.Parse(name[2]) == ID && itemLV[i] > -1)
				{
					returnArray[num] = ItemSet[i];
					num++;
				}
			}
			return returnArray;
		}
		return null;
	}

	public static Texture[] get_MarkSet()
	{
		int num = 0;
		for(int i=0; i<PngList.Length; i++)
		{
			if(PngList[i])
			{
				num ++;
			}
		}
		if (num != 0) 
		{
			Texture[] returnArray = new Texture[num];
			num = 0;
			for (int i = 0; i < PngList.Length; i++) 
			{
				if(PngList[i])
				{
					// Returns the enabled mark textures in index order, while get_MarkSetInt
					// returns their indices in the same order.
					returnArray[num] = Data.teamMark[i];
					num++;
				}
			}
			return returnArray;
		}
		return null;
	}

	public static int[] get_MarkSetInt()
	{
		int num = 0;
		for(int i=0; i<PngList.Length; i++)
		{
			if(PngList[i])
			{
				num ++;
			}
		}
		if (num != 0) 
		{
			int[] returnArray = new int[num];
			num = 0;
			for (int i = 0; i < PngList.Length; i++) 
			{
				if(PngList[i])
				{
					returnArray[num] = i;
					num++;
				}
			}
			return returnArray;
		}
		return null;
	}
}
