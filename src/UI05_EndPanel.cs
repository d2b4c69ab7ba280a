/*
 * Holds an inspector-set array of end-screen objects and has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI05_EndPanel : MonoBehaviour {
	
	//public
	public GameObject[] endType;
}
