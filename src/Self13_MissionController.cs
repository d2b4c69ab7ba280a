/*
 * Controls one group of mission markers, its direct children, each named with a number before an
 * underscore. Enabling the group reveals the markers whose number is at most StageLevel.
 * clear_All() blanks the shared detail panel through Self12_MapController's static Text fields and
 * hides every marker and the group itself, while clear_All(except) shows the next button and
 * lights only the Untagged sub-objects of the selected marker.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class Self13_MissionController : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        foreach (Transform mis in transform) {
            string[] parts = Regex.Split(mis.name, "_", RegexOptions.IgnoreCase);
            // A child name without a leading integer throws here; "3_X" gives 3.
            int number = int.Parse(parts[0]);
            if (number <= Self08_GameInformation.StageLevel) {
                mis.gameObject.SetActive(true);
            }
        }
    }

    public void clear_All() {
        Self12_MapController.nextButton.SetActive(false);
        Self12_MapController.clears.text = string.Empty;
        Self12_MapController.misName.text = "N/A";
        Self12_MapController.misInfo.text = "-- : -- / -- , -- , --";
        Self12_MapController.objective.text = "N/A";
        Self12_MapController.danger.text = "N/A";
        Self12_MapController.support.text = "N/A";
        Self12_MapController.waves.text = "N/A";
        Self12_MapController.scout.text = "N/A";
        Self12_MapController.sr.text = "N/A";
        Self12_MapController.rws.text = "N/A";
        Self08_GameInformation.MapCtrler.setType(0);
        foreach (Transform child in transform) {
            foreach (Transform symm in child.transform) {
                if (symm.tag == "Untagged") {
                    symm.gameObject.SetActive(false);
                }
            }
            // Hiding every child means the next OnEnable starts with none shown and reveals only
            // unlocked markers.
            child.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    public void clear_All(GameObject except) {
        Self12_MapController.nextButton.SetActive(true);
        foreach (Transform child in transform) {
            if (child.gameObject != except) {
                foreach (Transform symm in child.transform) {
                    if (symm.tag == "Untagged") {
                        symm.gameObject.SetActive(false);
                    }
                }
            }
            else {
                foreach (Transform symm in child.transform) {
                    if (symm.tag == "Untagged") {
                        symm.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
