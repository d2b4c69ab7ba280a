using UnityEngine;
using System.Collections;

//v0.3.6    增加卡住處理
//v0.4.5    增加ESC SCENE跳過
public class Scene00_Start_Preload : MonoBehaviour {

    private bool skiper;

    private Con02_Scene_Switch c2sw;

	// Use this for initialization
	void Start () {
        c2sw = GameObject.Find("Data").GetComponent<Con02_Scene_Switch>();
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        // Moves on after 3.5 seconds unless Escape already did; skiper keeps the scene load from
        // running twice.
        yield return new WaitForSeconds(3.5f);
        if (!skiper)
        {
            c2sw.next_Scene("S00_Start_Preload");
            skiper = true;
        }
        yield break;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape) && !skiper)
        {
            c2sw.next_Scene("S00_Start_Preload");
            skiper = true;
        }
	}
}
