/*
 * Spawns explosion effects on the UI canvas and damages the ships they overlap. hit_LTGT places a
 * chain of explosions from a start point toward and past an end point, but only while damageing is
 * true; Ready and NotReady switch that flag. hit_TGT places one explosion at a jittered point
 * whatever the flag says. Each explosion looks for Body-layer colliders within explodeRange: on a
 * hit it spawns explode and damages each Core or Body collider's Common03_HealthPoint, and with no
 * hit it spawns explodeW.
 */
using UnityEngine;

public class Common10_SuperWeapon : MonoBehaviour {

	public bool damageing;
	public GameObject explode, explodeW, explodeSB, explodeSR, explodeSBR;
	public int normalDamage, weekDamage;
	public float explodeRange = 10f;
	public int times = 1;
	public float timeGape;
	private GameObject reExplodeW, reExplodeE;
	/// <summary>
	/// In scene index 6 it builds one inactive copy each of explodeW and explode at this position.
	/// A scale of explodeRange/10 gives 1 for the default range of 10.
	/// </summary>
	void Start () {
		if(Application.loadedLevel == 6){
			reExplodeW = Instantiate (explodeW, this.transform.position, Quaternion.identity) as GameObject;
			reExplodeW.transform.SetParent (GameObject.Find ("Canvas").transform);
			reExplodeW.transform.localScale = new Vector2 (explodeRange/10f, explodeRange/10f);
			reExplodeW.SetActive (false);

			reExplodeE = Instantiate (explode, this.transform.position, Quaternion.identity) as GameObject;
			reExplodeE.transform.SetParent (GameObject.Find ("Canvas+2").transform);
			reExplodeE.transform.localScale = new Vector2 (explodeRange/10f, explodeRange/10f);	
			reExplodeE.SetActive (false);
		}
	}
	public void hit_LTGT(Vector2 fpos, Vector2 pos){//前位置, 後位置
		if (damageing) {
			
			float swayoff = 8f * Self08_GameInformation.ScaleOff;
			// The start-to-end distance is split into one step per 36 scaled pixels, never fewer
			// than 1 so the division below is safe. For example, 360 pixels apart with ScaleOff 1
			// gives 10 steps.
			int caseNumber = Mathf.Max (1, (int)(Vector2.Distance (fpos, pos) / 36f / Self08_GameInformation.ScaleOff));

			Vector2 atk = (pos - fpos) / caseNumber;
			// Points run from i = 0 to 99 with the same step, so index caseNumber lands on the end
			// point and later indices carry on past it. The loop stops at the screen edge or after
			// 100 points, and each point is jittered by up to swayoff on each axis.
			for (int i = 0; i <100; i++) {
				pos = new Vector2 (fpos.x + atk.x * i + Random.Range (-swayoff, swayoff), fpos.y + atk.y * i+ Random.Range (-swayoff, swayoff));				

				if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0) {//確認位置不超出畫面
					break;
				}
				Collider2D[] cols = Physics2D.OverlapCircleAll(pos, explodeRange, 1 << LayerMask.NameToLayer("Body"));
		if (cols.Length != 0) {//擴充範圍內有沒有目標
			
					GameObject explodeNew = Instantiate (explode, pos, Quaternion.identity) as GameObject;
					explodeNew.transform.SetParent (GameObject.Find ("Canvas+2").transform);
					// Effect scale grows with range: 0.75 + 10/20 = 1.25 for a range of 10.
					explodeNew.transform.localScale = new Vector2 (0.75f + explodeRange/20f, 0.75f + explodeRange/20f);					

					// Core-tagged colliders take weekDamage and Body-tagged ones take
					// normalDamage, both with 5 as the first argument. Any other tag takes no
					// damage.
					foreach (Collider2D c in cols) {
					//確認還有砲彈與核心
					if (c.tag== "Core") {
							c.gameObject.GetComponentInParent<Common03_HealthPoint> ().damege_Ship (5, weekDamage);
					} else if (c.tag== "Body") {
							c.gameObject.GetComponentInParent<Common03_HealthPoint> ().damege_Ship (5, normalDamage);
					}else{
					}
				}//foreach
			} else {
					GameObject explodeNew = Instantiate (explodeW, pos, Quaternion.identity) as GameObject;
					explodeNew.transform.SetParent (GameObject.Find ("Canvas+2").transform);
					explodeNew.transform.localScale = new Vector2 (0.75f + explodeRange/20f, 0.75f + explodeRange/20f);
				}
			}//for
		}
	}
	public void hit_TGT(Vector2 pos){
		// Jitter here is wider than in hit_LTGT, up to 25 scaled pixels per axis, and damageing is
		// not checked.
		float swayoff = 25f * Self08_GameInformation.ScaleOff;
		pos = new Vector2 (pos.x + Random.Range (-swayoff, swayoff), pos.y + Random.Range (-swayoff, swayoff));
		Collider2D[] cols = Physics2D.OverlapCircleAll(pos, explodeRange, 1 << LayerMask.NameToLayer("Body"));
		if (cols.Length != 0) {//擴充範圍內有沒有目標
			GameObject explodeNew = Instantiate (explode, pos, Quaternion.identity) as GameObject;
			explodeNew.transform.SetParent (GameObject.Find ("Canvas+2").transform);
			explodeNew.transform.localScale = new Vector2 (0.75f + explodeRange/20f, 0.75f + explodeRange/20f);	
	
			foreach (Collider2D c in cols) {
				//確認還有砲彈與核心
				if (c.tag== "Core") {
					c.gameObject.GetComponentInParent<Common03_HealthPoint> ().damege_Ship (5, weekDamage);
				} else if (c.tag== "Body") {
					c.gameObject.GetComponentInParent<Common03_HealthPoint> ().damege_Ship (5, normalDamage);
				}else{
				}
			}
		} else {
			GameObject explodeNew = Instantiate (explodeW, pos, Quaternion.identity) as GameObject;
			explodeNew.transform.SetParent (GameObject.Find ("Canvas+2").transform);
			explodeNew.transform.localScale = new Vector2 (0.75f + explodeRange/20f, 0.75f + explodeRange/20f);
		}
	}
	void DestroyGameObject(){
		Destroy (this.gameObject);
	}
	void Ready(){
		damageing = true;
	}
	void NotReady(){
		damageing = false;
	}

}
