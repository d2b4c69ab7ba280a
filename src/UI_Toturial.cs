using UnityEngine;
using UnityEngine.UI;

public class UI_Toturial : MonoBehaviour {

    public Texture ch;
    // Use this for initialization
	void Start () {
        // English keeps the texture set on the component; otherwise ch replaces it.
        if (!Self08_GameInformation.IsEnglish)
        {
            GetComponent<RawImage>().texture = ch;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
