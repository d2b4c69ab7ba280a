/*
 * When this object is destroyed, sets realHP to 0 on every non-null object listed in distruct.
 */
using UnityEngine;

public class Common15_Distructor : MonoBehaviour {
	public GameObject[] distruct;

	void OnDestroy () {
		for (int i = 0; i < distruct.Length; i++) {
			if (distruct[i] != null){ 
				distruct[i].GetComponent<Common03_HealthPoint>().realHP = 0f;
			}
		}
	}
}
