/*
 * A Unity turret component that fires pooled shells at a target and also drives several special
 * weapons (vertical beam, laser, blade, fighter plane, generator). In scene 6, Start applies
 * player bonuses, builds an ammo pool and finds the fire point, and then each unpaused Update
 * either runs the special-weapon branch chosen by tag and flags or, once free fire is on and the
 * cooldown is idle, calls attack_Order. attack_Order schedules order_Fire, order_FireP or
 * order_FireC through Invoke with staggered delays. Each of those computes an aim angle, and for
 * projectiles a range, then calls Fire, which activates the first inactive pooled shell. startCD
 * == 0 is the shared "ready" state read by Update and SP_Order, and Update resets it once CD
 * seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common00_Turrets : MonoBehaviour
{
	/// <summary>
	/// Selects the bonus rules in set_Bonus and the get_ methods; type 10 also gets the eased
	/// aiming sweep in attack_Order and its starting rotation in Start.
	/// </summary>
	public int type;
	/// <summary>
	/// When nonzero this sets the pool size; when zero the pool holds times shells.
	/// </summary>
	public int ammoAsk;

	public bool rotaAble = true;
	/// <summary>
	/// Number of shots scheduled per attack_Order; set_Bonus may raise it for player turrets.
	/// </summary>
	public int times = 1;
	public bool specWeapon;
	/// <summary>
	/// Seconds between volleys; copied into CD in Start after set_Bonus has adjusted it.
	/// </summary>
	public float nextCD;
	public bool underWater;
	public bool projectile;
	public bool linear;
	public bool spJetter;//基礎砲台外掛

	public bool spVertical;
	public bool spLaser;//服融型砲台的外掛，若 specWeapon 是 true 的話都要有
	public bool spBlade;

	/// <summary>
	/// Percent spread applied to the horizontal firing range, turned into lostRangeV in Start.
	/// </summary>
	public float lostRange;
	/// <summary>
	/// Degrees of random spread on either side of the aim angle.
	/// </summary>
	public float lostAngle;

	public float timeGape;//若非零則 times 大於一的情況會呼叫交叉火力
	/// <summary>
	/// Upper bound of a random delay added to each shot; set to 0.5 only when timeGape is 0 or at
	/// least 0.5, otherwise it stays 0.
	/// </summary>
	private float randGape;

	public GameObject sloted;

	/// <summary>
	/// Min and max multipliers for the range, built from lostRange.
	/// </summary>
	private Vector2 lostRangeV;//LostRange - Fix

	private RectTransform rect;
	private Transform FP;// 擁有 fire 特效圖示放置處
	/// <summary>
	/// The live special-weapon instance (beam, plane, generator or blade); null means none exists
	/// and several branches rebuild or skip on that.
	/// </summary>
	private GameObject useing;
	/// <summary>
	/// Set by open_Fire; lets Update start volleys on its own.
	/// </summary>
	private bool freeFire;

	/// <summary>
	/// Time the current cooldown began; 0 means ready.
	/// </summary>
	private float startCD;
	/// <summary>
	/// Cooldown length compared against Time.time - startCD in Update.
	/// </summary>
	private float CD;

	private Vector2 TGT = Vector2.zero;

	// for 藍圖射線：
	private bool first = true;
	/// <summary>
	/// direct is the sweep speed magnitude; moveDirect is its signed copy chosen in SP_Order.
	/// </summary>
	private int direct = 100, moveDirect = 2;
	/// <summary>
	/// Current aim angle of a type 10 turret, eased toward the target during targeting.
	/// </summary>
	private float SWangle = 180f;
	/// <summary>
	/// Target angle (0 to 360) recorded by the last order_Fire; targeting measures its easing from
	/// here.
	/// </summary>
	private float SWangleO = 180f;

	// For Pool：
	private GameObject[] ammoList;

	// For Laser 
	private int trigger;
	/// <summary>
	/// Flips every Update so the cooldown check runs on every other frame.
	/// </summary>
	private bool FPSHalfer;
	/// <summary>
	/// Base scale of the beam, used to restore it after each flicker.
	/// </summary>
	private Vector2 shakeLocal;

	// For VLC FireSystem
	private bool isPort;
	/// <summary>
	/// Min and max x of the box around the port point; portYTGT holds the same for y.
	/// </summary>
	private Vector2 portXTGT;
	private Vector2 portYTGT;
	private GameObject abilityShower;
	/// <summary>
	/// Whether the ready indicator has been shown for the current cooldown; SP_Order clears it.
	/// </summary>
	private bool sended;
	private bool isPlayer;


	void OnDestroy ()
	{
		// Pooled shells are parented to the canvases rather than this turret, so they are
		// destroyed here with it.
		if (Application.loadedLevel == 6 && ammoList != null) {
			// For Pool　出事故的話：
			for (int i = 0; i < ammoList.Length; i++) {
				Destroy (ammoList [i]);
			}
		}
	}

	void Awake ()
	{
		rect = GetComponent<RectTransform> ();

		// Jetter special weapons build their plane as soon as the object wakes.
		if (specWeapon && spJetter) {//For reset jetting area
			building ();
		}
	}

	void Start ()
	{
		
		if (Application.loadedLevel == 6) {

			if (type == 10) {
				// SWangle 180 gives an initial rotation of 90 degrees.
				transform.rotation = Quaternion.Euler (0, 0, SWangle - 90);
			}

			// For 外掛調整
			if (transform.parent.tag == Self08_GameInformation.PlayerTag) {
				set_Bonus ();
			}

			// Shells land between (1 - lostRange%) and (1 + lostRange%) of the horizontal distance
			// to the target, after set_Bonus; for example, lostRange 20 gives (0.8, 1.2).
			lostRangeV = new Vector2 (1 - lostRange * 0.01f, 1 + lostRange * 0.01f);

			CD = nextCD;

			// For 射擊調整
			if (timeGape >= 0.5f || timeGape == 0) {
				randGape = 0.5f;
			}

			if (ammoAsk == 0) {
				ammoList = new GameObject[times];
			} else if (ammoAsk != 0) {
				ammoList = new GameObject[ammoAsk];
			}

			// Jetter-tagged turrets get no pool and no fire point.
			if (tag != "Jetter") {
				for (int i = 0; i < ammoList.Length; i++) {
					ammoList [i] = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
					// Shells take the tag of the turret's grandparent.
					ammoList [i].tag = transform.parent.parent.tag;
					// For Under Water :
					if (!underWater) {
						// The canvas is chosen by underWater.
						ammoList [i].transform.SetParent (GameObject.Find ("Canvas+2").transform);
					} else {
						ammoList [i].transform.SetParent (GameObject.Find ("Canvas-1").transform);
					}
					// Inactive shells count as free; Fire looks for the first inactive one.
					ammoList [i].SetActive (false);
					ammoList [i].GetComponent<Common01_Projectile> ().init ();// For Pool

					// For - Fix
					ammoList[i].transform.localScale = new Vector2(1f, 1f);
				}
			
				// If several children are tagged "UI", the last one found becomes the fire point.
				foreach (Transform cShow in transform) {
					if (cShow.tag == "UI") {
						FP = cShow;
					}
				}
			}

			if (specWeapon) {//For Laser Or VSC

				if (spVertical || spLaser) {//For 抬頭顯示區
					abilityShower = Instantiate (Self08_GameInformation.Data.get_AbilityShower(), transform.position, Quaternion.identity) as GameObject;
					abilityShower.transform.SetParent (transform.parent.transform);
					abilityShower.SetActive (false);
					abilityShower.transform.localScale = Vector3.one;// For - Fix
				} else if (spBlade) {//For 風車!!!

					useing = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
					rect.sizeDelta = new Vector2 (rect.sizeDelta.x, 160f);
					GetComponent<Canvas> ().overrideSorting = true;
				} else if (spJetter) {

					// The jetter tells the parent Const00_DrageEven to power on once at start.
					GetComponentInParent<Const00_DrageEven> ().power_On ();

				}
			}
		}

	}

	void Update ()
	{
		if (!Self08_GameInformation.IsPause) {

			FPSHalfer = (FPSHalfer) ? false : true;


			if (specWeapon) {

				// First pass: startCD is 0, so CD becomes timeGape and generator() builds one.
				// While it exists, each timeGape expiry calls generator() again, which calls
				// recover. Once it is gone, CD switches to nextCD for one longer wait, after which
				// generator() builds a new one.
				if (tag == "Generator") {

					if (!first && useing == null && CD != nextCD) {
						startCD = Time.time;
						CD = nextCD;
					} else if (startCD == 0f) {
						startCD = Time.time;
						CD = timeGape;
						generator ();
						first = false;
					}

				} else if (spJetter) {

					// For useing :
					if (useing == null) {
						// For ReJetting
						if (CD == 0f) {
							CD = 1f;

							Invoke ("building", timeGape);
						}
					} else {
						// For useing :
						if (transform.parent.tag == "Player2") {
							// Only a turret under Player2 sends its plane at the ship each frame.
							Jet (Self08_GameInformation.getSShipObj ());
						}
					}

				} else if (spVertical) {

					// The first frame starts a cooldown, so the weapon is not ready immediately.
					if (first) {
						startCD = Time.time;
						first = false;
					}

					// When the cooldown expires, the indicator is shown and the parent powered on
					// once per cooldown.
					if (startCD == 0 && !sended) {
						abilityShower.SetActive (true);
						GetComponentInParent<Const00_DrageEven> ().power_On ();
						sended = true;
					}

					if (useing != null) {

						// trigger cycles 0 to 3, so hits and flicker happen every fourth frame.
						trigger = (trigger == 3) ? 0 : trigger + 1;
						// The beam end moves vertically at moveDirect * ScaleOff per second; the
						// turret and beam are re-aimed at it, and the beam is stretched to the
						// distance.
						TGT.y += moveDirect * Self08_GameInformation.ScaleOff * Time.deltaTime;
						transform.rotation = Quaternion.Euler (0, 0, PointRotation (new Vector2 (transform.position.x, transform.position.y), TGT) - 90);
						useing.transform.rotation = Quaternion.Euler (0, 0, PointRotation (new Vector2 (transform.position.x, transform.position.y), TGT));
						useing.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Vector2.Distance (TGT, gameObject.transform.position), 128);

						if (trigger == 0) {
							useing.transform.localScale = (Random.Range (0, 10) > 4) ? new Vector2 (shakeLocal.x, shakeLocal.y * 1.2f) : shakeLocal;
							hit_Pos ();
						}

						// The beam ends once its end point is 10 px beyond the top or bottom edge.
						if (TGT.y < -10 || TGT.y > Screen.height + 10) {
							Destroy (useing);
						}
					}

				} else if (spLaser) {

					if (first) {
						startCD = Time.time;
						first = false;
					}

					if (startCD == 0 && !sended) {
						abilityShower.SetActive (true);
						GetComponentInParent<Const00_DrageEven> ().power_On ();
						sended = true;
					}

					// Attacking :
					if (useing != null) {
						// trigger cycles 0 to 12, so the laser hits every 13th frame; TGT does not
						// move here, so the exit check below depends only on the target given to
						// SP_Order.
						trigger = (trigger == 12) ? 0 : trigger + 1;

						if (trigger == 0) {
							useing.transform.localScale = (Random.Range (0, 10) > 4) ? new Vector2 (shakeLocal.x, shakeLocal.y * 1.1f) : shakeLocal;
							hit_Line ();
						}

						if (TGT.y < -10 || TGT.y > Screen.height + 10) {
							Destroy (useing);
						}
					}

				} else if (spBlade) {
					// The blade spins at 400 degrees per second.
					transform.Rotate (Vector3.forward, 400f * Time.deltaTime);
				}
			
			} else if (freeFire && startCD == 0f) {
			
				startCD = Time.time;
				attack_Order ();

			}


			// Example: with startCD 10 and CD 2, on an FPSHalfer frame at time 12 or later,
			// startCD becomes 0 and the turret is ready again.
			if (FPSHalfer && Time.time - startCD >= CD) {
				startCD = 0f;
			}
			
		}

	}

	/*** Super Weapon :
	 
	 * 背景圖中的外掛砲台。*/

	public void building ()
	{
		// Creates the plane under the turret and sets CD to 0 so the jetter branch can rearm after
		// this plane is gone.
		useing = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
		useing.transform.SetParent (transform);
		useing.transform.localScale = Vector3.one;
		useing.GetComponent<Canvas> ().overrideSorting = true;
		CD = 0f;
	}




	/*** For Super Weapon :
	 * 獨特武器的發動
	 */
	public void SP_Order (Vector2 tgt)
	{
		// Acts only when ready; setting startCD starts the next cooldown.
		if (startCD == 0) {
			//初始化之類的東西，除了 Update 區寫的操作，
			//其他的照著 U 內的武器來寫..
			if (spVertical) {
				//Reset
				sended = false;
				startCD = Time.time;
				abilityShower.SetActive (false);
				Destroy (useing);

				// A target in the upper half starts the beam at the top edge moving down
				// (moveDirect -100); otherwise it starts at the bottom moving up.
				if (tgt.y > Screen.height / 2) {
					TGT = new Vector2 (tgt.x, Screen.height);
					moveDirect = direct * -1;
					//射擊方向往下
				} else {
					TGT = new Vector2 (tgt.x, 0);
					moveDirect = direct;
					//射擊方向往上
				}

				//Prepare GA
				useing = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
				useing.transform.SetParent (transform);
				// The beam's thin 0.25 y scale is saved as shakeLocal for the flicker.
				useing.transform.localScale = new Vector3 (useing.transform.localScale.x, 0.25f, 1f);
				useing.GetComponent<Canvas> ().overrideSorting = true;
				shakeLocal = new Vector2 (useing.transform.localScale.x, 0.25f);
				//Attack
				//用 Update 寫了...

			} else if (spLaser) {
				//Reset
				sended = false;
				startCD = Time.time;
				abilityShower.SetActive (false);
				Destroy (useing);

				TGT = tgt;

				//Prepare GA
				useing = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
				useing.transform.SetParent (transform);
				useing.transform.localScale = new Vector3 (useing.transform.localScale.x, 0.25f, 1f);
				useing.GetComponent<Canvas> ().overrideSorting = true;

				transform.rotation = Quaternion.Euler (0, 0, PointRotation (new Vector2 (rect.position.x, rect.position.y), TGT) - 90);
				useing.transform.rotation = Quaternion.Euler (0, 0, PointRotation (new Vector2 (rect.position.x, rect.position.y), TGT));
				// The laser gets a fixed length of 1600 and is aimed only once, here.
				useing.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1600, 128);
				shakeLocal = new Vector2 (useing.transform.localScale.x, 0.25f);
				//Attack
				//用 Update 寫了...

			}

		}
	}


	/*** For AS Laser :
	 * 雷射，瞬間的底層。*/

	public void hit_Line ()
	{
		// Passes the turret position and the target to the weapon.
		useing.GetComponent<Common10_SuperWeapon> ().hit_LTGT (rect.position, TGT);
	}

	/*** For AS VerticalG :
	 * VLC 用 TGT 和 體中心的點。
	 */

	public void hit_Pos ()
	{
		useing.GetComponent<Common10_SuperWeapon> ().hit_TGT (TGT);
	}

	/// <summary>
	/// Used by OnTriggerEnter2D with the position of the body it touched.
	/// </summary>
	public void hit_Pos (Vector2 tgt)
	{
		useing.GetComponent<Common10_SuperWeapon> ().hit_TGT (tgt);
	}

	/*** For Follow Fire :
	 * 直接射出，使用 attack_Order，瞄準兩次 */

	public void open_Fire (bool qPlay)
	{
		freeFire = true;
		// Chooses whether volleys aim at playerTGT (order_FireP) or comTGT (order_FireC).
		isPlayer = qPlay;
		isPort = false;
	}

	/*** For Follow Fire ：
	 * 快速射擊，不會瞄準，目標在一定範圍內，通常會射到敵機中心。
	 */
	public void open_Fire (Vector2 qPort)
	{
		freeFire = true;
		isPort = true;

		// Builds a box of ±160 * ScaleOff around the port point and picks a first target inside
		// it.
		portXTGT = new Vector2 (qPort.x - Self08_GameInformation.ScaleOff * 160f, qPort.x + Self08_GameInformation.ScaleOff * 160f);
		portYTGT = new Vector2 (qPort.y - Self08_GameInformation.ScaleOff * 160f, qPort.y + Self08_GameInformation.ScaleOff * 160f);

		TGT = new Vector2 (Random.Range (portXTGT.x, portXTGT.y), Random.Range (portYTGT.x, portYTGT.y));
	}

	/*** For Ship Weapon ：gamesystem will arrange where to go 
	 */
	public void attack_Order ()
	{
		float gape = 0;
		// This local shadows the field; this.randGape is the bound.
		float randGape = 0;

		if (!isPort) {

			if (isPlayer) {

				for (int i = 0; i < times; i++) {
					randGape = (this.randGape == 0) ? 0f : Random.Range (0, this.randGape);
					// Example: times 3, timeGape 0.2 and bound 0 give delays 0, 0.2 and 0.4.
					gape = randGape + timeGape * i;

					Invoke ("order_FireP", gape);
				}

			} else {

				for (int i = 0; i < times; i++) {
					randGape = (this.randGape == 0) ? 0f : Random.Range (0, this.randGape);
					gape = randGape + timeGape * i;

					Invoke ("order_FireC", gape);
				}
			}
		} else {
			

			// Random.Range(1, 100) returns 1 to 99, so about half the volleys pick a new point in
			// the box and the rest reuse TGT.
			if (type != 10) {
				// Port - TGT.. 
				TGT = (Random.Range (1, 100) > 50) ? new Vector2 (Random.Range (portXTGT.x, portXTGT.y), Random.Range (portYTGT.x, portYTGT.y)) : TGT;
			} else {
				TGT = Self08_GameInformation.getSShipPos ();
			}

			if (type == 10) {
				for (int i = 0; i < 20; i++) {
					// Example: nextCD 6 gives 20 targeting steps 0.2 s apart, from 0 to 3.8 s, and
					// the shot at 6 s.
					gape = (nextCD - 2) * 0.05f * i;//“targetting ” + processingGape == 至少 2just
					Invoke ("targeting", gape);
				}
				Invoke ("order_Fire", nextCD);

			} else {
				for (int i = 0; i < times; i++) {
					randGape = (this.randGape == 0) ? 0f : Random.Range (0, this.randGape);
					gape = randGape + timeGape * i;

					Invoke ("order_Fire", gape);
				}
			}
		}
	}

	private void targeting ()
	{
		// Atan2 gives -180 to 180 degrees; this maps the angle to 0 to 360 to match SWangleO.
		float addAngle = PointRotation (new Vector2 (transform.position.x, transform.position.y), TGT);
		if (addAngle < 0)
			addAngle += 360f;

		// SWangleO is fixed during the sweep, so 20 steps of 5% together cover the whole
		// difference; for example, 90 to 180 moves 4.5 degrees per step.
		SWangle += (addAngle - SWangleO) * 0.05f;

		transform.rotation = Quaternion.Euler (0, 0, SWangle - 90);
	}

	/*** For Building Weapon：simple 
	 */
	public void attack_Order (Vector2 tgt)
	{
		float gape = 0;
		float randGape = 0;

		// Building weapons are given the target directly and always fire through order_Fire.
		TGT = tgt;

		for (int i = 0; i < times; i++) {
			randGape = (this.randGape == 0) ? 0f : Random.Range (0, this.randGape);
			gape = randGape + timeGape * i;

			Invoke ("order_Fire", gape);
		}
	}

	float PointRotation (Vector2 PointA, Vector2 PointB)
	{
		float dx = PointB.x - PointA.x;
		float dy = PointB.y - PointA.y;

		float radangle = Mathf.Atan2 (dy, dx);
		// Converts radians to degrees; a point straight above gives 90.
		return (radangle / Mathf.PI) * 180;
	}

	/*** For Jettering :
	 * 建造發電機.
	 */
	public void generator ()
	{
		if (useing != null) {
			useing.GetComponent<Common04_Generator> ().recover ();
		} else {

			useing = Instantiate (sloted, transform.position, Quaternion.identity) as GameObject;
			useing.transform.SetParent (gameObject.transform);
			useing.GetComponent<Canvas> ().overrideSorting = true;
			useing.transform.localScale = Vector3.one;
		}
	}

	/*** For Jetting :
	 * 戰機部隊
	 */
	public void Jet (Transform tgt)
	{
		if (useing != null) {
			useing.GetComponent<Common05_Plane> ().set_TGT (tgt);
		} else if (tgt != null) {
			if (Self08_GameInformation.IsEnglish) {
				Self08_GameInformation.Print.set_Text ("Fighter is rebuilding!");
			} else {
				Self08_GameInformation.Print.set_Text ("戰機重建中!");
			}
		}
	}

	/*** For Mater :
	 * 本體攻擊的方法一：直線向下的LWpn
	 */
	public void Fire (float dAngle, float dRange, bool maker)
	{

		// Uses the first inactive shell, spawned at the fire point if there is one; when none is
		// free, no shot is fired and a message is logged and printed instead.
		for (int i = 0; i < ammoList.Length; i++) {
			if (!ammoList [i].activeSelf) {
				if (FP != null) {
					FP.gameObject.SetActive (true);
					ammoList [i].transform.position = FP.position;
				} else {
					ammoList [i].transform.position = transform.position;
				}
				ammoList [i].SetActive (true);
				ammoList [i].GetComponent<Common01_Projectile> ().set_TGT (dAngle, dRange, maker);
				return;
			}
		}
		Debug.Log ("Ammo bug"); 
		Self08_GameInformation.Print.set_Text (gameObject + "Ammo bug");

	}

	/***For Mater : 
	 * 一路直線開火到底，比較等於是 For SpWpn ＝ 現在有玩家可打的砲台結構了！
	 */
	public void Fire (float dAngle, bool maker)
	{
		// Linear shots always spawn at the turret position and never show the fire point.
		for (int i = 0; i < ammoList.Length; i++) {
			if (!ammoList [i].activeSelf) {

				ammoList [i].transform.position = transform.position;
				ammoList [i].SetActive (true);
				ammoList [i].GetComponent<Common01_Projectile> ().set_TGT (dAngle, maker);
				return;
			}
		}
		Debug.Log ("Ammo bug"); 
		Self08_GameInformation.Print.set_Text (gameObject + "Ammo bug");

	}

	/*** Flexibility ：
	 * Order Attack
	 */
	void order_Fire ()
	{
		// For Each ： FP Attack.
		float toAngle = PointRotation (new Vector2 (transform.position.x, transform.position.y), TGT);
		// The angle is uniform within ±lostAngle of the true aim.
		float randAngle = Random.Range (toAngle - lostAngle, toAngle + lostAngle);//LostAngle - Fix
		float randRange = 0;

		// Records the target angle for type 10's next targeting sweep.
		SWangleO = ((toAngle < 0) ? toAngle + 360f : toAngle);

		if (rotaAble) {
			gameObject.transform.rotation = Quaternion.Euler (0, 0, toAngle - 90);
		}

		if (projectile) {
			if (FP == null) {////LostRange - Fix
				// Only horizontal distance counts: dx -200 with lostRangeV (0.8, 1.2) draws
				// between -160 and -240, and Abs gives 160 to 240.
				randRange = Mathf.Abs (Random.Range ((TGT.x - transform.position.x) * lostRangeV.x, (TGT.x - transform.position.x) * lostRangeV.y));
			} else {
				randRange = Mathf.Abs (Random.Range ((TGT.x - FP.position.x) * lostRangeV.x, (TGT.x - FP.position.x) * lostRangeV.y));
			}

			Fire (randAngle, randRange, true);
		} else if (linear) {
			//原版有算誤差...
			Fire (randAngle, true);
		}

	}

	void order_FireC ()
	{
		// For Each ： FP Attack.
		float toAngle = PointRotation (new Vector2 (transform.position.x, transform.position.y), Self08_GameInformation.comTGT);
		float randAngle = Random.Range (toAngle - lostAngle, toAngle + lostAngle);//LostAngle - Fix
		float randRange = 0;

		if (rotaAble) {
			gameObject.transform.rotation = Quaternion.Euler (0, 0, toAngle - 90);
		}

		if (projectile) {
			if (FP == null) {////LostRange - Fix
				randRange = Mathf.Abs (Random.Range ((Self08_GameInformation.comTGT.x - transform.position.x) * lostRangeV.x, (Self08_GameInformation.comTGT.x - transform.position.x) * lostRangeV.y));
			} else {
				randRange = Mathf.Abs (Random.Range ((Self08_GameInformation.comTGT.x - FP.position.x) * lostRangeV.x, (Self08_GameInformation.comTGT.x - FP.position.x) * lostRangeV.y));
			}

			Fire (randAngle, randRange, true);
		} else if (linear) {
			//原版有算誤差...
			Fire (randAngle, true);
		}

	}


	/*** For　Add-On :
	 * LostRange
	 */
	public float get_V ()
	{
		// Computes the scaled spread without writing any field; types 0, 7 and 11, and any
		// unlisted type, return lostRange unchanged.
		float qLostRange = lostRange;

		if (type == 0) {
			//原味...
		} else if (type == 1 || type == 2) { 
			qLostRange *= Self17_ItemeInformation.S_StabilityVP [0]; 
		} else if (type == 3 || type == 4) { 
			qLostRange *= Self17_ItemeInformation.S_StabilityVP [1]; 
		} else if (type == 5 || type == 6) { 
			qLostRange *= Self17_ItemeInformation.S_StabilityVP [2]; 
		} else if (type == 7) {
			//原味...
		} else if (type == 11) {
			//原味...
		}

		return qLostRange;
	}

	/*** For　Add-On :
	 * LostAngle
	 */
	public float get_H ()
	{
		// Types 7 and 11 both use index 3 here, while set_Bonus scales only type 7.
		float qLostAngle = lostAngle;

		if (type == 0) {
			//原味...
		} else if (type == 1 || type == 2) { 
			qLostAngle *= Self17_ItemeInformation.S_StabilityHP [0]; 
		} else if (type == 3 || type == 4) { 
			qLostAngle *= Self17_ItemeInformation.S_StabilityHP [1]; 
		} else if (type == 5 || type == 6) { 
			qLostAngle *= Self17_ItemeInformation.S_StabilityHP [2]; 
		} else if (type == 7) {
			qLostAngle *= Self17_ItemeInformation.S_StabilityHP [3]; 
		} else if (type == 11) {
			qLostAngle *= Self17_ItemeInformation.S_StabilityHP [3]; 
		}

		return qLostAngle;
	}

	/*** For　Add-On :
	 * CD
	 */
	public float get_CD ()
	{
		// Adds the flat term and then multiplies; for example, nextCD 2, an add of 0.5 and a
		// factor of 0.9 give 2.25.
		float qCD = nextCD;

		if (type == 3) { 
			qCD += Self17_ItemeInformation.A_TurretCDNGN;
			qCD *= Self17_ItemeInformation.A_TurretCDNGP;//微微減少冷卻時間 
		} else if (type == 5 || type == 6) {
			if (type == 5) {
				qCD += Self17_ItemeInformation.A_TurretCDSMLN;
			} else {
				qCD += Self17_ItemeInformation.A_TurretCDLMLN;
			}
			qCD *= Self17_ItemeInformation.A_TurretCDMLP;//微微減少冷卻時間 
		} else if (type == 8) {
			qCD *= Self17_ItemeInformation.D_TurretCDSGTP;//冷卻時間加倍 
		} else if (type == 10) {
			qCD *= Self17_ItemeInformation.A_TurretCDMEGAP;//微微減少冷卻時間 
		}

		return qCD;
	}

	/*** For　Add-On :
	 * Times
	 */
	public float get_Times ()
	{
		// Returns a float, while set_Bonus truncates the same bonus to int before adding it.
		float qTimes = times;

		if (type == 1 || type == 2) {
			qTimes += Self17_ItemeInformation.A_FireNumMGN;
		} else if (type == 4) {
			qTimes += Self17_ItemeInformation.A_FireNumQFNTN;
		}

		return qTimes;
	}

	/*** For　Self set
	 * 改變砲台屬性 for player
	 */
	void set_Bonus ()
	{
		// Changes the fields in place and is called once from Start; the get_ methods compute
		// similar values without writing them.
		if (type == 0) {
			//原味...
		} else if (type == 1 || type == 2) {
			lostAngle *= Self17_ItemeInformation.S_StabilityHP [0];
			lostRange *= Self17_ItemeInformation.S_StabilityVP [0];
			times += (int)Self17_ItemeInformation.A_FireNumMGN;
		} else if (type == 3 || type == 4) {
			if (type == 3) {
				nextCD += Self17_ItemeInformation.A_TurretCDNGN;
				nextCD *= Self17_ItemeInformation.A_TurretCDNGP;//微微減少冷卻時間 
			} else {
				times += (int)Self17_ItemeInformation.A_FireNumQFNTN;
			}
			lostAngle *= Self17_ItemeInformation.S_StabilityHP [1];
			lostRange *= Self17_ItemeInformation.S_StabilityVP [1];
		} else if (type == 5 || type == 6) {
			if (type == 5) {
				nextCD += Self17_ItemeInformation.A_TurretCDSMLN;
			} else {
				nextCD += Self17_ItemeInformation.A_TurretCDLMLN;
			}
			nextCD *= Self17_ItemeInformation.A_TurretCDMLP;//微微減少冷卻時間 
			lostAngle *= Self17_ItemeInformation.S_StabilityHP [2];
			lostRange *= Self17_ItemeInformation.S_StabilityVP [2];
		} else if (type == 7) {
			lostAngle *= Self17_ItemeInformation.S_StabilityHP [3];
		} else if (type == 8) {
			//singleBig //改為單發/長時間冷卻時間
			nextCD *= Self17_ItemeInformation.D_TurretCDSGTP;//冷卻時間加倍 
		} else if (type == 10) {
			//MegaCannon... 極巨砲
			nextCD *= Self17_ItemeInformation.A_TurretCDMEGAP;//微微減少冷卻時間 
		} else if (type == 11) {
			//原味...
		}


	}

	/*** AttackOrder ：為敵機專用 TGT
	 */
	void order_FireP ()
	{
		// For Each ： FP Attack.
		float toAngle = PointRotation (new Vector2 (transform.position.x, transform.position.y), Self08_GameInformation.playerTGT);
		// Aims at playerTGT.
		float randAngle = Random.Range (toAngle - lostAngle, toAngle + lostAngle);//LostAngle - Fix

		if (rotaAble) {
			gameObject.transform.rotation = Quaternion.Euler (0, 0, toAngle - 90);
		}

		if (projectile) {
			float randRange = 0;
			if (FP == null) {//LostRange - Fix
				randRange = Mathf.Abs (Random.Range ((Self08_GameInformation.playerTGT.x - transform.position.x) * lostRangeV.x, (Self08_GameInformation.playerTGT.x - transform.position.x) * lostRangeV.y));
			} else {
				randRange = Mathf.Abs (Random.Range ((Self08_GameInformation.playerTGT.x - FP.position.x) * lostRangeV.x, (Self08_GameInformation.playerTGT.x - FP.position.x) * lostRangeV.y));
			}

			Fire (randAngle, randRange, true);
		} else if (linear) {
			//原版有算誤差...

			Fire (randAngle, true);
		}

	}

	/*** For SuperWeapon
	 * 除了撞到玩家位置會爆以外。
	 */
	void OnTriggerEnter2D (Collider2D impacter)
	{
		// In scene 6, a "Body" collider whose parent's tag differs from this turret's parent tag
		// makes the weapon hit at that body's position.
		if (Application.loadedLevel == 6 && impacter.tag == "Body" && impacter.transform.parent.tag != transform.parent.tag) {

			hit_Pos (impacter.transform.position);

		}
	}
}
