/*
 * Slides a shared panel down while the mouse is held over this button's collider, and stores a
 * weapon ID to show in the detail panel. The panel rect, its limits and the drag flag are static
 * and set only by the controllerMode instance, so every instance moves that same panel.
 */
using UnityEngine;

public class UI06_Buttontoucher : MonoBehaviour {

	//public
	public bool controllerMode;
	public GameObject Shower;
	
	
	private int weaponID = -1;
	private BoxCollider2D collider;
	
	private static Self05_DetailPanel S_S5DP;
	private static RectTransform S_Rect;
	private static float S_StartVec;
	private static float S_EndVec;
	private static int S_Offset = 1200;
	private static bool S_Draging;
	
	void Start () {
		collider = GetComponent<BoxCollider2D>();
		if(controllerMode){
			S_S5DP = GameObject.Find("DetailPanel").GetComponent<Self05_DetailPanel>();
			S_Rect = Shower.GetComponent<RectTransform>();
			S_StartVec = S_Rect.anchoredPosition.y;
			// For example, a start y of 0 and a height of 300 give a lowest y of -296, which
			// leaves 4 units visible.
			S_EndVec = S_StartVec - S_Rect.rect.height + 4;
		}
	}
	
	void Update () {
		if(Input.GetMouseButton(0) && collider.OverlapPoint(Input.mousePosition)){
			S_Draging = true;
		}
		else if(Input.GetKeyUp(KeyCode.Mouse0)){
			S_Draging = false;
		}
		
		if(S_Draging && Input.GetMouseButton(0) && collider.OverlapPoint(Input.mousePosition)){
			if(S_Rect.anchoredPosition.y > S_EndVec){
				// Moves down at 1200 units per second scaled by frame time, clamped at the lower
				// limit.
				S_Rect.anchoredPosition = S_Rect.anchoredPosition - new Vector2(0, S_Offset*Time.deltaTime);
				if(S_Rect.anchoredPosition.y < S_EndVec){
					S_Rect.anchoredPosition = new Vector2(S_Rect.anchoredPosition.x, S_EndVec);
				}
			}
		}
		else{
			// Only the controllerMode instance moves the panel back up, and only while no drag is
			// active.
			if(!S_Draging){
				if(S_Rect.anchoredPosition.y < S_StartVec && controllerMode){
					S_Rect.anchoredPosition = S_Rect.anchoredPosition + new Vector2 (0, S_Offset*Time.deltaTime);
					if(S_Rect.anchoredPosition.y > S_StartVec){
						S_Rect.anchoredPosition = new Vector2 (S_Rect.anchoredPosition.x, S_StartVec);
					}
				}
				else{
				}
			}
		}
	}
	
	public void show_ID () {
		S_S5DP.show_ID(weaponID);
	}
	
	public void set_ID (int ID) {
		weaponID = ID;
	}
}
