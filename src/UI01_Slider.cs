/*
 * Moves the slider toward 100 each frame; at 100 the step turns negative, so the value then falls
 * away.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI01_Slider : MonoBehaviour {
	
	public Slider slider;
	float step = 0.45f;
	
	void Update () {
		slider.value = Mathf.MoveTowards (slider.value, 100, step);
		if(slider.value == 100){
			step = -step;
		}
	}
}
