/*
 * Holds the settings of one mission marker on the map and turns them into shared game state and
 * detail-panel text. The object's name supplies both the numeric ID, before the first underscore,
 * and the displayed mission name after it, and its tag picks the star icon and the category flag.
 * Awake dresses the marker's UI children, Start derives the danger label, wave count and grid
 * reference, and prepare_Battle copies everything into Self08_GameInformation, fills
 * Self12_MapController's static Text fields and highlights this marker through the parent
 * Self13_MissionController.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Self14_MissionData : MonoBehaviour {

    /// <summary>
    /// Star tints at 60% alpha: YC, an amber, for ordinary missions and RC, red, when titanMode is
    /// set.
    /// </summary>
    private static Color YC = new Color(1, 0.8f, 0, 0.6f);
    private static Color RC = new Color(1, 0, 0, 0.6f);

    /// <summary>
    /// Stays "Bug" unless pvcMode selects a named fleet in prepare_Battle; it becomes enemyName and
    /// the misEnemy text.
    /// </summary>
    private string fleetName = "Bug";
    public bool titanMode = false;
    public int pvcMode = 0;
    public bool onlineMode = false;
    public bool normalMode = false;
    public bool baseMode = false;
    public bool attackMode = false;
    public bool retreatMode = false;
    public bool targetMode = false;
    public bool infinityMode = false;
    public int portNum = 0;
    /// <summary>
    /// A negative value lets Self15_PortInitial.BoardInitialCom pick a random facility in target
    /// mode; 0 or more selects that facility index.
    /// </summary>
    public int portPlace = -1;
    public string minfo = "";
    public int AIRank = 0;
    public int fleetRank = 0;
    public int esupport = 0;
    public int msupport = 0;
    public bool autoRewards = false;
    /// <summary>
    /// Replaced in prepare_Battle when autoRewards is set; otherwise this value is the reward.
    /// </summary>
    public int mRewards = 4700;
    public bool unknown = false;
    public bool carrier = false;
    public bool air = false;
    public bool sub = false;
    public bool superweapon = false;
    /// <summary>
    /// Set per mode in prepare_Battle; only Start's infinity branch gives it 999, which survives
    /// because prepare_Battle has no infinity case.
    /// </summary>
    private int timeLimit = 0;
    private int ID;
    public int enemyLimit;
    /// <summary>
    /// Wave count: the highest wNum entry, or 160 in infinity mode.
    /// </summary>
    private int mwave;
    /// <summary>
    /// Read index by index alongside wPos and wNum, with wNum holding each entry's wave; all three
    /// are handed on as ComFleetID, ComFleetPos and ComFleetWave.
    /// </summary>
    public int[] wShip;
    public Vector2[] wPos;
    public int[] wNum;
    private string mdanger = "";
    public Vector2[] shipDrop;

    void Awake() {
        // Names must look like "<integer>_<title>": int.Parse throws on a non-numeric prefix, and
        // a name with no underscore leaves no parts[1] for the title.
        string[] parts = Regex.Split(name, "_", RegexOptions.IgnoreCase);
        ID = int.Parse(parts[0]);
        // Only children tagged UI are dressed, and of theirs only those named Type, Star or Text
        // are touched.
        foreach (Transform childT in transform) {
            if (childT.tag == "UI") {
                foreach(Transform ss in childT.transform) {
                    if (ss.name == "Type") {
                        // The first true flag in the order normal, target, base, retreat, attack,
                        // infinity picks the icon; prepare_Battle checks the flags in other
                        // orders, so with two mode flags set the icon, time limit and objective
                        // can come from different modes.
                        if (normalMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[3];
                        }
                        else if (targetMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[61];
                        }
                        else if (baseMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[4];
                        }
                        else if (retreatMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[9];
                        }
                        else if (attackMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[5];
                        }
                        else if (infinityMode) {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[40];
                        }
                        else {
                            Debug.Log("TYPE");
                        }
                    }
                    else if (ss.name == "Star") {
                        // The marker's own tag, not the child's, decides the star: Core gets its
                        // own mark, every other tag the common one.
                        if (tag == "Core") {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[8];
                        }
                        else {
                            ss.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[1];
                        }
                        if (titanMode) {
                            ss.GetComponent<RawImage>().color = RC;
                        }
                        else {
                            ss.GetComponent<RawImage>().color = YC;
                        }
                    }
                    else if (ss.name == "Text") {
                        // The title after the first underscore: "7_Strait" shows "Strait", and
                        // further underscore-separated parts are dropped.
                        ss.GetComponent<Text>().text = parts[1];
                    }
                }
            }
        }

    }

	// Use this for initialization
	void Start () {
        string[] parts = Regex.Split(name, "_", RegexOptions.IgnoreCase);
        ID = int.Parse(parts[0]);
        // AIRank 0 to 5 picks the danger label, and ranks 1 to 5 append a level one higher than
        // fleetRank: fleetRank 2 with AIRank 3 gives "EXPERIENCE  LV.3". Any other rank only logs
        // and leaves mdanger empty.
        if (AIRank == 0) {
            mdanger = Self08_GameInformation.IsEnglish ? "UNKNOWN" : "未知";
        }
        else if (AIRank == 1) {
            mdanger = Self08_GameInformation.IsEnglish ? "UNTRAINED  LV." + (fleetRank + 1) : "訓練部隊  LV." + (fleetRank + 1);
        }
        else if (AIRank == 2) {
            mdanger = Self08_GameInformation.IsEnglish ? "TRAINED  LV." + (fleetRank + 1) : "正規部隊  LV." + (fleetRank + 1);
        }
        else if (AIRank == 3) {
            mdanger = Self08_GameInformation.IsEnglish ? "EXPERIENCE  LV." + (fleetRank + 1) : "主戰部隊  LV." + (fleetRank + 1);
        }
        else if (AIRank == 4) {
            mdanger = Self08_GameInformation.IsEnglish ? "ELITE  LV." + (fleetRank + 1) : "精銳部隊  LV." + (fleetRank + 1);
        }
        else if (AIRank == 5) {
            mdanger = Self08_GameInformation.IsEnglish ? "ACE  LV." + (fleetRank + 1) : "特殊部隊  LV." + (fleetRank + 1);
        }
        else  {
            Debug.Log("ERR");
        }
        // Outside infinity mode the wave count is the largest wNum value, so {1, 1, 2, 3} gives 3;
        // the loop bound is wShip.Length, so a shorter wNum throws, is logged, and keeps the
        // maximum found so far.
        try {
            if (!infinityMode) {
                for (int i = 0; i < wShip.Length; i++) {
                    if (wNum[i] > mwave)
                        mwave = wNum[i];
                }
            }
            else {
                // Infinity missions get a trailing plus on the danger label and fixed values: 160
                // waves and a 999 time limit.
                mdanger += " +";
                mwave = 160;
                timeLimit = 999;
            }
        }
        catch {
            Debug.Log("Wave ERR");
        }
        Vector2 RTpos = GetComponent<RectTransform>().anchoredPosition;

        // The anchored position becomes a grid reference: columns are numbers from x, rows are
        // letters from y with 65 as A. For (100, 50): x1 = (int)3.2 - 1 = 2, y1 = (int)1.6 + 64 =
        // 65, x2 = 4, y2 = 67, giving "A2 : C4".
        int x1 = (int)(RTpos.x * 0.032f) - 1;
        int y1 = (int)(RTpos.y * 0.032f) + 64;
        int x2 = x1 + 2;
        int y2 = y1 + 2;
        // Clamps hold the first corner at column 0 or more and row A or later, and the second at
        // column 21 or less and row N or earlier; x2 and y2 were derived before x1 and y1 were
        // clamped.
        if (x1 < 0) {
            x1 = 0;
        }
        if (y1 < 65) {
            y1 = 65;
        }
        if (x2 > 21) {
            x2 = 21;
        }
        if (y2 > 78) {
            y2 = 78;
        }
        // The grid reference is prefixed to the existing text, so minfo reads "A2 : C4 / "
        // followed by its original content.
        minfo = ((char)y1).ToString() + x1 + " : " + ((char)y2).ToString() + x2 + " / " + minfo;
	}

    public void prepare_Battle() {
        string scout = string.Empty;

        // These three modes need a positive enemyLimit; a missing one is only logged, and the
        // value is still passed on as EnemyLimit.
        if (targetMode || retreatMode || attackMode) {
            if (enemyLimit <= 0) {
                Debug.Log("ERR : EnemyLimit");
            }
        }

        // Attack adds Self17_ItemeInformation.S_TimeIncreaseN to 300 and retreat adds
        // S_TimeReduceN to 180, both truncated to int; infinity or no mode flag only logs, keeping
        // the value from Start.
        if (normalMode) {
            timeLimit = 240;
        }
        else if (attackMode) {
            timeLimit = 300 + (int)Self17_ItemeInformation.S_TimeIncreaseN;
        }
        else if (baseMode) {
            timeLimit = 210;
        }
        else if (retreatMode) {
            timeLimit = 180 + (int)Self17_ItemeInformation.S_TimeReduceN;
        }
        else if (targetMode) {
            timeLimit = 240;
        }
        else {
            Debug.Log("ATT : TimeLimit");
        }

        if (autoRewards) {
            // Automatic rewards grow with the ID: ID 5 gives 3850 + 5 × 150 = 4600.
            mRewards = 3850 + ID*150;
        }

        // From here the mission's fields are copied into the shared Self08_GameInformation state,
        // with IsPause set to true.
        Self08_GameInformation.AIBonus = fleetRank;
        Self08_GameInformation.stageID = ID;
        // stageName uses the same rule as Awake: the part after the first underscore.
        Self08_GameInformation.stageName = Regex.Split(name, "_", RegexOptions.IgnoreCase)[1];
        Self08_GameInformation.IsPause = true;
        Self08_GameInformation.IsOnline = onlineMode;
        Self08_GameInformation.IsNormal = normalMode;
        Self08_GameInformation.IsBaseMode = baseMode;
        Self08_GameInformation.IsAttackMode = attackMode;
        Self08_GameInformation.IsRetreat = retreatMode;
        Self08_GameInformation.IsTargetMode = targetMode;
        Self08_GameInformation.IsInfinityMode = infinityMode;
        // pvcMode 2 to 13 sets the fleet name by language and two enemyMark entries; pvcMode 1 and
        // values above 13 keep the default fleetName and leave enemyMark as it is.
        if (pvcMode > 0) {
            Self08_GameInformation.IsPVC = true;
            if (pvcMode == 1) {

            }
            else if (pvcMode == 2) {
                fleetName =  Self08_GameInformation.IsEnglish ? "TRAINING SYSTEMS" : "訓練系統";
                Self08_GameInformation.enemyMark[0] = 37;
                Self08_GameInformation.enemyMark[1] = 11;
            }
            else if (pvcMode == 3) {
                fleetName =  Self08_GameInformation.IsEnglish ? "EXERCISE TROOPS" : "演習部隊";
                Self08_GameInformation.enemyMark[0] = 52;
                Self08_GameInformation.enemyMark[1] = 1;
            }
            else if (pvcMode == 4) {
                fleetName = Self08_GameInformation.IsEnglish ? "SOUTHCIRC NAVY" : "南瑟爾克海軍";
                Self08_GameInformation.enemyMark[0] = 58;
                Self08_GameInformation.enemyMark[1] = 50;
            }
            else if (pvcMode == 5) {
                fleetName =  Self08_GameInformation.IsEnglish ? "ERALIS NAVY" : "伊拉萊斯海軍"; 
                Self08_GameInformation.enemyMark[0] = 12;
                Self08_GameInformation.enemyMark[1] = 50;
            }
            else if (pvcMode == 6) {
                fleetName =  Self08_GameInformation.IsEnglish ? "ERALIS ALLIANCE" : "伊拉萊斯聯合軍";
                Self08_GameInformation.enemyMark[0] = 12;
                Self08_GameInformation.enemyMark[1] = 58;      
            }
            else if (pvcMode == 7) {
                fleetName =  Self08_GameInformation.IsEnglish ? "LANSIC NAVY" : "萊辛克海軍";
                Self08_GameInformation.enemyMark[0] = 41;
                Self08_GameInformation.enemyMark[1] = 16;
            }
            else if (pvcMode == 8) {
                fleetName =  Self08_GameInformation.IsEnglish ? "CHALDEA NAVY" : "迦勒底海軍";
                Self08_GameInformation.enemyMark[0] = 58;
                Self08_GameInformation.enemyMark[1] = 38;
            }
            else if (pvcMode == 9) {
                fleetName =  Self08_GameInformation.IsEnglish ? "FELKA NAVY" : "費爾卡海軍";
                Self08_GameInformation.enemyMark[0] = 54;
                Self08_GameInformation.enemyMark[1] = 47;
            }
            else if (pvcMode == 10) {
                fleetName =  Self08_GameInformation.IsEnglish ? "THE PIRATES OF M.I.G" : "M.I.G 海盜集團";
                Self08_GameInformation.enemyMark[0] = 54;
                Self08_GameInformation.enemyMark[1] = 47; 
            }
            else if (pvcMode == 11) {
                fleetName =  Self08_GameInformation.IsEnglish ? "FALLIS NAVY" : "菲爾利斯海軍";
                Self08_GameInformation.enemyMark[0] = 54;
                Self08_GameInformation.enemyMark[1] = 47; 
            }
            else if (pvcMode == 12) {
                fleetName =  Self08_GameInformation.IsEnglish ? "SPARTEM NAVY" : "斯帕提姆海軍";
                Self08_GameInformation.enemyMark[0] = 50;
                Self08_GameInformation.enemyMark[1] = 67;
            }
            else if (pvcMode == 13) {
                fleetName =  Self08_GameInformation.IsEnglish ? "THLATIC NAVY" : "賽拉提克海軍";
                Self08_GameInformation.enemyMark[0] = 68;
                Self08_GameInformation.enemyMark[1] = 69;
            }
            
        }
        else {
            Self08_GameInformation.IsPVC = false;
            Self08_GameInformation.enemyName = fleetName;
        }
        Self08_GameInformation.TargetSup = esupport;
        Self08_GameInformation.enemyName = fleetName;
        Self08_GameInformation.TimeLimit = timeLimit;
        Self08_GameInformation.EnemyLimit = enemyLimit;
        Self08_GameInformation.PortType = portNum;
        Self08_GameInformation.PortPlace = portPlace;
        Self08_GameInformation.WaveNum = mwave;
        Self08_GameInformation.Wave = 1;
        Self08_GameInformation.Support = msupport;
        // Offline and online missions load different next scenes, stored by name in NextScene.
        if (!onlineMode) {
            Self08_GameInformation.NextScene = "S04_Ship_Seter";
        }
        else {
            Self08_GameInformation.NextScene = "S03_Muti_PlayerFinder";
        }
        Self08_GameInformation.PlayerTag = "Player1";
        Self08_GameInformation.ComFleetID = wShip;
        Self08_GameInformation.ComFleetPos = wPos;
        Self08_GameInformation.ComFleetWave = wNum;
        Self08_GameInformation.SAIRank = AIRank;
        Self08_GameInformation.Rewards = mRewards;
        // Experience also scales with ID: ID 5 gives 950 + 5 × 50 = 1200.
        Self08_GameInformation.RewardsEXP = 950 + ID * 50;
        // All five category flags are cleared first, so at most one, chosen by the tag below, is
        // true; tags other than Core, Body, Com, CD and UI leave all five false.
        Self08_GameInformation.isMain = false;
        Self08_GameInformation.isOther = false;
        Self08_GameInformation.isUpdate = false;
        Self08_GameInformation.isRandom = false;
        Self08_GameInformation.isBonus = false;
        if (tag == "Core") {
            Self08_GameInformation.isMain = true;
        }
        else if (tag == "Body") {
            Self08_GameInformation.isOther = true;
        }
        else if (tag == "Com") {
            Self08_GameInformation.isRandom = true;
        }
        else if (tag == "CD") {
            Self08_GameInformation.isBonus = true;
        }
        else if (tag == "UI") {
            Self08_GameInformation.isUpdate = true;
        }

        Self12_MapController.misName.text = Regex.Split(name, "_", RegexOptions.IgnoreCase)[1];
        Self12_MapController.misEnemy.text = fleetName;
        Self12_MapController.misInfo.text = minfo;
        Self12_MapController.danger.text = mdanger;
        // UNKNOWN overrides everything; otherwise the set features are joined by commas in a fixed
        // order, so sub and carrier give "SUBMARINE,CARRIER", and none gives "NONE".
        if (unknown) {
            scout += Self08_GameInformation.IsEnglish ? "UNKNOWN" : "無法確認";
        }
        else {
            if (air) {
                scout += Self08_GameInformation.IsEnglish ? "BUG" : "BUG";
            }
            if (sub) {
                if (scout != string.Empty) {
                    scout += ",";
                }
                scout += Self08_GameInformation.IsEnglish ? "SUBMARINE" : "潛艇";
            }
            if (carrier) {
                if (scout != string.Empty) {
                    scout += ",";
                }
                scout += Self08_GameInformation.IsEnglish ? "CARRIER" : "航空母艦";
            }
            if (titanMode) {
                if (scout != string.Empty) {
                    scout += ",";
                }
                scout += Self08_GameInformation.IsEnglish ? "TITAN" : "泰坦";
            }
            if (superweapon) {
                if (scout != string.Empty) {
                    scout += ",";
                }
                scout += Self08_GameInformation.IsEnglish ? "SUPERWEAPON" : "超兵器";
            }
            if (scout == string.Empty) {
                scout += Self08_GameInformation.IsEnglish ? "NONE" : "無異狀";
            }
        }
        // Only a Core mission below the current StageLevel shows as cleared: StageLevel 8 marks ID
        // 7 but not ID 8.
        if (Self08_GameInformation.StageLevel > ID && tag == "Core") {
            Self12_MapController.clears.text = Self08_GameInformation.IsEnglish ? "CLEAR" : "完成";
        }
        else {
            Self12_MapController.clears.text = string.Empty;
        }
        Self12_MapController.scout.text = scout;
        // A support count of 0 shows as UNKNOWN.
        Self12_MapController.support.text = msupport != 0 ? msupport.ToString() : "UNKNOWN";
        Self12_MapController.sr.text = timeLimit.ToString();
        Self12_MapController.rws.text = mRewards.ToString();
        // The group shows the next button and lights only this marker's Untagged children; a
        // Self13_MissionController must sit on this object or a parent.
        GetComponentInParent<Self13_MissionController>().clear_All(gameObject);
        // Each offline mode picks a setType index from 1 to 6, an objective label and a hint for
        // Print.set_Text; online missions use index 0 with the label PVC or PVP.
        if (!onlineMode) {
            if (normalMode) {
                Self08_GameInformation.MapCtrler.setType(1);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "CONQUEST";
                    Self08_GameInformation.Print.set_Text("Destroy all enemy ship!");
                }
                else {
                    Self12_MapController.objective.text = "殲滅戰";
                    Self08_GameInformation.Print.set_Text("摧毀所有的敵艦!");
                }
                Self12_MapController.waves.text = mwave.ToString();
            }
            else if (baseMode) {
                Self08_GameInformation.MapCtrler.setType(2);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "DEFENSE";
                    Self08_GameInformation.Print.set_Text("Protect allied base!");
                }
                else {
                    Self12_MapController.objective.text = "防衛戰";
                    Self08_GameInformation.Print.set_Text("保護友軍基地!");
                }
                Self12_MapController.waves.text = mwave.ToString();
            }
            else if (attackMode) {
                Self08_GameInformation.MapCtrler.setType(3);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "ATTACK";
                    Self08_GameInformation.Print.set_Text("Destroy enemy base!");
                }
                else {
                    Self12_MapController.objective.text = "侵攻戰";
                    Self08_GameInformation.Print.set_Text("破壞敵軍基地!");
                }
                Self12_MapController.waves.text = mwave.ToString();
            }
            else if (retreatMode) {
                Self08_GameInformation.MapCtrler.setType(4);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "RETREAT";
                    Self08_GameInformation.Print.set_Text("Survived until the end of time!");
                }
                else {
                    Self12_MapController.objective.text = "撤退戰";
                    Self08_GameInformation.Print.set_Text("生存到時間結束!");
                }
                Self12_MapController.waves.text = "N/A";
            }
            else if (targetMode) {
                Self08_GameInformation.MapCtrler.setType(5);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "TARGET";
                    Self08_GameInformation.Print.set_Text("Destroy main target!");
                }
                else {
                    Self12_MapController.objective.text = "目標戰";
                    Self08_GameInformation.Print.set_Text("破壞主要目標!");
                }
                Self12_MapController.waves.text = mwave.ToString();
            }
            else if (infinityMode) {
                // Infinity overwrites the waves, time and reward texts set above, so these lines
                // must stay after them; its reward text differs by language.
                Self08_GameInformation.MapCtrler.setType(6);
                if (Self08_GameInformation.IsEnglish) {
                    Self12_MapController.objective.text = "INFINITY";
                    Self08_GameInformation.Print.set_Text("Destroy enemy ship as much as possible!");
                    Self12_MapController.waves.text = "INFINITY";
                    Self12_MapController.sr.text = "INFINITY";
                    Self12_MapController.rws.text = "UNKNOWN";
                }
                else {
                    Self12_MapController.objective.text = "無限模擬戰";
                    Self08_GameInformation.Print.set_Text("盡可能摧毀更多的敵艦!");
                    Self12_MapController.waves.text = "無限";
                    Self12_MapController.sr.text = "無限";
                    Self12_MapController.rws.text = "1000 +";
                }
            }
        }
        else {
            // A positive pvcMode is labelled PVC with unknown waves, otherwise PVP with one wave.
            if (pvcMode > 0) {
                Self08_GameInformation.Print.set_Text("Defeat enemy with your friend by Bluetooth!");
                Self08_GameInformation.MapCtrler.setType(0);
                Self12_MapController.objective.text = "PVC";
                Self12_MapController.waves.text = "UNKNOWN";
            }
            else {
                Self08_GameInformation.Print.set_Text("Destroy your friend's fleet by Bluetooth!");
                Self08_GameInformation.MapCtrler.setType(0);
                Self12_MapController.objective.text = "PVP";
                Self12_MapController.waves.text = "1";
            }
            
        }
    }

}
