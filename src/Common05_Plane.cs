/*
 * Drives a plane that flies out from its parent, starts steering once far enough away, and drops a
 * burst of bombs when it nears its target. In scene 6, Start scales the plane's stats and
 * prebuilds pools of explosion effects, which Explode reuses and OnDestroy removes. set_TGT starts
 * the flight, and Update accelerates the plane, turns it toward TGT, then schedules drop calls
 * with Invoke. Each drop picks a random point near the target and damages a shield generator,
 * damages ship parts, or shows a miss effect.
 */
using UnityEngine;

public class Common05_Plane : MonoBehaviour
{
	public float topSpeed=20;
	public float acceleration=0.2f;
	public int ammoAsk;
	public GameObject smoke;

	public float explodeRange=10;
	public int times=1;
	public float SpPlus;
	public float rota=0;
	public float rotaPlus;
	public float rangePlus;
	public int normalDamage;
	public float normalPlus;
	public int weekDamage;
	public float weekPlus;
	public float timeGape;

	private float speed;
	private bool jetted;
	private bool lunched;
	private float rRota;
	private Transform TGT;
	private float startCD;
	public int CD=0;
	private int clock;
	private float temper;
	private bool linear;
	private int temperInt;

	/// <summary>
	/// Explode activates the first inactive entry in these pools, so when every entry is already
	/// active an explosion shows no effect; exList holds ordinary hits and excList core hits.
	/// </summary>
	private GameObject [] exList;
	private GameObject [] excList;
	private LayerMask area;
	private Collider2D [] shielter;
	private Collider2D [] enemies;
	void OnDestroy()
	{
		if(Application.loadedLevel==6&&exList!=null)
		{
			for(int i=0;i<exList.Length;i++)
			{
				Destroy(exList[i]);
				Destroy(excList[i]);
			}
		}
	}
	public string get_Speed()
	{
		// Truncated to int, so topSpeed 20 with SpPlus 0.25 shows 25.
		return ((int)(topSpeed*(1+SpPlus))).ToString();
	}
	public string get_Range()
	{
		return ((int)(explodeRange*(1+rangePlus))).ToString();
	}
	public string get_Damage()
	{
		// Shows the bonus and then the base 18, as Start applies them; normalDamage 6 with
		// normalPlus 0.5 displays 27.
		return ((int)(normalDamage* (1+normalPlus))+18)+ " / +"+((int)(((int)(weekDamage * (1+weekPlus))+18)*Self17_ItemeInformation.A_IncreaseAmmoWP[4]))+"";
	}
	public string get_Times()
	{
		return (times+Self17_ItemeInformation.A_FireNumPLN)+"";
	}

	// Use this for initialization
	void Start ()
	{
		transform.Rotate(new Vector3(0,0,90));
		// Stat scaling and pooling run only when the loaded scene index is 6; in any other scene
		// the inspector values stay as they are and exList stays null.
		if(Application.loadedLevel==6)
		{
			acceleration*=Self08_GameInformation.ScaleOff;
			topSpeed*=Self08_GameInformation.ScaleOff;
			topSpeed=topSpeed*(1+SpPlus);
			rota=rota*(1+rotaPlus);
			explodeRange=(int)(explodeRange * (1+rangePlus));
			normalDamage=(int)(normalDamage * (1+normalPlus));
			weekDamage=(int)(weekDamage * (1+weekPlus));
			// One pooled effect per drop, counting the player's extra drops; ammoAsk, when nonzero,
			// overrides times as the pool size.
			if(ammoAsk==0)
			{
				exList=new GameObject[times+(int)Self17_ItemeInformation.A_FireNumPLN];
				excList=new GameObject[times+(int)Self17_ItemeInformation.A_FireNumPLN];
			}
			else if(ammoAsk!=0)
			{
				exList=new GameObject[ammoAsk];
				excList=new GameObject[ammoAsk];
			}
			// Layer mask for BodyUp and Body, used by drop and Explode to find ship parts.
			area=(1<<LayerMask.NameToLayer("BodyUp")|1<<LayerMask.NameToLayer("Body"));
			for(int i=0;i<exList.Length;i++)
			{
				exList[i]=Instantiate(Self08_GameInformation.Data.Explode,transform.position,Quaternion.identity)as GameObject;
				exList[i].transform.SetParent(GameObject.Find("Canvas+2").transform);
				exList[i].SetActive(false);
				exList[i].transform.localScale=Vector2.one;
				excList[i]=Instantiate(Self08_GameInformation.Data.ExplodeC,transform.position,Quaternion.identity)as GameObject;
				excList[i].transform.SetParent(GameObject.Find("Canvas+2").transform);
				excList[i].SetActive(false);
				excList[i].transform.localScale=Vector2.one;
			}
			// Only the local player's planes get the flat 18, a smaller collider, a reversed idle
			// turn and extra drops; every other plane keeps rRota at 0, so it flies straight once
			// TGT is lost.
			if(transform.parent.parent.tag==Self08_GameInformation.PlayerTag)
			{		
				normalDamage+=18;
				weekDamage+=18;
				GetComponent<CircleCollider2D>().radius*=Self17_ItemeInformation.D_AvoidP;
				rRota=- rota;
				times+=(int)Self17_ItemeInformation.A_FireNumPLN;
				weekDamage=(int)(weekDamage*Self17_ItemeInformation.A_IncreaseAmmoWP[4]);
			}
		}
	}

