/*
 * Turns the end of a battle into the results screen and settles its outcome into the static
 * Self08_GameInformation state. Start runs once. It adjusts the score, or zeroes score and rewards
 * on a loss, and fills the report labels. It then works out salary and a bonus multiplier; outside
 * infinity mode, score_Count adds the rank share to that multiplier before it is used. Start
 * credits the net pay to CoinS and calls drop_Count, which grants progression unlocks and random
 * ship, mark and item drops into rewardBox slots in order. Start resets the per-battle counters
 * last, because drop_Count still reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Self16_Report : MonoBehaviour
{
    public GameObject TFP;
    public RawImage ShowTyper;
    /// <summary>
    /// Reward icons. Indices 8, 9 and 12 are the chapter, mission and item icons; ship drops index
    /// this array by ShipType.
    /// </summary>
    public Texture[] rewardText;
    public GameObject reportB;
    public GameObject enemyDB;
    public GameObject DRB;
    public GameObject aircraftDB;
    public GameObject taitanDB;
    public GameObject hitB;
    public GameObject lostB;
    public GameObject actionB;
    public GameObject powerB;
    public GameObject timeB;
    public GameObject SCB;
    public GameObject basicRB;
    public GameObject bonusRB;
    public GameObject rankBB;
    public GameObject DBB;
    public GameObject TDBB;
    public GameObject supBB;
    public GameObject VEB;
    public GameObject VLB;
    public GameObject TRB;
    public GameObject NCB;
    public GameObject TCB;

    public GameObject rank;
    /// <summary>
    /// Reward display slots, filled front to back by drop_Count through its local rewordCount
    /// index; each granted reward takes the next slot.
    /// </summary>
    public GameObject[] rewardBox;

    /// <summary>
    /// Holds the pieces of an item's object name split on underscores, for the English item
    /// caption.
    /// </summary>
    private string[] tempArray;
    /// <summary>
    /// Raw infinity-mode Rewards value saved before Start squares it; drop_Count uses it for the
    /// infinity drop rates and it stays zero outside that mode.
    /// </summary>
    private int tempRate;
    /// <summary>
    /// Running pay for this battle: base rewards, then the optional cash bonus, then Rewards times
    /// bonus minus both costs; it can end negative.
    /// </summary>
    private int salary;
    private float bonus;


    void Start()
    {
        ShowTyper.texture = Self08_GameInformation.MisType;

        Self08_GameInformation.Data.GetComponent<AdBanner>().ShowBanner();

        // Win and loss diverge here. A loss zeroes score and Rewards, so the salary and all
        // Rewards-based bonus pay below come out as zero before costs.
        if (Connect02_GameConnect.isWinner)
        {
            // Penalties come off the battle score, and the int cast applies to timePath alone.
            // Example: score 10000, 100 s, 20 hits, LeftRate 10 gives 10000 − 1400 − 100 − 400 =
            // 8100, which score_Count ranks A.
            Self08_GameInformation.score = Self08_GameInformation.score - (int)Self08_GameInformation.timePath * 14 - Self08_GameInformation.hitTimes * 5 - Self08_GameInformation.LeftRate * 40;
        }
        else
        {
            Self08_GameInformation.score = 0;
            Self08_GameInformation.Rewards = 0;
        }

        Self08_GameInformation.RepairCost = (int)(Self08_GameInformation.RepairCost * Self17_ItemeInformation.O_ReportP[1]);
        Self08_GameInformation.DestroyCost = (int)(Self08_GameInformation.DestroyCost * Self17_ItemeInformation.O_ReportP[0]);

        if (Self08_GameInformation.IsEnglish)
        {
            reportB.GetComponent<Text>().text = Self08_GameInformation.stageName + "  REPORT";
        }
        else
        {
            reportB.GetComponent<Text>().text = Self08_GameInformation.stageName + "  報告";
        }
        enemyDB.GetComponent<Text>().text = "x" + Self08_GameInformation.EDestroy.ToString();
        lostB.GetComponent<Text>().text = "x" + Self08_GameInformation.SDestroy.ToString();
        taitanDB.GetComponent<Text>().text = "x" + Self08_GameInformation.TDestroy.ToString();
        DRB.GetComponent<Text>().text = Self08_GameInformation.LeftRate.ToString() + "%";
        // Actions per minute. Example: 150 actions over 90 s is 150 / 90 × 60 = 100 apm.
        actionB.GetComponent<Text>().text = ((int)(Self08_GameInformation.actions / Self08_GameInformation.timePath * 60)).ToString() + "apm";
        // The "0,0" format inserts group separators with at least two digits: 1234 shows as
        // "1,234" and 5 as "05".
        timeB.GetComponent<Text>().text = string.Format("{0:0,0}", (int)Self08_GameInformation.timePath) + "s";
        hitB.GetComponent<Text>().text = Self08_GameInformation.hitTimes.ToString();

        // Story-style stages use Rewards as base pay and build the bonus from kills. Infinity mode
        // derives pay from the wave count and leaves bonus at its field value, which is zero on a
        // fresh component.
        if (!Self08_GameInformation.IsInfinityMode)
        {
            salary = Self08_GameInformation.Rewards;
            basicRB.GetComponent<Text>().text = string.Format("{0:0,0}", salary) + "s";
            SCB.GetComponent<Text>().text = Self08_GameInformation.score.ToString() + "p";
            // Assignment, not +=, so the bonus starts over from enemy kills: 1% each times
            // O_ReportP[2]. The label shows the unscaled percentage.
            bonus = Self08_GameInformation.EDestroy * 0.01f * Self17_ItemeInformation.O_ReportP[2];
            DBB.GetComponent<Text>().text = Self08_GameInformation.EDestroy.ToString() + "%";
            // Each point of Support above shipNum adds 1%; a negative difference lowers the bonus.
            bonus += (Self08_GameInformation.Support - Self08_GameInformation.shipNum) * 0.01f;
            supBB.GetComponent<Text>().text = (Self08_GameInformation.Support - Self08_GameInformation.shipNum).ToString() + "%";
            // Each titan kill adds 10% times O_ReportP[2]. Example: 30 kills, support margin 5 and
            // 2 titans with multiplier 1 give 0.30 + 0.05 + 0.20 = 0.55.
            bonus += Self08_GameInformation.TDestroy * 0.1f * Self17_ItemeInformation.O_ReportP[2];
            TDBB.GetComponent<Text>().text = (Self08_GameInformation.TDestroy * 10).ToString() + "%";

            score_Count();
        }
        else
        {
            // The wave reached is written into stageID so drop_Count's stage comparisons work in
            // infinity mode.
            Self08_GameInformation.stageID = Self08_GameInformation.Wave;
            SCB.GetComponent<Text>().text = "0p";

            // Experience grows linearly with the raw value: 10 gives 10 × 30 + 1000 = 1300. Zero
            // stays zero, so a loss earns nothing.
            Self08_GameInformation.RewardsEXP = (Self08_GameInformation.Rewards != 0) ? Self08_GameInformation.Rewards * 30 + 1000 : 0;

            // Kept before the next line overwrites Rewards, because the infinity drop rates in
            // drop_Count need the unsquared value.
            tempRate = Self08_GameInformation.Rewards;
            // Pay grows with the square of the raw value: 10 gives 10 × 10 × 30 + 1000 = 4000.
            Self08_GameInformation.Rewards = (Self08_GameInformation.Rewards != 0) ? Self08_GameInformation.Rewards * Self08_GameInformation.Rewards * 30 + 1000 : 0;
            salary = Self08_GameInformation.Rewards;
            basicRB.GetComponent<Text>().text = string.Format("{0:0,0}", salary) + "s";
        }
        VEB.GetComponent<Text>().text = string.Format("{0:0,0}", Self08_GameInformation.RepairCost) + "s";
        VLB.GetComponent<Text>().text = string.Format("{0:0,0}", Self08_GameInformation.DestroyCost) + "s";

        // The cash bonus adds 20000 plus 20% of coins held before this battle is credited.
        // Example: 50000 coins add 30000, shown separately from the Rewards × bonus share.
        if (Self08_GameInformation.BonusCASH)
        {
            bonusRB.GetComponent<Text>().text = (int)(20000 + Self08_GameInformation.CoinS * 0.2f) + "s + " + string.Format("{0:0,0}", (int)(Self08_GameInformation.Rewards * bonus)) + "s";
            salary += (int)(20000 + Self08_GameInformation.CoinS * 0.2f);
        }
        else
        {
            bonusRB.GetComponent<Text>().text = string.Format("{0:0,0}", (int)(Self08_GameInformation.Rewards * bonus)) + "s";
        }

        // Net pay. Example: Rewards 10000, bonus 0.55, destroy cost 2000 and repair cost 1000 give
        // 10000 + 5500 − 2000 − 1000 = 12500. A negative result lowers CoinS.
        salary += (int)(Self08_GameInformation.Rewards * bonus) - Self08_GameInformation.DestroyCost - Self08_GameInformation.RepairCost;
        TRB.GetComponent<Text>().text = string.Format("{0:0,0}", salary) + "s";
        // NCB shows coins before the credit and TCB shows them after.
        NCB.GetComponent<Text>().text = string.Format("{0:0,0}", Self08_GameInformation.CoinS) + "s";
        Self08_GameInformation.CoinS += salary;
        TCB.GetComponent<Text>().text = string.Format("{0:0,0}", Self08_GameInformation.CoinS) + "s";

        // Runs before the reset below, because it reads stageID, Wave, RewardsEXP and the Bonus
        // flags that the reset clears.
        drop_Count();

        Self08_GameInformation.PortType = -1;

        Self08_GameInformation.LeftRate = 0;
        Self08_GameInformation.RepairCost = 0;
        Self08_GameInformation.DestroyCost = 0;
        Self08_GameInformation.SDestroy = 0;
        Self08_GameInformation.EDestroy = 0;
        Self08_GameInformation.TDestroy = 0;
        Self08_GameInformation.actions = 0;
        Self08_GameInformation.timePath = 0;
        Self08_GameInformation.hitTimes = 0;
        Self08_GameInformation.score = 10000;
        Self08_GameInformation.TGTNum = 0;
        Self08_GameInformation.BonusCASH = false;
        Self08_GameInformation.BonusSHIP = false;
        Self08_GameInformation.BonusEXP = false;
        Self08_GameInformation.BonusSKILL = false;
        Self08_GameInformation.BonusPNG = false;
        Self08_GameInformation.PlayerTag = "Player1";

    }

    /// <summary>
    /// Maps the adjusted score to a letter rank and adds that rank's share to bonus on a win.
    /// Example: 8100 falls in the 7000–8499 band, giving A and +0.2. Below 4000 no share is added,
    /// and a negative score shows E.
    /// </summary>
    void score_Count()
    {
        if (Connect02_GameConnect.isWinner)
        {
            if (Self08_GameInformation.score >= 8500)
            {
                rank.GetComponent<Text>().text = "S";
                bonus += 0.4f;
                rankBB.GetComponent<Text>().text = "40%";
            }
            else if (Self08_GameInformation.score >= 7000)
            {
                rank.GetComponent<Text>().text = "A";
                bonus += 0.2f;
                rankBB.GetComponent<Text>().text = "20%";
            }
            else if (Self08_GameInformation.score >= 5500)
            {
                rank.GetComponent<Text>().text = "B";
                bonus += 0.1f;
                rankBB.GetComponent<Text>().text = "10%";
            }
            else if (Self08_GameInformation.score >= 4000)
            {
                rank.GetComponent<Text>().text = "C";
                bonus += 0.05f;
                rankBB.GetComponent<Text>().text = "5%";
            }
            else if (Self08_GameInformation.score >= 0)
            {
                rank.GetComponent<Text>().text = "D";
                rankBB.GetComponent<Text>().text = "0%";
            }
            else
            {
                rank.GetComponent<Text>().text = "E";
                rankBB.GetComponent<Text>().text = "0%";
            }
        }
        else
        {
            // On a loss only the rank letter changes; rankBB keeps whatever text it had and bonus
            // gets no rank share.
            rank.GetComponent<Text>().text = "-";
        }
    }

    /// <summary>
    /// On a win, grants rewards and fills rewardBox slots in order, with rewordCount as the next
    /// free slot. Children tagged Core receive an icon, CD a caption, and UI children are shown
    /// only for ship type 7. Each random drop first rolls its rate, then picks one candidate by a
    /// sequential draw. On a loss nothing is granted and powerB is not updated.
    /// </summary>
    void drop_Count()
    {
        float shipRate = 0.0f;
        float skillRate = 0.0f;
        float PNGRate = 0.0f;
        int rewordCount = 0;

        if (Connect02_GameConnect.isWinner)
        {
            if (Self08_GameInformation.isMain)
            {
                // Progression rewards come only when the cleared stage equals StageLevel, the next
                // stage to beat; replays of earlier stages skip straight to the drop rates.
                if (Self08_GameInformation.StageLevel == Self08_GameInformation.stageID)
                {
                    // Clearing one of the listed stages also fills a NEW CHAPTER slot ahead of the
                    // mission slot.
                    if (Self08_GameInformation.stageID == 4 ||
                        Self08_GameInformation.stageID == 5 ||
                        Self08_GameInformation.stageID == 10 ||
                        Self08_GameInformation.stageID == 14 ||
                        Self08_GameInformation.stageID == 17 ||
                        Self08_GameInformation.stageID == 20 ||
                        Self08_GameInformation.stageID == 24 ||
                        Self08_GameInformation.stageID == 28 ||
                        Self08_GameInformation.stageID == 32 ||
                        Self08_GameInformation.stageID == 36 ||
                        Self08_GameInformation.stageID == 40 ||
                        Self08_GameInformation.stageID == 44 ||
                        Self08_GameInformation.stageID == 49 ||
                        Self08_GameInformation.stageID == 51 ||
                        Self08_GameInformation.stageID == 54 ||
                        Self08_GameInformation.stageID == 59)
                    {
                        foreach (Transform T in rewardBox[rewordCount].transform)
                        {
                            if (T.tag == "Core")
                            {
                                T.GetComponent<RawImage>().texture = rewardText[8];
                            }
                            else if (T.tag == "CD")
                            {
                                if (Self08_GameInformation.IsEnglish)
                                {
                                    T.GetComponent<Text>().text = "NEW CHAPTER";
                                }
                                else
                                {
                                    T.GetComponent<Text>().text = "新章節";
                                }
                            }
                        }
                        rewordCount++;
                    }
                    // Stage 63 also switches on TFP.
                    if (Self08_GameInformation.stageID == 63)
                    {
                        TFP.SetActive(true);
                    }
                    #region 新任務
                    // Every first clear shows a NEW MISSION slot.
                    foreach (Transform T in rewardBox[rewordCount].transform)
                    {
                        if (T.tag == "Core")
                        {
                            T.GetComponent<RawImage>().texture = rewardText[9];
                        }
                        else if (T.tag == "CD")
                        {
                            if (Self08_GameInformation.IsEnglish)
                            {
                                T.GetComponent<Text>().text = "NEW MISSION";
                            }
                            else
                            {
                                T.GetComponent<Text>().text = "新任務";
                            }
                        }
                    }
                    rewordCount++;
                    #endregion

                    // Unlocks the next stage. The ship loop below still compares against stageID,
                    // so this order does not affect it.
                    Self08_GameInformation.StageLevel++;

                    // At most one ship is granted per clear, because the loop breaks at the first
                    // ship tied to this stage. Granting sets shipLV to −1, which takes the ship
                    // out of the random-drop candidates below, since those require −2.
                    for (int i = 0; i < Self08_GameInformation.ShipSetNum; i++)
                    {
                        if (Self08_GameInformation.ShipStage[i] == Self08_GameInformation.stageID)
                        {
                            Self08_GameInformation.shipLV[i] = -1;
                            foreach (Transform T in rewardBox[rewordCount].transform)
                            {
                                if (T.tag == "Core")
                                {
                                    T.GetComponent<RawImage>().texture = rewardText[Self08_GameInformation.ShipType[i]];
                                }
                                else if (T.tag == "CD")
                                {
                                    if (Self08_GameInformation.IsEnglish)
                                    {
                                        T.GetComponent<Text>().text = Self08_GameInformation.ShipName[i];
                                    }
                                    else
                                    {
                                        T.GetComponent<Text>().text = Self08_GameInformation.ShipSet[i].GetComponent<Con01_Ship>().Cname;
                                    }
                                }
                                else if (T.tag == "UI")
                                {
                                    if (Self08_GameInformation.ShipType[i] == 7)
                                    {
                                        T.gameObject.SetActive(true);
                                    }
                                }
                            }
                            rewordCount++;
                            break;
                        }
                    }
                }
                // Story rates in percent, scaled by drop multipliers. Example: at stage 20 with
                // multipliers of 1, ship and mark are 12 + 0.6 = 12.6 and skill is 9 + 0.4 = 9.4.
                shipRate = (12.0f + Self08_GameInformation.stageID * 0.03f) * Self17_ItemeInformation.O_DropP[2];
                PNGRate = (12.0f + Self08_GameInformation.stageID * 0.03f) * Self17_ItemeInformation.O_DropP[0];
                skillRate = (9.0f + Self08_GameInformation.stageID * 0.02f) * Self17_ItemeInformation.O_DropP[1];
            }
            else if (Self08_GameInformation.IsInfinityMode)
            {
                // Infinity rates come from tempRate. Example: 10 gives ship and mark 2.4 + 2.4 =
                // 4.8 and skill 1.8 + 1.8 = 3.6; zero means no drop chance.
                shipRate = (tempRate != 0) ? (2.4f + tempRate * 0.24f) * Self17_ItemeInformation.O_DropP[2] : 0.0f;
                PNGRate = (tempRate != 0) ? (2.4f + tempRate * 0.24f) * Self17_ItemeInformation.O_DropP[0] : 0.0f;
                skillRate = (tempRate != 0) ? (1.8f + tempRate * 0.18f) * Self17_ItemeInformation.O_DropP[1] : 0.0f;
            }
            else if (Self08_GameInformation.isOther)
            {
                shipRate = (12.0f + Self08_GameInformation.stageID * 0.04f) * Self17_ItemeInformation.O_DropP[2];
                PNGRate = (12.0f + Self08_GameInformation.stageID * 0.04f) * Self17_ItemeInformation.O_DropP[0];
                skillRate = (9.0f + Self08_GameInformation.stageID * 0.03f) * Self17_ItemeInformation.O_DropP[1];
            }
            else if (!Self08_GameInformation.isBonus)
            {
                if (Self08_GameInformation.isRandom)
                {
                    shipRate = (15.0f + Self08_GameInformation.stageID * 0.04f) * Self17_ItemeInformation.O_DropP[2];
                    PNGRate = (15.0f + Self08_GameInformation.stageID * 0.04f) * Self17_ItemeInformation.O_DropP[0];
                    skillRate = (12.0f + Self08_GameInformation.stageID * 0.03f) * Self17_ItemeInformation.O_DropP[1];
                }
                else if (Self08_GameInformation.isUpdate)
                {
                    shipRate = (15.0f + Self08_GameInformation.stageID * 0.05f) * Self17_ItemeInformation.O_DropP[2];
                    PNGRate = (15.0f + Self08_GameInformation.stageID * 0.05f) * Self17_ItemeInformation.O_DropP[0];
                    skillRate = (12.0f + Self08_GameInformation.stageID * 0.04f) * Self17_ItemeInformation.O_DropP[1];
                }
            }

            // Paid builds raise each rate by 20%, so 12.6 becomes 15.12.
            if (Self08_GameInformation.Data.payVersion)
            {
                shipRate *= 1.2f;
                PNGRate *= 1.2f;
                skillRate *= 1.2f;
            }

            // RewardsEXP is scaled and displayed here. The BonusEXP tripling on the next line is
            // applied to the player but not shown.
            Self08_GameInformation.RewardsEXP = (int)(Self08_GameInformation.RewardsEXP * Self17_ItemeInformation.O_ReportP[3]);
            powerB.GetComponent<Text>().text = Self08_GameInformation.RewardsEXP.ToString();

            Self08_GameInformation.PlayereEXP += !Self08_GameInformation.BonusEXP ? Self08_GameInformation.RewardsEXP : Self08_GameInformation.RewardsEXP * 3;

            // Each level costs 500 + level × 500. Example: level 2 with 2000 EXP pays 1500 to
            // reach level 3 with 500 left; level 4 would need 2000, so the loop stops.
            while (Self08_GameInformation.PlayereEXP >= 500 + Self08_GameInformation.PlayerLevel * 500)
            {
                Self08_GameInformation.PlayereEXP -= (500 + Self08_GameInformation.PlayerLevel * 500);
                Self08_GameInformation.PlayerLevel++;
            }
            // Above the cap, the level is clamped and leftover experience discarded.
            if (Self08_GameInformation.PlayerLevel >= Self08_GameInformation.MaxLV)
            {
                Self08_GameInformation.PlayerLevel = Self08_GameInformation.MaxLV;
                Self08_GameInformation.PlayereEXP = 0;
            }

            // A forced 100 always passes, because the integer Random.Range(0, 100) returns 0 to
            // 99.
            if (Self08_GameInformation.BonusSHIP)
            {
                shipRate = 100.0f;
            }
            if (Self08_GameInformation.BonusSKILL)
            {
                skillRate = 100.0f;
            }
            if (Self08_GameInformation.BonusPNG)
            {
                PNGRate = 100.0f;
            }
            // One counter serves all three pickers and is reset before each. It holds how many
            // candidates remain.
            float counter = 0;
            // The integer roll is compared with a float rate, so 12.6 passes for rolls 0 to 12, a
            // 13% chance.
            if (UnityEngine.Random.Range(0, 100) < shipRate)
            {
                if (!Self08_GameInformation.IsInfinityMode)
                {
                    // First pass counts candidates: ships not owned (shipLV −2), not tied to a
                    // story stage (ShipStage 0), with a nonzero DropStage already reached.
                    for (int i = 0; i < Self08_GameInformation.ShipSetNum; i++)
                    {
                        if (Self08_GameInformation.shipLV[i] == -2 && Self08_GameInformation.ShipStage[i] == 0 && Self08_GameInformation.DropStage[i] != 0 && Self08_GameInformation.DropStage[i] <= Self08_GameInformation.stageID)
                        {
                            counter++;
                        }
                    }
                    for (int i = 0; i < Self08_GameInformation.ShipSetNum; i++)
                    {
                        // The second pass repeats the first pass's test exactly, so counter
                        // matches the number of candidates it will meet.
                        if (Self08_GameInformation.shipLV[i] == -2 && Self08_GameInformation.ShipStage[i] == 0 && Self08_GameInformation.DropStage[i] != 0 && Self08_GameInformation.DropStage[i] <= Self08_GameInformation.stageID)
                        {
                            // Sequential draw: each candidate is taken with chance 100 /
                            // remaining, and the last one is certain at 100 / 1. Example with 3
                            // candidates: rolls 0 to 33 (34%) take the first, then 0 to 49 take
                            // the second, otherwise the third.
                            if (UnityEngine.Random.Range(0, 100) < 100.0f / counter)
                            {
                                Self08_GameInformation.shipLV[i] = -1;
                                foreach (Transform T in rewardBox[rewordCount].transform)
                                {
                                    if (T.tag == "Core")
                                    {
                                        T.GetComponent<RawImage>().texture = rewardText[Self08_GameInformation.ShipType[i]];
                                    }
                                    else if (T.tag == "CD")
                                    {
                                        if (Self08_GameInformation.IsEnglish)
                                        {
                                            T.GetComponent<Text>().text = Self08_GameInformation.ShipName[i];
                                        }
                                        else
                                        {
                                            T.GetComponent<Text>().text = Self08_GameInformation.ShipSet[i].GetComponent<Con01_Ship>().Cname;
                                        }
                                    }
                                    else if (T.tag == "UI")
                                    {
                                        if (Self08_GameInformation.ShipType[i] == 7)
                                        {
                                            T.gameObject.SetActive(true);
                                        }
                                    }
                                }
                                rewordCount++;
                                break;
                            }
                            else
                            {
                                counter--;
                            }
                        }
                    }
                }
                else
                {
                    // Infinity candidates come in two kinds. DropStage below 1000 is gated by
                    // StageLevel against stageID, which Start set to the wave. Above 1000 it is
                    // gated by wave, so 1015 qualifies from wave 15. A DropStage of exactly 1000
                    // fits neither.
                    for (int i = 0; i < Self08_GameInformation.ShipSetNum; i++)
                    {
                        if (Self08_GameInformation.shipLV[i] == -2 && Self08_GameInformation.ShipStage[i] == 0 && Self08_GameInformation.DropStage[i] != 0)
                        {
                            if (Self08_GameInformation.DropStage[i] < 1000 && Self08_GameInformation.StageLevel <= Self08_GameInformation.stageID)
                            {
                                counter++;
                            }
                            else if (Self08_GameInformation.DropStage[i] > 1000 && (Self08_GameInformation.DropStage[i] - 1000) <= Self08_GameInformation.Wave)
                            {
                                counter++;
                            }
                        }
                    }
                    // The second pass repeats the same two tests, so counter stays equal to the
                    // candidates left.
                    for (int i = 0; i < Self08_GameInformation.ShipSetNum; i++)
                    {
                        if (Self08_GameInformation.shipLV[i] == -2 && Self08_GameInformation.ShipStage[i] == 0 && Self08_GameInformation.DropStage[i] != 0)
                        {
                            if (Self08_GameInformation.DropStage[i] < 1000 && Self08_GameInformation.StageLevel <= Self08_GameInformation.stageID)
                            {
                                if (UnityEngine.Random.Range(0, 100) < 100.0f / counter)
                                {
                                    Self08_GameInformation.shipLV[i] = -1;
                                    foreach (Transform T in rewardBox[rewordCount].transform)
                                    {
                                        if (T.tag == "Core")
                                        {
                                            T.GetComponent<RawImage>().texture = rewardText[Self08_GameInformation.ShipType[i]];
                                        }
                                        else if (T.tag == "CD")
                                        {
                                            if (Self08_GameInformation.IsEnglish)
                                            {
                                                T.GetComponent<Text>().text = Self08_GameInformation.ShipName[i];
                                            }
                                            else
                                            {
                                                T.GetComponent<Text>().text = Self08_GameInformation.ShipSet[i].GetComponent<Con01_Ship>().Cname;
                                            }
                                        }
                                        else if (T.tag == "UI")
                                        {
                                            if (Self08_GameInformation.ShipType[i] == 7)
                                            {
                                                T.gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                    rewordCount++;
                                    break;
                                }
                                else
                                {
                                    counter--;
                                }
                            }
                            else if (Self08_GameInformation.DropStage[i] > 1000 && (Self08_GameInformation.DropStage[i] - 1000) <= Self08_GameInformation.Wave)
                            {
                                if (UnityEngine.Random.Range(0, 100) < 100.0f / counter)
                                {
                                    Self08_GameInformation.shipLV[i] = -1;
                                    foreach (Transform T in rewardBox[rewordCount].transform)
                                    {
                                        if (T.tag == "Core")
                                        {
                                            T.GetComponent<RawImage>().texture = rewardText[Self08_GameInformation.ShipType[i]];
                                        }
                                        else if (T.tag == "CD")
                                        {
                                            if (Self08_GameInformation.IsEnglish)
                                            {
                                                T.GetComponent<Text>().text = Self08_GameInformation.ShipName[i];
                                            }
                                            else
                                            {
                                                T.GetComponent<Text>().text = Self08_GameInformation.ShipSet[i].GetComponent<Con01_Ship>().Cname;
                                            }
                                        }
                                        else if (T.tag == "UI")
                                        {
                                            if (Self08_GameInformation.ShipType[i] == 7)
                                            {
                                                T.gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                    rewordCount++;
                                    break;
                                }
                                else
                                {
                                    counter--;
                                }
                            }
                        }
                    }
                }
            }

            counter = 0;
            // Mark candidates are the PngList entries still false; granting one sets it true and
            // shows the matching teamMark icon.
            if (UnityEngine.Random.Range(0, 100) < PNGRate)
            {
                for (int i = 0; i < Self08_GameInformation.PngList.Length; i++)
                {
                    if (!Self08_GameInformation.PngList[i])
                    {
                        counter++;
                    }
                }
                for (int i = 0; i < Self08_GameInformation.PngList.Length; i++)
                {
                    if (!Self08_GameInformation.PngList[i])
                    {
                        if (UnityEngine.Random.Range(0, 100) < 100.0f / counter)
                        {
                            Self08_GameInformation.PngList[i] = true;
                            foreach (Transform T in rewardBox[rewordCount].transform)
                            {
                                if (T.tag == "Core")
                                {
                                    T.GetComponent<RawImage>().texture = Self08_GameInformation.Data.teamMark[i];
                                }
                                else if (T.tag == "CD")
                                {
                                    if (Self08_GameInformation.IsEnglish)
                                    {
                                        T.GetComponent<Text>().text = "NEW MARK";
                                    }
                                    else
                                    {
                                        T.GetComponent<Text>().text = "新徽章";
                                    }
                                }
                            }
                            rewordCount++;
                            break;
                        }
                        else
                        {
                            counter--;
                        }
                    }
                }
            }

            counter = 0;
            // Item candidates have itemLV −1 and the drop flag set on their D_ItemUI component;
            // granting one sets itemLV to 0.
            if (UnityEngine.Random.Range(0, 100) < skillRate)
            {
                for (int i = 0; i < Self08_GameInformation.itemLV.Length; i++)
                {
                    if (Self08_GameInformation.itemLV[i] == -1 && Self08_GameInformation.Data.D_ItemUI[i].GetComponent<Common12_item>().drop)
                    {
                        counter++;
                    }
                }
                for (int i = 0; i < Self08_GameInformation.itemLV.Length; i++)
                {
                    if (Self08_GameInformation.itemLV[i] == -1 && Self08_GameInformation.Data.D_ItemUI[i].GetComponent<Common12_item>().drop)
                    {
                        if (UnityEngine.Random.Range(0, 100) < 100.0f / counter)
                        {
                            Self08_GameInformation.itemLV[i] = 0;
                            foreach (Transform T in rewardBox[rewordCount].transform)
                            {
                                if (T.tag == "Core")
                                {
                                    T.GetComponent<RawImage>().texture = rewardText[12];
                                }
                                else if (T.tag == "CD")
                                {
                                    if (Self08_GameInformation.IsEnglish)
                                    {
                                        // The English caption is the second underscore-separated
                                        // part of the item's object name, so "Item_Shield" shows
                                        // "Shield". A name without an underscore makes
                                        // tempArray[1] out of range.
                                        tempArray = System.Text.RegularExpressions.Regex.Split(Self08_GameInformation.ItemSet[i].name, "_", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                        T.GetComponent<Text>().text = tempArray[1];
                                    }
                                    else
                                    {
                                        T.GetComponent<Text>().text = Self08_GameInformation.ItemSet[i].GetComponent<Common12_item>().Cname;
                                    }
                                }
                            }
                            rewordCount++;
                            break;
                        }
                        else
                        {
                            counter--;
                        }
                    }
                }
            }
        }
    }
}
