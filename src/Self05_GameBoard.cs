/*
 * Builds and runs one side of the battle. Start uses the network role and serverSide to decide
 * whether this board takes the local player's mouse targeting, runs the computer's automatic
 * targeting, or only registers as the enemy view in Self08_GameInformation. BoardInitial spawns
 * the player fleet. BoardInitialCom spawns the computer fleet (generated per wave in infinity
 * mode) and fills the shared shipChanelU/shipChanelD lane arrays, and AutoRainForce later drops
 * one replacement ship into a free lane of those arrays. Update feeds playerTGT or comTGT, with
 * the computer retargeting on a cooldown derived from SAIRank. AutoRainForce writes into the
 * comfleet and ComFleet arrays that BoardInitialCom creates, so it must come after it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class Self05_GameBoard : MonoBehaviour
{ //Game View Class本体
	public Text shower;
	public GameObject warningU;
	public GameObject warningD;
	public Texture wtU;
	public Texture wtD;
	public Texture dtU;
	public Texture dtD;
	public GameObject ATmark;
	/// <summary>
	/// Half-width of the square around the targeted ship in which the computer aims, set in Start;
	/// for example SAIRank 2, S_AILost 1 and ScaleOff 1 give (90 - 30) * 1 * 1 = 60.
	/// </summary>
	private float accuracy;
	public GameObject blockType; //ブロックの種別明示用
	public GameObject shipSet; //船生成時に登録するゲームオブジェクト
	public bool serverSide; //連番 ID クライアントのFalse、サーバーのTrue？
	public GameObject frame;
	public GameObject frameE;
	/// <summary>
	/// Static, so the collider found by the player-side board in Start is shared by every instance;
	/// only that board reads it, in Update.
	/// </summary>
	private static BoxCollider2D G_TGTBoard; //照準を動かす範囲、盤面上に設置、トリガーの衝突判定
	/// <summary>
	/// Player ships spawned by BoardInitial, opened for fire on the first valid click.
	/// </summary>
	private Const00_DrageEven[] fleet; //船のコントローラーを格納
	/// <summary>
	/// Computer ships from BoardInitialCom; AutoRainForce replaces single slots by index.
	/// </summary>
	private Const00_DrageEven[] comfleet;
	/// <summary>
	/// Time.time of the computer's last target pick; 0 means a new pick is due.
	/// </summary>
	private float startCD;
	/// <summary>
	/// Set by the first valid click on the player board or by AIStarter; the computer only targets
	/// while it is true.
	/// </summary>
	private bool freeFire;
	/// <summary>
	/// Count of ships spawned by the last fleet call; Update loops over fleet up to this count.
	/// </summary>
	private int shipNum;
	private Vector2 max;
	private Vector2 min;
	private Vector2 temp;
	/// <summary>
	/// Only the server's own board sets this in Start; AIStarter and the computer's aim clamp treat
	/// it as the board centre.
	/// </summary>
	public static Vector2 rectRange; //盤面の中心位置を設定するためパブリック
	private Color cw = new Color(1.0F, 0.62F, 0.0F);
	private Color cd = new Color(0.9F, 0.0F, 0.0F);

	/// <summary>
	/// Frame counter for the computer board's periodic alive checks.
	/// </summary>
	private int count;
	private bool userAuthorize;
	private bool comAuthorize;
	/// <summary>
	/// Base retarget cooldown in seconds, reduced in Start by AI rank and then scaled by
	/// S_AIIncrease.
	/// </summary>
	private float maxCD = 3.9f;

	/// <summary>
	/// Turns on computer firing and gives a first target within 180 * ScaleOff of rectRange per
	/// axis; integer Random.Range returns -180 to 179.
	/// </summary>
	public void AIStarter()
	{
		freeFire = true; //発射開始
		Self08_GameInformation.comTGT = rectRange + new Vector2(UnityEngine.Random.Range(-180, 180) * Self08_GameInformation.ScaleOff, UnityEngine.Random.Range(-180, 180) * Self08_GameInformation.ScaleOff); //目標値
	}

	void Start()
	{
		// Example: SAIRank 2 and S_AIIncrease 1 give 3.9 - 1.4 = 2.5 seconds; the computer-side
		// branch below removes another 0.5 per rank, giving 1.5.
		maxCD -= Self08_GameInformation.SAIRank * 0.7f;
		maxCD *= Self17_ItemeInformation.S_AIIncrease;
		accuracy = ((90 - Self08_GameInformation.SAIRank * 15) * Self17_ItemeInformation.S_AILost) * Self08_GameInformation.ScaleOff;

		// Exactly one branch runs: each machine's own board takes mouse input as OurBoard, the
		// server's other board gets the AI in player-versus-computer play, and every remaining
		// case only registers as EnemyBoard.
		if (Connect02_GameConnect.isServer && serverSide)
		{
			userAuthorize = true;
			Self08_GameInformation.OurBoard = this;
			rectRange = transform.position;
		}
		else if (Connect02_GameConnect.isServer && !serverSide && Self08_GameInformation.IsPVC)
		{
			comAuthorize = true;
			maxCD = maxCD - Self08_GameInformation.SAIRank * 0.5f;
			Self08_GameInformation.EnemyBoard = this;
		}
		else if (Connect02_GameConnect.isClient && !serverSide)
		{
			userAuthorize = true;
			Self08_GameInformation.OurBoard = this;
		}
		else
		{
			Self08_GameInformation.EnemyBoard = this;
		}


		if (userAuthorize)
		{
			frame.SetActive(true);

			// The click area is the opposing board: a client finds BoardS, the server finds
			// BoardC, and with neither role G_TGTBoard stays unset.
			if (Connect02_GameConnect.isClient)
			{
				G_TGTBoard = GameObject.Find("BoardS").GetComponent<BoxCollider2D>();
			}
			else if (Connect02_GameConnect.isServer)
			{
				G_TGTBoard = GameObject.Find("BoardC").GetComponent<BoxCollider2D>();
			}
			else
			{
			}
		}
		else
		{
			frameE.SetActive(true);
		}

		//port
		if ((Self08_GameInformation.IsBaseMode && serverSide) || ((Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsTargetMode) && !serverSide))
		{
			// A port goes on the server-side board in base mode, or on the other board in attack
			// or target mode; it is parented here, centred, reset to unit scale and published as
			// PortBoard.
			GameObject port = Instantiate(Self08_GameInformation.Data.get_Port(Self08_GameInformation.PortType)) as GameObject;
			port.transform.SetParent(gameObject.transform);
			port.SetActive(true);
			port.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			port.transform.localScale = Vector3.one;
			Self08_GameInformation.PortBoard = port.GetComponent<Self15_PortInitial>();
		}
	}
	/// <summary>
	/// Nothing runs while paused.
	/// </summary>
	void Update()
	{
		if (!Self08_GameInformation.IsPause)
		{
			if (userAuthorize)
			{
				// The raw Input.mousePosition is tested against the collider, so a click counts
				// only inside G_TGTBoard.
				if (Input.GetKeyDown(KeyCode.Mouse0) && G_TGTBoard.OverlapPoint(Input.mousePosition))
				{

					Self08_GameInformation.playerTGT = Input.mousePosition; //プレイヤー索敵データ

					ATmark.transform.position = Input.mousePosition;
					// Only the first valid click shows ATmark and opens fire; later clicks just
					// move the target.
					if (!freeFire)
					{
						freeFire = true;
						ATmark.SetActive(true);
						for (int i = 0; i < shipNum; i++)
						{
							// Ships destroyed since spawning compare equal to null and are
							// skipped.
							if (fleet[i] != null)
							{
								fleet[i].open_FireS();
							}
						}
					}
				}
			}
			else
			{
				if (comAuthorize && freeFire)
				{
					count++;
					// Every 15th frame both sides are checked for surviving ships.
					if (count == 15)
					{
						count = 0;
						Self08_GameInformation.isComAlive();
						Self08_GameInformation.isPlayerAlive();
					}
					if (startCD == 0)
					{
						startCD = Time.time;
						temp = Self08_GameInformation.getSShipPos(); //目標値
						// The aim window is the target ship's position plus or minus accuracy,
						// clamped to 180 * ScaleOff around rectRange; with ScaleOff 1, centre
						// (0,0), ship at (150,0) and accuracy 60, x spans 90 to 180 and y spans
						// -60 to 60.
						max.x = (temp.x + accuracy) > rectRange.x + 180 * Self08_GameInformation.ScaleOff ? (rectRange.x + 180 * Self08_GameInformation.ScaleOff) : (temp.x + accuracy);
						min.x = (temp.x - accuracy) < rectRange.x - 180 * Self08_GameInformation.ScaleOff ? (rectRange.x - 180 * Self08_GameInformation.ScaleOff) : (temp.x - accuracy);
						max.y = (temp.y + accuracy) > rectRange.y + 180 * Self08_GameInformation.ScaleOff ? (rectRange.y + 180 * Self08_GameInformation.ScaleOff) : (temp.y + accuracy);
						min.y = (temp.y - accuracy) < rectRange.y - 180 * Self08_GameInformation.ScaleOff ? (rectRange.y - 180 * Self08_GameInformation.ScaleOff) : (temp.y - accuracy);
						// Random.Range(1, 100) yields 1 to 99, so at rank 0 a new comTGT is taken
						// on 69 of 99 rolls; otherwise the previous target stays for this cycle.
						if (UnityEngine.Random.Range(1, 100) > 30 - Self08_GameInformation.SAIRank * 6)
						{
							Self08_GameInformation.comTGT = new Vector2(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y));
						}
					}
				}
			}

			// Clears startCD once maxCD seconds have passed since the last pick, so the next
			// Update picks again.
			if (Time.time - startCD >= maxCD)
			{
				startCD = 0;
			}
		}
	}

	/// <summary>
	/// Spawns one ship per shipData entry, reading posData and faceData at the same index, so both
	/// need at least that many entries; ships get the Player tag and go into fleet, and into
	/// PlayerFleet only when Player equals PlayerTag.
	/// </summary>
	public void BoardInitial(int[] shipData, Vector2[] posData, int[] faceData, string Player)
	{

		fleet = new Const00_DrageEven[shipData.Length];

		GameObject demu;

		int i;

		GameObject[] fleetBook = new GameObject[shipData.Length];

		for (i = 0; i < shipData.Length; i++)
		{
			if (!Self08_GameInformation.IsOnline)
			{
                demu = Instantiate(Self08_GameInformation.ShipSet[shipData[i]], Vector3.zero, Quaternion.identity) as GameObject;
                demu.transform.SetParent(shipSet.transform);
                demu.tag = Player;
                demu.GetComponent<Common03_HealthPoint>().enabled = true;
                demu.GetComponent<Common03_HealthPoint>().setTGT(false);//正解を登録?
                // Facing 1 leaves the ship unrotated and each step adds 90 degrees, so facing 3
                // turns it 180 degrees.
                demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData[i] - 1)));
				demu.GetComponent<NetworkView>().enabled = false;
				demu.GetComponent<Const00_DrageEven>().enabled = true;
				demu.GetComponent<Const00_DrageEven>().reverse(faceData[i]);

                demu.GetComponent<RectTransform>().anchoredPosition = posData[i];

                demu.transform.localScale = Vector3.one;

                fleet[i] = demu.GetComponent<Const00_DrageEven>();
				fleetBook[i] = demu;
			}
			else
			{
				// Online ships come from Network.Instantiate in group 0, keep their NetworkView
				// and call send_Construct with the shipSet name.
				demu = Network.Instantiate(Self08_GameInformation.ShipSet[shipData[i]], Vector3.zero, Quaternion.identity, 0) as GameObject;
                demu.transform.SetParent(shipSet.transform);
                demu.tag = Player;
                demu.GetComponent<Common03_HealthPoint>().enabled = true;
                demu.GetComponent<Common03_HealthPoint>().setTGT(false);//正解を登録?
                demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData[i] - 1)));
				demu.GetComponent<Const00_DrageEven>().enabled = true;
				demu.GetComponent<Const00_DrageEven>().reverse(faceData[i]);

                demu.GetComponent<RectTransform>().anchoredPosition = posData[i];

                demu.GetComponent<Connect05_Constructer>().send_Construct(shipSet.name);
                demu.transform.localScale = Vector3.one;

                fleet[i] = demu.GetComponent<Const00_DrageEven>();
				fleetBook[i] = demu;
			}
		}

		// After the loop i equals shipData.Length.
		shipNum = i;

		if (Player == Self08_GameInformation.PlayerTag)
		{
			Self08_GameInformation.PlayerFleet = fleetBook;
		}
	}

	/// <summary>
	/// Picks infinity-mode ship ids for the current Wave; for example wave 42 gives 4 ships drawn
	/// from randSet(0, 7), and wave 35 gives 2 ships drawn from randSetB.
	/// </summary>
	public int[] get_InfinityData()
	{
		int ans = 0;
		int wave = Self08_GameInformation.Wave;
		int i;
		int x = 2;//shipData
		int y = 0;//taitanData

		// Every fifth wave fields 1 to 5 ships and other waves 3 to 5; this count must match
		// get_InfinityPos, because BoardInitialCom reads both arrays by the same index.
		if (wave % 5 == 0)
		{
			ans = 1;
			if (wave > 30)
			{
				ans++;
			}
			if (wave > 75)
			{
				ans++;
			}
			if (wave > 120)
			{
				ans++;
			}
			if (wave > 150)
			{
				ans++;
			}
		}
		else
		{
			ans = 3;
			if (wave > 40)
			{
				ans++;
			}
			if (wave > 80)
			{
				ans++;
			}
		}
		// x starts at 2 and rises at thirteen thresholds up to 15, and y rises from 0 at eight
		// thresholds above 105 up to 8; both go only to randSet.
		if (wave > 10)
		{
			x++;
		}
		if (wave > 15)
		{
			x++;
		}
		if (wave > 25)
		{
			x++;
		}
		if (wave > 30)
		{
			x++;
		}
		if (wave > 40)
		{
			x++;
		}
		if (wave > 45)
		{
			x++;
		}
		if (wave > 55)
		{
			x++;
		}
		if (wave > 60)
		{
			x++;
		}
		if (wave > 70)
		{
			x++;
		}
		if (wave > 75)
		{
			x++;
		}
		if (wave > 85)
		{
			x++;
		}
		if (wave > 90)
		{
			x++;
		}
		if (wave > 100)
		{
			x++;
		}
		if (wave > 105)
		{
			y++;
		}
		if (wave > 115)
		{
			y++;
		}
		if (wave > 120)
		{
			y++;
		}
		if (wave > 130)
		{
			y++;
		}
		if (wave > 135)
		{
			y++;
		}
		if (wave > 145)
		{
			y++;
		}
		if (wave > 150)
		{
			y++;
		}
		if (wave > 155)
		{
			y++;
		}

		int[] posDATA = new int[ans];
		int[] temp;
		if (wave % 5 != 0)
		{
			temp = Self08_GameInformation.Data.randSet(y, x);
		}
		else
		{
			temp = Self08_GameInformation.Data.randSetB();
		}

		if (posDATA.Length > 0)
		{
			for (i = 0; i < posDATA.Length; i++)
			{
				for (int j = 0; j < temp.Length; j++)
				{
					// Entry j is taken when the roll 0 to 99 falls below 100 / (entries left),
					// using integer division; with 4 entries the odds run 25, 33, 50 and then 100
					// percent, so the last entry always wins, and an empty temp leaves the slot 0.
					if (100 / (temp.Length - j) > UnityEngine.Random.Range(0, 100))
					{
						posDATA[i] = temp[j];
						break;
					}
				}
			}
			return posDATA;
		}
		return null;
	}

	/// <summary>
	/// Gives ship i column i * 2 and a row from one side chosen for the whole wave; Range(0, 10)
	/// above 5 (4 of 10 values) picks the negative side.
	/// </summary>
	public Vector2[] get_InfinityPos()
	{
		int ans = 0;
		int wave = Self08_GameInformation.Wave;
		if (wave % 5 == 0)
		{
			ans = 1;
			if (wave > 30)
			{
				ans++;
			}
			if (wave > 75)
			{
				ans++;
			}
			if (wave > 120)
			{
				ans++;
			}
			if (wave > 150)
			{
				ans++;
			}
		}
		else
		{
			ans = 3;
			if (wave > 40)
			{
				ans++;
			}
			if (wave > 80)
			{
				ans++;
			}
		}

		int i;
		Vector2[] posDATA = new Vector2[ans];
		int baseRow = 13;
		int direction = 1;
		if (UnityEngine.Random.Range(0, 10) > 5)
		{
			direction = -1;
			baseRow = -3;
		}
		if (posDATA.Length > 0)
		{
			for (i = 0; i < posDATA.Length; i++)
			{
				// Default rows are 13 to 15; the flipped side gives -3 to -5.
				if (i < 5)
				{
					posDATA[i].x = i * 2;
					posDATA[i].y = baseRow + direction * UnityEngine.Random.Range(0, 3);
				}
				else
				{
					posDATA[i].x = i * 2;
					posDATA[i].y = baseRow + direction * UnityEngine.Random.Range(7, 10);
				}
			}
			return posDATA;
		}
		return null;
	}

	/// <summary>
	/// Spawns the computer fleet; in infinity mode the given arrays are replaced by the generated
	/// wave and the level label is set.
	/// </summary>
	public void BoardInitialCom(int[] shipData, Vector2[] posData)
	{
		if (Self08_GameInformation.IsInfinityMode)
		{
			shipData = get_InfinityData();
			posData = get_InfinityPos();

			shower.text = Self08_GameInformation.enemyName + " LV: " + Self08_GameInformation.Wave;
		}

		comfleet = new Const00_DrageEven[shipData.Length];
		bool WU = false;
		bool WD = false;

		GameObject demu;

		int i, k, faceData = 1;

		GameObject[] fleetBook = new GameObject[shipData.Length];

		for (i = 0; i < shipData.Length; i++)
		{
			if (!Self08_GameInformation.IsOnline)
			{
                string[] ans;

                demu = Instantiate(Self08_GameInformation.Data.get_CShip(shipData[i]), Vector3.zero, Quaternion.identity) as GameObject;
                // The instantiated name must split on underscores into at least four parts with
                // integers in the third and fourth, or the parse throws.
                ans = Regex.Split(demu.name, "_", RegexOptions.IgnoreCase);

				int _posi = int.Parse(ans[2]);
				int _type = int.Parse(ans[3]);

	           demu.transform.SetParent(shipSet.transform);
               demu.GetComponent<Common03_HealthPoint>().enabled = true;
               demu.GetComponent<Common03_HealthPoint>().setTGT(false, i);//正解を登録?
                // With _type 2, rows 8 and up face 3 and light the upper warning, rows 2 and below
                // face 1 and light the lower one, and rows between face 1 only when Range(0, 4)
                // returns 3.
                if (posData[i].y >= (9 - _type * 0.5f))
				{
					faceData = 3;
					WU = true;
					warningU.GetComponent<RawImage>().texture = wtU;
					warningU.GetComponent<RawImage>().color = cw;
				}
				else if (posData[i].y <= (1 + _type * 0.5f))
				{
					faceData = 1;
					WD = true;
					warningD.GetComponent<RawImage>().texture = wtD;
					warningD.GetComponent<RawImage>().color = cw;
				}
				else
				{
					if (UnityEngine.Random.Range(0, 4) > 2)
					{
						faceData = 1;
					}
					else
					{
						faceData = 3;
					}
				}
                demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
				demu.GetComponent<NetworkView>().enabled = false;
				demu.GetComponent<Const00_DrageEven>().enabled = true;
				demu.GetComponent<Const00_DrageEven>().reverse(faceData);

                // For _posi 3 at column 4 and row 2, the anchored position is (3*18 + 4*36, 2*36)
                // = (198, 72).
                demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_posi * 18 + posData[i].x * 36, posData[i].y * 36);
                // A taitan ship switches its edge warning to the dt texture and cd colour; a later
                // ordinary ship at the same edge sets the wt texture again, so order matters.
                if (demu.GetComponent<Common03_HealthPoint>().taitan)
				{
					if (posData[i].y >= (9 - _type * 0.5f))
					{
						warningU.GetComponent<RawImage>().texture = dtU;
						warningU.GetComponent<RawImage>().color = cd;
					}
					else if (posData[i].y <= (1 + _type * 0.5f))
					{
						warningD.GetComponent<RawImage>().texture = dtD;
						warningD.GetComponent<RawImage>().color = cd;
					}
				}

				// Claims _posi lanes from column posData.x in both lane arrays, so column plus
				// _posi must stay within their length.
				for (k = 0; k < _posi; k++)
				{
					Self08_GameInformation.shipChanelU[(int)posData[i].x + k] = demu;
					Self08_GameInformation.shipChanelD[(int)posData[i].x + k] = demu;
				}

				demu.transform.localScale = Vector3.one;

				comfleet[i] = demu.GetComponent<Const00_DrageEven>();
				fleetBook[i] = demu;
			}
			else
			{
				// Online spawns place the ship at posData as given and skip name parsing, lane
				// claims and warnings.
				demu = Network.Instantiate(Self08_GameInformation.Data.get_CShip(shipData[i]), Vector3.zero, Quaternion.identity, 0) as GameObject;
                demu.transform.SetParent(shipSet.transform);
                demu.GetComponent<Common03_HealthPoint>().enabled = true;
                demu.GetComponent<Common03_HealthPoint>().setTGT(false);//正解を登録?
                demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
				demu.GetComponent<Const00_DrageEven>().enabled = true;
				demu.GetComponent<Const00_DrageEven>().reverse(faceData);

                demu.GetComponent<RectTransform>().anchoredPosition = posData[i];

                demu.GetComponent<Connect05_Constructer>().send_Construct(shipSet.name);
                demu.transform.localScale = Vector3.one;

                comfleet[i] = demu.GetComponent<Const00_DrageEven>();
				fleetBook[i] = demu;
			}
		}

		shipNum = i;

		Self08_GameInformation.ComFleet = fleetBook;

		// Each dePos entry marks lane 9 - x with this board's GameObject, in shipChanelU when y is
		// 4 or more and otherwise in shipChanelD; AutoRainForce leaves such lanes untouched.
		if (Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsTargetMode)
		{
			Vector2[] tempo = Self08_GameInformation.dePos;
			for (i = 0; i < tempo.Length; i++)
			{
				if (tempo[i].y >= 4)
				{
					Self08_GameInformation.shipChanelU[9 - (int)tempo[i].x] = gameObject;
				}
				else if (tempo[i].y <= 4)
				{
					Self08_GameInformation.shipChanelD[9 - (int)tempo[i].x] = gameObject;
				}
			}
		}


		// Warnings appear when not paused, and always in infinity mode.
		if (!Self08_GameInformation.IsPause || Self08_GameInformation.IsInfinityMode)
		{
			if (WU == true)
			{
				warningU.SetActive(true);
			}
			if (WD == true)
			{
				warningD.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Adds one random computer ship from shipData into slot num of comfleet and ComFleet; only the
	/// offline path spawns anything.
	/// </summary>
	public void AutoRainForce(int[] shipData, int num)
	{
		string[] ans;

		GameObject demu;

		int i, faceData = 0, _posi;
		int j, k, _random;
		int _type;
		bool _accept = false;

		j = 0;
		_random = 0;
		_posi = 0;

		_random = UnityEngine.Random.Range(0, shipData.Length);

		// Counts empty entries in both lane arrays, so a lane free on both sides counts twice.
		for (i = 0; i < Self08_GameInformation.shipChanelU.Length; i++)
		{
			if (Self08_GameInformation.shipChanelU[i] == null)
			{
				j++;
			}
			if (Self08_GameInformation.shipChanelD[i] == null)
			{
				j++;
			}
		}

		// Each free entry is accepted when a roll of 0 to 9 is below 10 / j (integer); with j at 4
		// that is a 20 percent chance, and j drops on each miss. A later acceptance overwrites
		// _posi, and with none accepted _posi stays 0 and only a log line notes it.
		for (i = 0; i < Self08_GameInformation.shipChanelU.Length; i++)
		{
			if (Self08_GameInformation.shipChanelU[i] == null)
			{
				if (UnityEngine.Random.Range(0, 10) < (10 / j))
				{
					_posi = i;
					_accept = true;
				}
				else
				{
					j--;
				}
			}
			if (Self08_GameInformation.shipChanelD[i] == null)
			{
				if (UnityEngine.Random.Range(0, 10) < (10 / j))
				{
					_posi = i;
					_accept = true;
				}
				else
				{
					j--;
				}
			}
		}

		if (!_accept) { Debug.Log("ERR : Place"); }

		if (!Self08_GameInformation.IsOnline)
		{
			demu = Instantiate(Self08_GameInformation.Data.get_CShip(shipData[_random]), Vector3.zero, Quaternion.identity) as GameObject;
			ans = Regex.Split(demu.name, "_", RegexOptions.IgnoreCase);

			// Field 2 of the name is read as the width here, the same field BoardInitialCom reads
			// into _posi.
			_type = int.Parse(ans[2]);
			// A ship wider than the lanes left from _posi takes the last lanes it fits.
			if (_posi + _type > Self08_GameInformation.shipChanelU.Length) { _posi = Self08_GameInformation.shipChanelU.Length - _type; }

			demu.transform.SetParent(shipSet.transform);
			demu.GetComponent<Common03_HealthPoint>().enabled = true;
			demu.GetComponent<Common03_HealthPoint>().setTGT(false, num);//正解を登録?
			demu.GetComponent<NetworkView>().enabled = false;

			// In retreat the ship faces 1 and enters at y -108 with 1-in-4 odds, otherwise it
			// faces 3 at y 540; x is _type * 18 + _posi * 36.
			if (Self08_GameInformation.IsRetreat)
			{
				if (UnityEngine.Random.Range(0, 4) > 2)
				{
					faceData = 1;
					demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
					demu.GetComponent<Const00_DrageEven>().enabled = true;
					demu.GetComponent<Const00_DrageEven>().reverse(faceData);
					demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, -108);
				}
				else
				{
					faceData = 3;
					demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
					demu.GetComponent<Const00_DrageEven>().enabled = true;
					demu.GetComponent<Const00_DrageEven>().reverse(faceData);
					demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, 540);
				}
			}
			else if (Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsTargetMode)//事前にプールしている船が違う可能性有り
			{
				// The ship enters from whichever side has lane _posi free, choosing as in retreat
				// when both are free; with both taken it is left unplaced apart from a log line.
				if (Self08_GameInformation.shipChanelD[_posi] == null && Self08_GameInformation.shipChanelU[_posi] == null)
				{
					if (UnityEngine.Random.Range(0, 4) > 2)
					{
						faceData = 1;
						demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
						demu.GetComponent<Const00_DrageEven>().enabled = true;
						demu.GetComponent<Const00_DrageEven>().reverse(faceData);
						demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, -108);
					}
					else
					{
						faceData = 3;
						demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
						demu.GetComponent<Const00_DrageEven>().enabled = true;
						demu.GetComponent<Const00_DrageEven>().reverse(faceData);
						demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, 540);
					}
				}
				else if (Self08_GameInformation.shipChanelU[_posi] == null)
				{
					faceData = 3;
					demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
					demu.GetComponent<Const00_DrageEven>().enabled = true;
					demu.GetComponent<Const00_DrageEven>().reverse(faceData);
					demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, 540);
				}
				else if (Self08_GameInformation.shipChanelD[_posi] == null)
				{
					faceData = 1;
					demu.GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, 90 * (faceData - 1)));
					demu.GetComponent<Const00_DrageEven>().enabled = true;
					demu.GetComponent<Const00_DrageEven>().reverse(faceData);
					demu.GetComponent<RectTransform>().anchoredPosition = new Vector2(_type * 18 + _posi * 36, -108);
				}
				else { Debug.Log("ERR : RainForceB"); }
			}
			else { Debug.Log("ERR : RainForce"); }

			// Lanes holding this board's own GameObject, the dePos marks from BoardInitialCom, are
			// not overwritten.
			for (k = 0; k < _type; k++)
			{
				if (Self08_GameInformation.shipChanelU[_posi + k] != this.gameObject) { Self08_GameInformation.shipChanelU[_posi + k] = demu; }
				if (Self08_GameInformation.shipChanelD[_posi + k] != this.gameObject) { Self08_GameInformation.shipChanelD[_posi + k] = demu; }
			}

			demu.transform.localScale = Vector3.one;

			comfleet[num] = demu.GetComponent<Const00_DrageEven>();
			Self08_GameInformation.ComFleet[num] = demu;
		}
	}
}
