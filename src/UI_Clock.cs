/*
 * Shows a match countdown when the time limit is under 900 seconds, and otherwise activates the
 * other display. Once the elapsed time reaches the limit, it reports the winner through the game
 * connection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Clock : MonoBehaviour {
	public GameObject shower;
	public GameObject showerIF;
	private Text timeShowT;
    private int clock = 0; 
    private bool counting = false;

    // Use this for initialization
    void Start () {
        if(Self08_GameInformation.TimeLimit < 900)
        {
            shower.SetActive(true);
            timeShowT = shower.GetComponent<Text>();
            timeShowT.text = Self08_GameInformation.TimeLimit + "";
            counting = true;
        }else
        {
            showerIF.SetActive(true);
        }
	}

	void Update () {
        if (!Self08_GameInformation.IsPause && counting) {
            // Cycles 0 to 4, so the text updates every fifth frame; a limit of 300 with 12.7 s
            // elapsed shows 287.
            clock = clock == 4 ? 0 : clock + 1;
            if(clock == 0)
            {
                timeShowT.text = ((int)(Self08_GameInformation.TimeLimit - (Time.time - Self08_GameInformation.timePath))) + "";
            }
            // Elapsed time counts from timePath. Retreat mode treats reaching the limit as a win,
            // and attack, normal and base modes treat it as a loss.
            if(Self08_GameInformation.TimeLimit <= Time.time - Self08_GameInformation.timePath)
            {
                if (Self08_GameInformation.IsRetreat)
                {
                    Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(true);
                }
                else if (Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsNormal || Self08_GameInformation.IsBaseMode)
                {
                    Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(false);
                }
            }
        }
    }
}
