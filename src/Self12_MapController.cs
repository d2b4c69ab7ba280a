/*
 * Drives a paged mission map: page i pairs a map object misMap[i] with a mission group
 * misCtrler[i], and for pages after the first that group's name parses as the StageLevel that must
 * be exceeded to unlock it. Start registers this instance as Self08_GameInformation.MapCtrler and
 * copies its Text and RawImage components into static fields, through which
 * Self13_MissionController and Self14_MissionData fill the detail panel. Each page change hides
 * the current map, calls clear_All on the current group (blanking the panel and deactivating the
 * group), changes page, then changeWork shows the new map and group and points nowMis at it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Self12_MapController : MonoBehaviour {

    public static Self12_MapController self = null;

    public Text mapName;
    public GameObject home;
    public GameObject battle;
    public Texture[] allType;
    public GameObject[] misMap;
    public static GameObject nextButton;
    public static GameObject nowMis;
    public string[] cName;

    public GameObject touBut;
    public GameObject touCtrler;
    public GameObject[] misCtrler;
    public static Text misName;
    public static Text misEnemy;
    public static Text misInfo;
    public GameObject type;
    public GameObject finishButton;
    public GameObject namePanel;
    public GameObject enemyPanel;
    public GameObject infoPanel;
    public static Text objective;
    public static Text danger;
    public static Text support;
    public static Text waves;
    public static Text scout;
    public static Text sr;
    public static Text rws;
    public static Text clears;
    public static RawImage mtype;
    public GameObject objectInfo;
    public GameObject dangerInfo;
    public GameObject supportInfo;
    public GameObject waveInfo;
    public GameObject scoutInfo;
    public GameObject SRInfo;
    public GameObject RWSInfo;
    public GameObject ClearInfo;
    public GameObject TouralBut;
    public GameObject MissionBut;
    private int page = 0;

    // Use this for initialization
    void Start () {

        Self08_GameInformation.Data.GetComponent<AdBanner>().HideBanner();
        // MapCtrler and the static fields below must be set before any group is cleared or a
        // mission prepared, since the other map scripts reach the panel only through them.
        Self08_GameInformation.MapCtrler = this;
        nextButton = finishButton;
        misName = namePanel.GetComponent<Text>();
        misInfo = infoPanel.GetComponent<Text>();
        misEnemy = enemyPanel.GetComponent<Text>();
        objective = objectInfo.GetComponent<Text>();
        danger = dangerInfo.GetComponent<Text>();
        support = supportInfo.GetComponent<Text>();
        waves = waveInfo.GetComponent<Text>();
        scout = scoutInfo.GetComponent<Text>();
        sr = SRInfo.GetComponent<Text>();
        rws = RWSInfo.GetComponent<Text>();
        clears = ClearInfo.GetComponent<Text>();
        mtype = type.GetComponent<RawImage>();

        // StageLevel below 5 shows only touCtrler; 5 or more opens page 0's missions and touBut,
        // and 6 or more also shows home and battle.
        if (Self08_GameInformation.StageLevel >= 5) {
            misCtrler[0].SetActive(true);
            mapName.text = Self08_GameInformation.IsEnglish ? misMap[0].name : cName[0];
            nowMis = misCtrler[0];
            touBut.SetActive(true);
            if (Self08_GameInformation.StageLevel >= 6) {
                home.SetActive(true);
                battle.SetActive(true);
            }
        }
        else {
            mapName.text = Self08_GameInformation.IsEnglish ? misMap[0].name : cName[0];
            touCtrler.SetActive(true);
            nowMis = touCtrler;
        }
	}

    public void deport() {
        if (Self08_GameInformation.IsBaseMode || Self08_GameInformation.IsAttackMode || Self08_GameInformation.IsTargetMode) {
            // The port prefab for PortType is instantiated only to read its dePos array into
            // Self08_GameInformation.dePos, then destroyed; other modes leave dePos untouched.
            GameObject temp = Instantiate(Self08_GameInformation.Data.get_Port(Self08_GameInformation.PortType));
            Self08_GameInformation.dePos = temp.GetComponent<Self15_PortInitial>().get_De();
            Destroy(temp);
        }
    }

    public void setType(int num) {
        mtype.texture = allType[num];
        Self08_GameInformation.MisType = allType[num];
    }

    public void setNow(GameObject now) {
        nowMis = now;
    }

    public void changeMap() {
        // Jumps to the highest unlocked page: scanning down from the last, the first i with
        // StageLevel above misCtrler[i].name wins, and page becomes i - 1 so next_Page lands on i.
        // With names 0, 5, 10 and StageLevel 7, page 1 is chosen; page 0 is never a target, and
        // nothing changes when no page is unlocked.
        for (int i = misCtrler.Length - 1; i > 0; i--) {
            if (Self08_GameInformation.StageLevel > int.Parse(misCtrler[i].name)) {
                misMap[page].SetActive(false);
                page = i - 1;
                next_Page();
                break;
            }
        }
    }
    public void changeMap(bool isLeft) {
        if (isLeft) {
            if (page > 0) {
                misMap[page].SetActive(false);
                nowMis.GetComponent<Self13_MissionController>().clear_All();
                page--;
                changeWork();
            }
        }
        else {
            if (page < misCtrler.Length - 1) {
                for (int i = 1; i < misCtrler.Length; i++) {
                    // Only i == page + 1 can act, so moving right needs the next page's threshold
                    // exceeded: StageLevel 6 passes a page named 5 but not one named 6.
                    if (page + 1 == i && Self08_GameInformation.StageLevel > int.Parse(misCtrler[i].name)) {
                        next_Page();
                        break;
                    }
                }
            }
        }
    }

    public void changeMap(GameObject ac) {
        misMap[page].SetActive(false);
        nowMis.GetComponent<Self13_MissionController>().clear_All();
        page = 0;
        changeWork();
    }

    private void next_Page() {
        misMap[page].SetActive(false);
        nowMis.GetComponent<Self13_MissionController>().clear_All();
        page++;
        changeWork();
    }

    private void changeWork() {
        mapName.text = Self08_GameInformation.IsEnglish ? misMap[page].name : cName[page];
        if (page == 0) {
            TouralBut.SetActive(true);
            MissionBut.SetActive(true);
        }
        else {
            TouralBut.SetActive(false);
            // MissionBut is hidden on later pages and shown again on page 0.
            MissionBut.SetActive(false);
        }
        misMap[page].SetActive(true);
        nowMis = misCtrler[page];
        nowMis.SetActive(true);
    }
}
