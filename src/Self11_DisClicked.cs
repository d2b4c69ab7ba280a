/*
 * On the first visit shows the idEnter panel, where showID sets IsEnglish; on later visits it
 * reveals every Hider object and disables its own object.
 */
using UnityEngine;

public class Self11_DisClicked : MonoBehaviour {

    public GameObject[] Hider;
    public GameObject idEnter;
    public GameObject butSet;

    // Use this for initialization
    void Start () {
        if (Self08_GameInformation.FirstTime) {
            idEnter.SetActive(true);
            // Cleared at once, so a later Start takes the showing branch.
            Self08_GameInformation.FirstTime = false;
        }
        else {
            showing();
        }
    }

    public void showID(bool TF) {
        Self08_GameInformation.IsEnglish = TF;
        idEnter.SetActive(false);
        butSet.SetActive(true);
    }

    public void showing() {
        for (int i = 0; i < Hider.Length; i++) {
            Hider[i].SetActive(true);
        }
        gameObject.SetActive(false);
    }

}
