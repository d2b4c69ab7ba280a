/*
 * Holds an item's names, base value, per-level increase, descriptions and flags, which
 * Common13_buttonPuter reads for display.
 */
using UnityEngine;

public class Common12_item : MonoBehaviour {
	public string Cname;
	public float value, valuePlus;
	public string info, infoE;
	public bool isPercent;
	public bool drop = true;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
