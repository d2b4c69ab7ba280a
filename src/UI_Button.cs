/*
 * Writes the same text to every direct child, and each child needs a Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Button : MonoBehaviour {
	
	public void set_Text (string inputString) {
		foreach (Transform tempFather in transform){
			tempFather.GetComponent<Text>().text = inputString;
		}
	}
}
