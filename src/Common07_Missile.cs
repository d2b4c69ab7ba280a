/*
 * A missile that set_TGT either launches or, when topSpeed is 0, places at a random spot near the
 * target and explodes at once. In flight it speeds up and turns at a fixed rate until it faces its
 * target. It explodes within 10 scaled units of the target or as soon as the target is lost.
 * ExplodeA damages every health object on layer 14 in range and then destroys the missile.
 */
using UnityEngine;

public class Common07_Missile : MonoBehaviour
{
	public float topSpeed=20;
	public float acceleration=0.2f;
	public float rota;
	public int normalDamage;
	public float explodeRange;
	private float speed;
	private float rRota;
	private Transform TGT;
	private bool launch;
	public string get_Damage()
	{
		return normalDamage+" / +0";
	}
	void Start ()
	{
		acceleration*=Self08_GameInformation.ScaleOff;
		topSpeed*=Self08_GameInformation.ScaleOff;
		if(Self08_GameInformation.PlayerTag=="Player1")
		{
			rRota=- rota;
		}
		else
		{
			// Any other local player turns the opposite way; either way the missile turns until it
			// faces its target.
			rRota=rota;
		}
	}
	public void set_TGT(Transform target)
	{
		TGT=target;
		if(topSpeed!=0)
		{
			launch=true;
		}
		else
		{
			float distance=10*Self08_GameInformation.ScaleOff;
			// Random.Range gives an offset of 0 to 10 scaled units to the right of the target and
			// 0 to 10 below it.
			transform.position=new Vector2(TGT.position.x+Random.Range(0,distance),TGT.position.y+Random.Range(0,-distance));
			ExplodeA();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(launch)
		{
			if(TGT!=null)
			{
				// The trigger distance is fixed at 10 scaled units and does not depend on
				// explodeRange.
				if(Vector2.Distance(transform.position,TGT.position)<10*Self08_GameInformation.ScaleOff)
				{
					ExplodeA();
				}
				else
				{
					speed=speed<topSpeed?speed+acceleration:topSpeed;
					transform.Translate(speed *Vector2.right * Time.deltaTime);
					// The difference is wrapped, so headings either side of 0/360 read as close.
					if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z,PointRotation2(transform.position,TGT.position)))>5)
					{
						transform.Rotate(new Vector3(0,0,Time.deltaTime*rRota*1.5f));
					}
				}
			}
			else
			{
				ExplodeA();
			}
		}
	}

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
	float PointRotation3(Vector2 PointA,Vector2 PointB)  
	{  
		float dx = PointB.x - PointA.x;  
		float dy = PointB.y - PointA.y;  
		
		float jiaodu = Mathf.Atan2(dy,dx);  
		return jiaodu / Mathf.PI * 180;
	}
	void ExplodeA()
	{
		// The effect scale uses the unscaled range, taken before ScaleOff is applied, so range 10
		// gives scale 1.
		Vector2 temper=new Vector2(explodeRange * 0.1f,explodeRange * 0.1f);
		explodeRange*=Self08_GameInformation.ScaleOff;
		GameObject tempO=Instantiate(Self08_GameInformation.Data.ExplodeAA,transform.position,Quaternion.identity)as GameObject;
		tempO.transform.SetParent(GameObject.Find("Canvas+3").transform);
		tempO.transform.localScale=temper;
		// Each layer-14 collider in range takes normalDamage through its Common08_HealthPointObj.
		Collider2D [] impacter=Physics2D.OverlapCircleAll(transform.position,explodeRange,1<<14);
		if (impacter.Length>0)
		{
			foreach(Collider2D temp in impacter)
			{
				temp.GetComponent<Common08_HealthPointObj>().damege_Ship(normalDamage);
			}
		}
		Destroy(gameObject);
	}
}
