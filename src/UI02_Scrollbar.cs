/*
 * Shifts this panel vertically with a scrollbar. A value of 0 keeps the starting y, and a value of
 * 1 raises it by the panel height minus the scrollbar height.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI02_Scrollbar : MonoBehaviour {
	
	//public
	public GameObject scroll_g;
	
	
	private Scrollbar scroll;
	private RectTransform rect;
	private RectTransform temp;
	private float high;
	private float y;
	
	
	void Start () {
		scroll = scroll_g.GetComponent<Scrollbar>();
		temp = scroll_g.GetComponent<RectTransform>();
		rect = GetComponent<RectTransform>();
		high = rect.rect.height;
		high -= temp.rect.height;
		y = rect.anchoredPosition.y;
	}
	
	void Update () {
		rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, high * scroll.value + y);
	}
}
