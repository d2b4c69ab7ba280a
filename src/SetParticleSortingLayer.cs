/*
 * Copies the configured sorting layer name onto this particle system's renderer at start.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {

	//public
	public string sortingLayerName;
	
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
	
}
