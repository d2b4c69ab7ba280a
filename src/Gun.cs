using UnityEngine;

public class Gun : MonoBehaviour {

    Vector2 startPos;
    float step = 0.3f;

	void Start () {

        /** 縮放 **/
        step *= Self08_GameInformation.ScaleOff;

        startPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Below y 0 the gun rises by step each frame; once at or above 0 it returns to its starting
        // position.
        if (transform.position.y < 0)
            transform.position = new Vector2(transform.position.x, transform.position.y + step);
        else
        {
            transform.position = startPos;
        }
	}
}
