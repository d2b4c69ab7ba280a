/*
 * Tracks a shield's energy pool: damage drains it, recover refills it up to energyMax, and
 * reaching zero plays the ShelterOff animation. Hits taken locally are sent to other peers over
 * RPC, and each peer applies the same amount through set_Damage.
 */
using UnityEngine;

public class Common04_Generator : MonoBehaviour
{
	public int energyMax;
	public int energyRecover;
	bool EX;
	int energy;
	Animator anim;
	void Start()
	{
		if(transform.parent.parent.tag == Self08_GameInformation.PlayerTag)
		{
			energyMax+=(int)Self17_ItemeInformation.D_ArmorSGN;
			EX=true;
		}
		anim=GetComponent<Animator>();
		energy=energyMax;

	}
	public void damege_Shielter(int num)
	{
		// The reduction is applied before the RPC, so remote copies receive the already reduced
		// amount.
		if(EX)
		{
			num=(int)(num*Self17_ItemeInformation.D_ReduceSGP);
		}
		set_Damage(num);
		if(Self08_GameInformation.IsOnline)
		{
			GetComponent<NetworkView>().RPC("OrderDamage",RPCMode.Others,num);
		}
	}
	[RPC]
	void OrderDamage(int num)
	{
		set_Damage(num);
	}
	public void recover()
	{
		energy=((energy+energyRecover)>energyMax)?energyMax:energy+energyRecover;
	}
	void set_Damage(int num)
	{
		if(energy>0)
		{
			energy=((energy-num)>=0)?energy-num:0;
			if(energy<=0)
			{
				anim.Play("ShelterOff");
			}
		}
	}
	void DestroyGameObject()
	{
		Destroy(gameObject);
	}
}
