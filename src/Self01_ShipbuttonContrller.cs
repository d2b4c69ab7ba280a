/*
 * Builds a column of ten ship buttons under this object. refresh enables only the buttons whose
 * cost fits the remaining amount, and get_Next hands out increasing IDs starting at 0.
 */
using UnityEngine;

public class Self01_ShipbuttonContrller : MonoBehaviour {

	public GameObject sampleButton;

	private UI00_Ship_Button U0SB;
	private int IDNow = 0;

	// Use this for initialization
	void Start () {
		int i;
		GameObject temp;
		RectTransform RT;

		for (i = 0; i < 10; i++) {

			temp = Instantiate (sampleButton);
			temp.transform.SetParent (this.transform);
			temp.transform.localScale = Vector3.one;
			RT = temp.GetComponent<RectTransform> ();
			// Stacks the buttons downward. With a height of 40, button 0 sits at y -22 and button
			// 1 at -62.
			RT.anchoredPosition = new Vector2 (0, -2 - RT.rect.height * (i + 0.5f));
		}
	}

	public void refresh(int remain){
		foreach (Transform child in this.transform){
			if(child.tag == "Button"){
				U0SB = child.GetComponent<UI00_Ship_Button>();
				if(U0SB.get_cost() > remain){
					child.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
					U0SB.set_enable(true);
				}else{
					child.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
					U0SB.set_enable (false);
				}
			}

		}
	}
	public int get_Next(){
		return IDNow++;

	}

}
