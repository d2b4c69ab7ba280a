/*
 * Hit points for a destructible object with a child health bar. Start scales HP by bonuses and
 * finds the bar, damage shrinks and recolours the bar, and Update destroys the object once HP
 * reaches 0. Damage applied locally is repeated on other peers by RPC.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common08_HealthPointObj : MonoBehaviour
{
	Image HPColor;
	RectTransform HPLength;
	public float HP;
	public float HPPlus;
	float maxHP;
	float maxHPLength;
	float maxHPHeight;

	public string get_HP()
	{
		return ((int)(HP*(1+HPPlus)*Self17_ItemeInformation.D_ArmorAVP))+"";
	}
	void Update()
	{
		if(HP<=0)
		{
			Destroy(gameObject);
		}
	}
	void Start ()
	{
		HP=HP*(1+HPPlus);
		if(transform.parent.parent.tag==Self08_GameInformation.PlayerTag)
		{
			HP*=Self17_ItemeInformation.D_ArmorAVP;
		}
		else
		{
			HP*=Self17_ItemeInformation.A_IcreaseAttApolloP;
		}
		maxHP=HP;
		// The bar is a UI-tagged grandchild under a UI-tagged child; if several match, the last
		// one wins.
		foreach(Transform tempA in transform)
		{
			if(tempA.tag=="UI")
			{
				tempA.gameObject.SetActive(true);
				tempA.gameObject.GetComponent<Canvas>().overrideSorting=true;
				foreach(Transform tempB in tempA.transform)
				{
					if(tempB.tag=="UI")
					{
						HPColor=tempB.GetComponent<Image>();
						HPLength=tempB.GetComponent<RectTransform>();
						maxHPLength=HPLength.rect.width;
						maxHPHeight=HPLength.rect.height;
					}
				}
			}
		}
	}
	public void damege_Ship(int num)
	{
		set_Damage(num);
		if(Self08_GameInformation.IsOnline)
		{
			GetComponent<NetworkView>().RPC("OrderDamage",RPCMode.Others,num);
		}
	}
	[RPC] void OrderDamage(int num)
	{
		set_Damage(num);
	}
	void set_Damage(int num)
	{
		try
		{
			HP=((HP-num)>=0)?HP-num:0;
			// At 0 the bar is left unchanged, because Update destroys the object.
			if(HP>0)
			{
				HPLength.sizeDelta=new Vector2(HP/maxHP *maxHPLength,maxHPHeight);
				// The colour runs from (0.5,1,0) at full HP through yellow at half to red near
				// empty: 75% gives (0.75,1,0) and 25% gives (1,0.5,0).
				if(HP/maxHP>0.5)
				{
					HPColor.color=new Color(1.5f-HP/maxHP,1,0);
				}
				else
				{
					HPColor.color=new Color(1,HP/maxHP/0.5f,0);
				}
			}
		}
		catch 
		{
			Debug.Log(gameObject);
		}
	}
}
