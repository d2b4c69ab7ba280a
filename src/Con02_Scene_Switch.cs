/*
 * A persistent object that plays background music, draws a full-screen fade and loads scenes.
 * next_Scene flips trigger so the fade turns opaque. Once alpha reaches 1 with needSwitch set,
 * Update loads the target scene and flips trigger back so the new scene fades in. musicCheck swaps
 * the track by scene name. On each mouse release, Update activates the first inactive marker among
 * the first four children at the cursor.
 */
using UnityEngine;

public class Con02_Scene_Switch : MonoBehaviour {
	
	public AudioSource[] BGM;
	private int nowPlay;
	public float fadeGap;
	public Texture fadeText;
	/// <summary>
	/// trigger true fades toward transparent, and false fades toward opaque.
	/// </summary>
	private bool trigger = true, needSwitch;
	private string tgtScene;
	/// <summary>
	/// Alpha starts at 1, so the first scene fades in.
	/// </summary>
	private Color fader = new Color(1,1,1,1);
	public static GameObject[] click = new GameObject[4];

	void Start () {
		int i = 0;
		nowPlay = 0;
		DontDestroyOnLoad (gameObject);
		foreach(Transform t in transform){
			// Expects no more than four children, the size of click.
			click[i] = t.gameObject;
			i++;
		}
	}

	public void FirstSet(){
		// The volume is scaled by 0.01, so 70 plays at 0.7.
		BGM [nowPlay].volume = Self08_GameInformation.volume*0.01f;
		if (Self08_GameInformation.volume == 0) {
						BGM [nowPlay].Stop ();
				} else {
						BGM [nowPlay].Play ();
				}
	}

	void OnGUI(){
		GUI.color = fader;
		// The extra 10 pixels make the overlay overdraw the screen edges.
		GUI.DrawTexture (new Rect (0, 0, Screen.width + 10, Screen.height + 10), fadeText);
	}

	void Update () {
		if (Input.GetKeyUp(KeyCode.Mouse0)){
			// When all four markers are active, the click is ignored.
			if (!click[0].activeSelf){
				click[0].transform.position = Input.mousePosition;
				click[0].SetActive(true);
			}else if (!click[1].activeSelf){
				click[1].transform.position = Input.mousePosition;
				click[1].SetActive(true);
			}else if (!click[2].activeSelf){
				click[2].transform.position = Input.mousePosition;
				click[2].SetActive(true);
			}else if (!click[3].activeSelf){
				click[3].transform.position = Input.mousePosition;
				click[3].SetActive(true);
			}
		}
		if (trigger && (fader.a > 0)) {
			// Alpha changes by fadeGap per second: a fadeGap of 2 fades fully in half a second.
			fader.a -= fadeGap * Time.deltaTime;
		}
		if (!trigger && (fader.a < 1)) {
			fader.a += fadeGap * Time.deltaTime;
		}
		if (fader.a >= 1 && needSwitch) {
			// The markers are hidden before the load so none carry into the next scene.
			click[0].SetActive(false);
			click[1].SetActive(false);
			click[2].SetActive(false);
			click[3].SetActive(false);
			Application.LoadLevel (tgtScene);
			needSwitch = false;
			switch_Back ();
		}
	}

	public void switch_Back(){
		trigger = (trigger) ? false : true;
	}

	public void next_Scene(string tgt){
		switch_Back ();
		needSwitch = true;
		tgtScene = tgt;
		musicCheck ();
	}
	/* reset already collect item!!! */
	public void next_Scene2(string tgt){
		// Calls Self17_ItemeInformation.setting before starting the switch.
		Self17_ItemeInformation.setting ();
		switch_Back ();
		needSwitch = true;
		tgtScene = tgt;
		musicCheck ();
	}

	public void changeVolume(){
		BGM [nowPlay].volume = Self08_GameInformation.volume * 0.01f;
		// Stops a playing track at volume 0 and starts a stopped one at any other volume.
		if (BGM [nowPlay].isPlaying) {
			if (Self08_GameInformation.volume == 0){
				BGM [nowPlay].Stop();
			}
		} else if (Self08_GameInformation.volume != 0){
			BGM [nowPlay].Play();
		}
	}

	public void musicCheck(){
		// Each group of scene names maps to one track index, and a name that matches none leaves
		// the music unchanged. A new track is started and then stopped again if the volume is 0.
		if (tgtScene == "S01_Start_Scene" || tgtScene == "S02_Mission_Guide" || tgtScene == "S06_EndScene") {
			if (nowPlay != 0) {
				BGM [nowPlay].Stop();
				BGM [0].Play();
				nowPlay = 0;
				BGM[nowPlay].volume = Self08_GameInformation.volume * 0.01f;
				if (BGM [nowPlay].volume == 0){
					BGM [nowPlay].Stop();
				}
			}
		} else if (tgtScene == "S03_RDCenter" || tgtScene == "S02_Base") {
			if (nowPlay != 1) {
				BGM [nowPlay].Stop();
				BGM [1].Play();
				nowPlay = 1;
				BGM[nowPlay].volume = Self08_GameInformation.volume * 0.01f;
				if (BGM [nowPlay].volume == 0){
					BGM [nowPlay].Stop();
				}
			}
		} else if (tgtScene == "S04_Ship_Seter" || tgtScene == "S07_Develope") {
			if (nowPlay != 2) {
				BGM [nowPlay].Stop();
				BGM [2].Play();
				nowPlay = 2;
				BGM[nowPlay].volume = Self08_GameInformation.volume * 0.01f;
				if (BGM [nowPlay].volume == 0){
					BGM [nowPlay].Stop();
				}
			}
		} else if (tgtScene == "S05_CombatMode") {
			if (nowPlay != 3) {
				BGM [nowPlay].Stop();
				BGM [3].Play();
				nowPlay = 3;
				BGM[nowPlay].volume = Self08_GameInformation.volume * 0.01f;
				if (BGM [nowPlay].volume == 0){
					BGM [nowPlay].Stop();
				}
			}
		}
	}
}
