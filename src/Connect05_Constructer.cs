/*
 * Parents this object, on the other peers, under the object named tgt, using RPCs. Construct also
 * enables the health component and each direct child turret tagged Turret, while AConstruct only
 * reparents. tgt must name an active object on the remote side, since GameObject.Find returns null
 * otherwise.
 */
using UnityEngine;

//v0.4.6	增加泊塢移到連線
public class Connect05_Constructer : MonoBehaviour {

	public void send_Construct (string tgt)
	{
		GetComponent<NetworkView> ().RPC ("Construct", RPCMode.Others, tgt);
	}

	[RPC]
	void Construct (string tgt)
	{
		transform.SetParent (GameObject.Find (tgt).transform);

		GetComponent<Common03_HealthPoint> ().enabled = true;

        foreach(Transform t in transform)
        {
            if (t.tag == "Turret")
            {
                t.GetComponent<Common00_Turrets>().enabled = true;
            }
        }
	}

    public void send_AConstruct(string tgt)
    {
        GetComponent<NetworkView>().RPC("AConstruct", RPCMode.Others, tgt);
    }

    [RPC]
    void AConstruct(string tgt)
    {
        transform.SetParent(GameObject.Find(tgt).transform);
    }
}
