/*
 * A turret that locks onto enemy planes entering its trigger, keeps facing them, and fires a
 * missile every CD seconds. It drops a target once that target is farther away than it was when
 * acquired.
 */
using UnityEngine;

public class Common06_AutoTurrets : MonoBehaviour
{
	public GameObject sloted;
	public bool flack;
	public int times=1;
	public float timeGape;
	public float CD=4;
	private float startCD;
	private Transform tgt;
	private float distan;
	void Start()
	{
		if(transform.parent.tag==Self08_GameInformation.PlayerTag)
		{
			CD*=Self17_ItemeInformation.D_TurretCDAATP;
		}
	}
	public float get_CD()
	{
		return CD*Self17_ItemeInformation.D_TurretCDAATP;
	}
	void OnTriggerEnter2D(Collider2D impacter)
	{
		// A Player2 turret accepts any plane from another side. Other turrets also skip planes
		// whose owner isAlliy reports as an ally. A plane entering later replaces the current
		// target.
		if(impacter.tag=="Plane"&&impacter.transform.parent.parent.tag!=transform.parent.tag)
		{
			if(transform.parent.tag=="Player2")
			{
				tgt=impacter.transform;
				distan=Vector2.Distance(transform.position,tgt.position);
			}
			else if(!Self08_GameInformation.isAlliy(impacter.transform.parent.parent.tag))
			{
				tgt=impacter.transform;
				distan=Vector2.Distance(transform.position,tgt.position);
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(!Self08_GameInformation.IsPause&&tgt!=null)
		{
			// The 90 is subtracted so that the turret's local up axis points at the target.
			gameObject.transform.rotation =Quaternion.Euler( 0, 0, PointRotation(transform.position,tgt.position)-90);
			if(startCD==0)
			{
				startCD=Time.time;
				order_Fire();
			}
			if((Time.time-startCD)>=CD)
			{
				startCD=0;
			}
			// distan is the distance at entry, so any movement away from the turret releases the
			// target.
			if(Vector2.Distance(transform.position,tgt.position)>distan)
			{
				tgt=null;
			}
		}
	}
	public void Fire(Transform shooting,bool maker)
	{
		GameObject tempA=Instantiate(sloted,transform.position,Quaternion.identity) as GameObject;
		// The missile is given the turret parent's tag before it is parented and aimed.
		tempA.tag= transform.parent.tag;
		tempA.transform.SetParent(GameObject.Find("Canvas+3").transform);
		tempA.transform.localScale=Vector3.one;
		tempA.GetComponent<Common07_Missile>().set_TGT(shooting);
	}
	void order_Fire()
	{
		Fire(tgt,true);
		if(Self08_GameInformation.IsOnline)
		{

		}
	}
	float PointRotation(Vector2 PointA,Vector2 PointB)  
	{  
		float dx = PointB.x - PointA.x;  
		float dy = PointB.y - PointA.y;  
		
		float jiaodu = Mathf.Atan2(dy,dx);  
		return jiaodu / Mathf.PI * 180;
	}
}
