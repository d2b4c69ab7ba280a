/*
 * Fades an Image's alpha after a delay. Once startTime seconds pass, transparent moves by
 * transPlus per second on a 0–255 scale and is divided by 255. Mode true fades in from 0 and false
 * fades out from 255; for example, transPlus 127.5 fades in fully in 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Obj03_Transparent : MonoBehaviour {

    public float startTime;
    public float transPlus;

    private float start;
    private float transparent;

    Image image;
    public bool mode = true; //true->Trans; false->Opaqu;

    void Start () {
        start = Time.time;
        transparent = mode ? 0 : 255;
        image = GetComponent<Image>();
        image.color = new Color(1, 1, 1, transparent);
    }

    void Update () {
        if (Time.time - start > startTime)
        {
            if (mode)
                transparent += transPlus * Time.deltaTime;
            else
                transparent -= transPlus * Time.deltaTime;

            image.color = new Color(1, 1, 1, transparent / 255);
        }
    }
}
