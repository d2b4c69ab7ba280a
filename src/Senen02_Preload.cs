/*
 * Runs the loader once at start; on success it switches to the start scene, and on failure it
 * disables its own object.
 */
using UnityEngine;

public class Senen02_Preload : MonoBehaviour {
	
	void Start () {
		if(Self08_GameInformation.loader()){
			
			Debug.Log ("Load complete!");
			Self08_GameInformation.Data.GetComponent<Con02_Scene_Switch>().next_Scene("S01_Start_Scene");
		}
		else{
			Debug.Log ("Load failed!");
			gameObject.SetActive (false);
		}
	}
	
	void Update () {
	
	}
}
