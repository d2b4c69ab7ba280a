using UnityEngine;
using UnityEngine.UI;

public class UI_ECC : MonoBehaviour {
	public string Cinfo;
	public int reduce;
	// Use this for initialization
	void Awake () {
		// Awake runs once, so the font shrinks by reduce only once.
		if (!Self08_GameInformation.IsEnglish) {
			GetComponent<Text> ().text = Cinfo;
			GetComponent<Text> ().fontSize = GetComponent<Text> ().fontSize - reduce;
		}
	}
	// Update is called once per frame
	void Update () {

	}
}
