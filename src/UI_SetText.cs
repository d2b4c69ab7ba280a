using UnityEngine;
using UnityEngine.UI;

public class UI_SetText : MonoBehaviour {

	// The message line of the current scene takes over when it wakes.
	void Awake () {
		Self08_GameInformation.Print = this;
	}

	public void set_Text (string inputString) {
		GetComponent<Text> ().text = inputString;
	}
}