	public void set_TGT(Transform target)
	{
			// The first call starts flight and multiplies rota by the parent's get_reverse value;
			// later calls only retarget, so that multiplication happens once.
			if(jetted)
			{
				TGT=target;
			}
			else
			{
			TGT=target;
			jetted=true;
			rota*=GetComponentInParent<Const00_DrageEven>().get_reverse();
			}
	}
	// Update is called once per frame
	void Update ()
	{
		if(jetted&&!Self08_GameInformation.IsPause)
		{
			// Speed grows by acceleration each frame rather than each second, and is clamped back
			// to topSpeed on the frame after it passes it.
			speed=speed<topSpeed?speed+acceleration:topSpeed;
			transform.Translate(speed *Vector2.right * Time.deltaTime);
			if(lunched==true)
			{
				if(TGT!=null)
				{
					// temper is heading minus the bearing to the target, wrapped into 0..360; from
					// 0 to 3 the plane holds its course, above 180 it turns by +rota, and
					// otherwise by -rota. For example, heading 10 and bearing 350 give -340, which
					// wraps to 20, so the plane turns by -rota.
					temper=transform.localEulerAngles.z-PointRotation2(transform.position,TGT.position);
					if(temper <0)
					{
					temper+=360;
					}

					// linear is set while a bombing run is scheduled, so the plane stops steering
					// until recover clears it.
					if(linear==false)
					{
						if(Mathf.Abs(temper)<3)
						{
							
						}
						else if(temper >180)
						{
							transform.Rotate(new Vector3(0,0,Time.deltaTime * rota*1.5f));
						}
						else
						{
							transform.Rotate(new Vector3(0,0,Time.deltaTime * rota *-1.5f));
						}
					}
					// A startCD of 0 means no run is in progress. For example, times 3 with
					// timeGape 0.4 drops at 0, 0.4 and 0.8 s, and recover runs at 0.2+0.4*3*0.5 =
					// 0.8 s, because temperInt equals times after the loop.
					if(Vector2.Distance(transform.position,TGT.position)<(20*Self08_GameInformation.ScaleOff)&&startCD==0)
					{
						startCD=Time.time;
						linear=true;
						for(temperInt=0;temperInt<times;temperInt++)
						{
							Invoke("drop",timeGape*temperInt);
						}
						Invoke("recover",0.2f+timeGape*temperInt*0.5f);
					}
				}
				else
				{
					transform.Rotate(new Vector3(0,0,Time.deltaTime*rRota*1.5f));
				}
				// Every tenth frame after launch, a smoke puff is spawned, scaled by
				// explodeRange/10.
				clock++;
				if(clock==10)
				{
					clock=0;
					GameObject tempA=Instantiate(smoke,transform.position,Quaternion.identity)as GameObject;
					tempA.transform.SetParent(GameObject.Find("Canvas+3").transform);
					tempA.transform.localScale=new Vector2(explodeRange/10,explodeRange/10);
				}
			}
			else
			{
				// Until the plane is 125 scaled units from its parent, it flies straight with its
				// health component disabled.
				if(Vector2.Distance(transform.position,transform.parent.position)>=(125*Self08_GameInformation.ScaleOff))
				{
					lunched=true;
					GetComponent<Common08_HealthPointObj>().enabled=true;
				}
			}
			// startCD returns to 0 after CD seconds, which allows another run; with CD 0 it resets
			// in the same frame.
			if((Time.time-startCD)>=CD)
			{
				startCD=0;
			}
		}
	}
	void recover()
	{
		linear=false;
	}
	/// <summary>
	/// The impact point is offset from TGT by up to 30 scaled units on each axis. If a shield is in
	/// range, only the first one found takes normalDamage. Otherwise, ship parts or edges in range
	/// trigger Explode, and empty ground shows ExplodeW. Nothing happens if the target is gone.
	/// </summary>
	void drop()
	{
		if(TGT!=null)
		{
			Vector2 tempA=new Vector2(TGT.position.x+Random.Range(-30*Self08_GameInformation.ScaleOff,30*Self08_GameInformation.ScaleOff),TGT.position.y+Random.Range(-30*Self08_GameInformation.ScaleOff,30*Self08_GameInformation.ScaleOff));
			shielter=Physics2D.OverlapCircleAll(tempA,explodeRange,1<<LayerMask.NameToLayer("Shielter"));
			if (shielter.Length==0)
			{
				enemies=Physics2D.OverlapCircleAll(tempA,explodeRange,area|1<<LayerMask.NameToLayer("Edge"));
				if(enemies.Length!=0)
				{
					Explode(tempA);
				}
				else
				{
					ExplodeW(tempA);
				}
			}
			else
			{
				shielter[0].GetComponentInParent<Common04_Generator>().damege_Shielter(normalDamage);
				ExplodeS(tempA);
			}
		}
	}
	float PointRotation(Vector2 PointA,Vector2 PointB)  
	{  
		float dx = PointB.x - PointA.x;  
		float dy = PointB.y - PointA.y;  

		float jiaodu = Mathf.Atan2(dy,dx);  
		float jiaodu2 = jiaodu / Mathf.PI * 180;

		jiaodu2=(jiaodu2<(transform.localEulerAngles.z-180))?360+jiaodu2:jiaodu2;
		jiaodu2=(jiaodu2>(transform.localEulerAngles.z+360))?jiaodu2-360:jiaodu2;

		return jiaodu2;
	}
	/// <summary>
	/// Converts Atan2's -180..180 degrees into 0..360, measured counterclockwise from the positive
	/// x axis.
	/// </summary>
	float PointRotation2(Vector2 PointA,Vector2 PointB)  
	{  
		float dx = PointB.x - PointA.x;  
		float dy = PointB.y - PointA.y;  
		
		float jiaodu = Mathf.Atan2(dy,dx);  
		float jiaodu2 = jiaodu / Mathf.PI * 180;
		
		jiaodu2=(jiaodu2<0)?360+jiaodu2:jiaodu2;
		jiaodu2=(jiaodu2>360)?jiaodu2-360:jiaodu2;
		
		return jiaodu2;
	}
	/// <summary>
	/// Cores take weekDamage and bodies take normalDamage, both as damage type 4. Any core hit
	/// switches the visual to the core pool. hitTimes counts body hits only when this plane's own
	/// tag equals PlayerTag.
	/// </summary>
	void Explode(Vector2 exTGT )
	{
		bool hitCore=false;
		Collider2D [] impacter=Physics2D.OverlapCircleAll(exTGT,explodeRange,area);
		foreach(Collider2D temper in impacter)
		{
			if(temper.tag=="Core")
			{
				temper.gameObject.GetComponentInParent<Common03_HealthPoint>().damege_Ship(4,weekDamage);
				hitCore=true;
			}
			else if(temper.tag=="Body")
			{
				if(Self08_GameInformation.PlayerTag==tag)
				{
					Self08_GameInformation.hitTimes++;
				}
				temper.gameObject.GetComponentInParent<Common03_HealthPoint>().damege_Ship(4,normalDamage);
			}
		}


		
		if(hitCore)
		{
			for(int i=0;i<excList.Length;i++)
			{
				if(excList[i].activeSelf==false)
				{
					excList[i].transform.position=exTGT;
					excList[i].SetActive(true);
					break;
				}
			}
		}
		else
		{
			for(int i=0;i<exList.Length;i++)
			{
				if(exList[i].activeSelf==false)
				{
					exList[i].transform.position=exTGT;
					exList[i].SetActive(true);
					break;
				}
			}
		}
	}
	void ExplodeW(Vector2 exTGT )
	{
		GameObject tempO=Instantiate(Self08_GameInformation.Data.ExplodeW,exTGT,Quaternion.identity)as GameObject;
		tempO.transform.SetParent(GameObject.Find("Canvas").transform);
		// The miss effect grows with range: explodeRange 10 gives scale 0.7, and ExplodeS gives
		// 1.25 for the same range.
		tempO.transform.localScale=new Vector2(explodeRange*0.02f+0.5f,explodeRange*0.02f+0.5f);
	}
	void ExplodeS(Vector2 exTGT )
	{
		GameObject tempS=Instantiate(Self08_GameInformation.Data.ExplodeSB,exTGT,Quaternion.identity)as GameObject;
		tempS.transform.SetParent(GameObject.Find("Canvas+2").transform);
		tempS.transform.localScale=new Vector2(0.75f+explodeRange/20,0.75f+explodeRange/20);
	}
}
