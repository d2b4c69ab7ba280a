/*
 * endScene asks the shared scene switcher to load the end scene.
 */
using UnityEngine;

public class UI_AnimationEven : MonoBehaviour {
	
	public void endScene () {
		Self08_GameInformation.Data.GetComponent<Con02_Scene_Switch>().next_Scene ("S06_EndScene");
	}
}
