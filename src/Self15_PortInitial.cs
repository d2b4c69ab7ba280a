/*
 * A port prefab whose dePos array Self12_MapController.deport reads through get_De. On the server
 * in scene index 6, Start switches on every defense with its target flag off, then aims each
 * active Turret child at one board position. BoardInitialCom marks a facility as the target in
 * target mode and rotates the port 180 degrees about Y when isCom is true.
 */
using UnityEngine;

public class Self15_PortInitial : MonoBehaviour {

    public GameObject[] defense;
    public GameObject[] facility;
    public Vector2[] dePos;
    private Vector2 tempVector;
    public int[] WeaponSlots;
    public Vector3[] WeaponPos;
    private Vector2 TGT;

    public Vector2[] get_De() {
        return dePos;
    }

    void Start() {
        if (Connect02_GameConnect.isServer && Application.loadedLevel == 6) {
            if (Self08_GameInformation.IsBaseMode) {
                // In other modes tempVector keeps its previous value, (0, 0) on a new instance;
                // the board position's z is dropped.
                tempVector = Self08_GameInformation.EnemyBoard.transform.position;
            }
            else if (Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsTargetMode) {
                tempVector = Self08_GameInformation.OurBoard.transform.position;
            }
            for (int i = 0; defense.Length > i; i++) {
                defense[i].SetActive(true);
                defense[i].GetComponent<Common03_HealthPoint>().setTGT(false);
            }
            foreach (Transform tu in transform) {
                if (tu.gameObject.activeSelf && tu.tag == "Turret") {
                    tu.gameObject.GetComponent<Common00_Turrets>().open_Fire(tempVector);
                }
            }
        }
    }

    public void BoardInitialCom(bool isCom) {
        if (Self08_GameInformation.IsTargetMode) {
            if (Self08_GameInformation.PortPlace >= 0) {
                facility[Self08_GameInformation.PortPlace].SetActive(true);
                facility[Self08_GameInformation.PortPlace].GetComponent<Common03_HealthPoint>().setTGT(true);
            }
            else {
                // The integer Random.Range excludes its maximum, so any facility index can be
                // drawn.
                int facilityIndex = Random.Range(0, facility.Length);
                facility[facilityIndex].SetActive(true);
                facility[facilityIndex].GetComponent<Common03_HealthPoint>().setTGT(true);
            }
        }
        if (isCom) {
            GetComponent<RectTransform>().Rotate(new Vector3(0, 180, 0));
        }
    }

}
