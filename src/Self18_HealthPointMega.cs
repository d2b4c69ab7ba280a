/*
 * In attack mode, tracks one large HP pool that starts at TargetSup and registers itself as HPMega
 * so other code can call set_Damage. Damage clamps HP at 0, updates the text and shrinks the bar
 * width in proportion, and reaching 0 reports a win. Outside attack mode the object disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Self18_HealthPointMega : MonoBehaviour {
	private GameObject barObj;
	public Image HPColor;
	public Text HPText;
	
	private float barHeight;
	private RectTransform HPRect;
	private RectTransform HPLength;
	private float realHP;
	private float maxHP;
	private float maxHPLength;
	private float maxHPHeight;
	
	void Start () {
		if(Self08_GameInformation.IsAttackMode){
			Self08_GameInformation.HPMega = this;
			realHP = Self08_GameInformation.TargetSup;
			maxHP = realHP;
			HPText.text = realHP + " / " + maxHP;
			HPLength = HPColor.gameObject.GetComponent<RectTransform>();
			maxHPLength = HPLength.sizeDelta.x;
			maxHPHeight = HPLength.sizeDelta.y;
		}
		else{
			gameObject.SetActive(false);
		}
	}
	
	public float get_DamageRate () {
		return 1 - realHP / maxHP;
	}
	
	public void set_Damage (int cost) {
		realHP = realHP - cost > 0 ? realHP - cost : 0;
		HPText.text = realHP + " / " + maxHP;
		HPLength.sizeDelta = new Vector2 (realHP / maxHP * maxHPLength, maxHPHeight);
		if(realHP > 0){
			if(realHP / maxHP > 0.5){
				// Goes from green toward yellow above half HP, then toward red below half: at 75%
				// the colour is (0.75, 1, 0) and at 25% it is (1, 0.5, 0).
				HPColor.color = new Color (1.5f - realHP / maxHP, 1, 0, 1);
			}
			else{
				HPColor.color = new Color (1f, realHP / (maxHP * 0.5f), 0, 1f);
			}
		}
		else{
			Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(true);
		}
	}
}
