using UnityEngine;

public class Gun : MonoBehaviour {

    Vector2 op;
    float a = 0.3f;

	void Start () {

        /** 縮放 **/
        a *= Self08_GameInformation.ScaleOff;

        op = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Below y 0 the gun rises by a each frame; once at or above 0 it returns to its starting
        // position.
        if (transform.position.y < 0)
            transform.position = new Vector2(transform.position.x, transform.position.y + a);
        else
        {
            transform.position = op;
        }
	}
}
