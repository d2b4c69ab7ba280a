/*
 * Ignores an empty name. Otherwise it moves the parent off-screen, stores the name, shows the
 * given object and saves. setting copies the text without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI07_InputDetect : MonoBehaviour {
	
	public void detect (GameObject temp) {
		if(GetComponent<InputField>().text == string.Empty){
		}
		else{
			transform.parent.GetComponentInChildren<RectTransform>().anchoredPosition = new Vector2(-Screen.width, -Screen.height);
			Self08_GameInformation.PlayerName = GetComponent<InputField>().text;
			temp.GetComponent<Self11_DisClicked>().showing();
			Self10_IO.SaveFile();
		}
	}
	
	public void setting () {
		Self08_GameInformation.PlayerName = GetComponent<InputField>().text;
	}
	
}
