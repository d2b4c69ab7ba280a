/*
 * Holds the static supply total, shows it in this text and switches between the finish and auto
 * buttons as it changes. Start loads the starting supply and resets the ship count. Every later
 * change goes through the Cost setter, which also refreshes the ship buttons. A client starts out
 * waiting and cannot reach the finish button until ready is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI04_Cost_Count  : MonoBehaviour{
	//public
	public GameObject BFinish;
	public GameObject BAuto;
	
	
	private static GameObject finish = null;
	private static GameObject auto;
	private static int cost;
	private static bool waiting;
	private static Common09_buttonPuter S1SC;
	private static Text thisText;
	
	void Start () {
		finish = BFinish;
		auto = BAuto;
		// The field is static, so this lookup carries over to later instances.
		if(!S1SC){
			S1SC = GameObject.Find("TagInfo").GetComponent<Common09_buttonPuter>();
		}
		cost = Self08_GameInformation.Support;
		if(Connect02_GameConnect.isClient){
			waiting = true;
		}
		thisText = GetComponent<Text>();
		if(Self08_GameInformation.IsEnglish){
			thisText.text = "SUPPLY : " + cost.ToString();
		}
		else{
			thisText.text = "補給量 : " + cost.ToString();
		}
		Self08_GameInformation.shipNum = 0;
	}
	
	public static int Cost {
		get{
			return cost;
		}
		set{
			// A positive value is a refund and lowers the ship count. Placing a ship passes a
			// negative cost and raises it; 0 leaves it.
			Self08_GameInformation.shipNum = value > 0 ? Self08_GameInformation.shipNum - 1 : value < 0 ? Self08_GameInformation.shipNum + 1 : Self08_GameInformation.shipNum;
			// For example, a supply of 50 followed by Cost = -50 leaves 0, which shows the finish
			// button when not waiting.
			cost += value;
			if(Self08_GameInformation.IsEnglish){
				thisText.text = "Supply : " + cost.ToString();
			}
			else{
				thisText.text = "補給量 : " + cost.ToString();
			}
			Common09_buttonPuter.refresh ();
			if(cost <= 0){
				
				if(!waiting){
					if(Self08_GameInformation.IsEnglish){
						Self08_GameInformation.Print.set_Text("Ready to battle!");
					}
					else{
						Self08_GameInformation.Print.set_Text("準備完成!");
					}
					finish.SetActive (true);
					auto.SetActive (false);
				}
				else{
					Self08_GameInformation.Print.set_Text("Bug report!");
					auto.SetActive(false);
				}
			}
			else{
				finish.SetActive (false);
				auto.SetActive(true);
			}
		}
	}
	
	public void ready () {
		waiting = false;
		// Assigning 0 re-runs the setter so the button state updates.
		Cost = 0;
	}
}
