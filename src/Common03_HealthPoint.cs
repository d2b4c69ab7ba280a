/*
 * Tracks a unit's hit points, draws and colours its floating bar, and settles what its death means
 * for the match. Awake sets a base HP from rank and size. Start applies side bonuses and fixes
 * maxHP. setTGT builds the bar and may register the unit as a victory target. Damage comes in
 * through damege_Ship, OrderDamage or set_ShipP, and each ends in set_Damage, which clamps HP and
 * resizes the bar. Offline, Update watches realHP each frame; at zero it branches on tag and layer
 * to update counters, victory, reinforcements, drops or bonuses, then destroys the unit and its
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common03_HealthPoint : MonoBehaviour {
    /// <summary>
    /// True when this unit was counted into TGTNum, so its death counts it back down.
    /// </summary>
    private bool isTGT = false;
    private GameObject barObj;
    /// <summary>
    /// A nonzero value skips the rank formula in both Awake and Start and becomes maxHP directly.
    /// </summary>
    public int initHP;
    /// <summary>
    /// Extra height added to half the rect height when placing the bar.
    /// </summary>
    public int YSize;
    private Image HPColor;
    private float barHeight;
    private RectTransform BarRect;
    private RectTransform HPRect;
    private RectTransform HPLength;
    /// <summary>
    /// Each point adds 10% HP in Start.
    /// </summary>
    public int bonus;
    /// <summary>
    /// Chooses which bonus flag a CD-tagged object sets when it dies (1 to 5).
    /// </summary>
    public int type;
    public bool taitan;
    public bool super;
    public bool isAir;
    public bool isSub;
    private float maxHP;
    private float maxHPLength;
    private float maxHPHeight;
    public float realHP;
    private int size;
    private int basicHP;
    /// <summary>
    /// Toggled each frame, so the bar follows the unit every other frame.
    /// </summary>
    private bool clock;
    /// <summary>
    /// True until setTGT builds a bar. While true, set_Damage skips bar updates and untagged units
    /// take the plain destroy branch.
    /// </summary>
    private bool background = true;
    /// <summary>
    /// Passed to RainForcement. It stays −1 unless the two-argument setTGT was used.
    /// </summary>
    private int index = -1;
    public bool isSelfExplode = true;

    void Update() {
        if (realHP <= 0) {
            if (!Self08_GameInformation.IsOnline) {
                if (isSelfExplode) {
                    // Places a fixed-size visual only; the ExplodeSelf in this class deals no
                    // damage.
                    ExplodeSelf(1 << LayerMask.NameToLayer("Body") | 1 << LayerMask.NameToLayer("BodyUp"));
                }

                if (this.tag == "Player1") {
                    int myID = GetComponent<Con01_Ship>().get_ID();
                    // Cost 1000 at level 10 adds 1000 × (0.02 + 0.004) = 24.
                    Self08_GameInformation.DestroyCost
                      += (int)(Self08_GameInformation.ShipCost[myID]
                                 * (0.02f + 0.0004f * Self08_GameInformation.shipLV[myID]));
                    Self08_GameInformation.SDestroy++;

                    Destroy(barObj);
                    Destroy(this.gameObject);
                } else if (this.tag == "Player2") {
                    // A positive TGTNum means target mode. Losing the last target wins the match
                    // for the player.
                    if (Self08_GameInformation.TGTNum > 0) {
                        if (isTGT) {
                            Self08_GameInformation.TGTNum--;
                        }

                        if ( Self08_GameInformation.TGTNum == 0) {
                            Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(true);
                            Self08_GameInformation.countTotal(this.gameObject);
                        } else if (Self08_GameInformation.IsTargetMode) {
                            Self08_GameInformation.RainForcement(this.gameObject, index);
                        } else {
                            Debug.Log("ERR : COM Dead Even B");
                        }
                    } else {
                        if ( Self08_GameInformation.IsNormal
                          || Self08_GameInformation.IsBaseMode) {
                            ;
                            // 無し
                        } else if (Self08_GameInformation.IsRetreat) {
                            Self08_GameInformation.RainForcement(this.gameObject, index);
                        } else if (Self08_GameInformation.IsAttackMode) {
                            Self08_GameInformation.RainForcement(this.gameObject, index);
                            Self08_GameInformation.HPMega.set_Damage(
                              GetComponent<Con01_Ship>().get_SUP());
                        } else {
                        }
                    }

                    if (!taitan) {
                        Self08_GameInformation.EDestroy++;
                    } else {
                        Self08_GameInformation.TDestroy++;
                    }

                    // Random Drop
                    if (Random.Range(0, 100) < 3f * Self17_ItemeInformation.O_DropP[4]) {
                        GameObject cargoObj = null;
                        // Outside infinity mode, mult is 0 and the first roll can never pass. The
                        // chained rolls then split evenly: about 20% each for cash, equipment,
                        // experience, ship and item. In infinity mode, 40% drop nothing and each
                        // kind falls to about 12%.
                        int mult
                          = Self08_GameInformation.IsInfinityMode ?
                            40 : 0;

                        if (Random.Range(0, 100) < mult) {
                            ;
                        } else if (Random.Range(0, 100) < 20) {
                            cargoObj
                              = Instantiate(Self08_GameInformation.Data.CargoCASH);
                        } else if (Random.Range(0, 100) < 25) {
                            cargoObj
                              = Instantiate(Self08_GameInformation.Data.CargoEQ);
                        } else if (Random.Range(0, 100) < 33.3f) {
                            cargoObj
                              = Instantiate(Self08_GameInformation.Data.CargoEXP);
                        } else if (Random.Range(0, 100) < 50) {
                            cargoObj
                              = Instantiate(Self08_GameInformation.Data.CargoSHIP);
                        } else {
                            cargoObj
                              = Instantiate(Self08_GameInformation.Data.CargoITEM);
                        }

                        // The cargo gets its own bar with index 0 and an enabled drag script, and
                        // enters just above or below the screen at 60–90% of its width.
                        if (cargoObj != null) {
                            cargoObj.transform.SetParent(GameObject.Find("SetQ").transform);
                            cargoObj.GetComponent<Common03_HealthPoint>().enabled = true;
                            cargoObj.GetComponent<Common03_HealthPoint>().setTGT(false, 0);
                            cargoObj.GetComponent<Const00_DrageEven>().enabled = true;

                            if (Random.Range(0, 100) < 50) {
                                cargoObj.transform.position = new Vector2(
                                  Screen.width * Random.Range(0.6f, 0.9f),
                                  Screen.height * 1.2f
                                );
                            } else {
                                cargoObj.transform.position = new Vector2(
                                  Screen.width * Random.Range(0.6f, 0.9f),
                                  -Screen.height * 0.2f
                                );
                            }
                            cargoObj.transform.localScale = Vector3.one;
                        }

                    }

                    Destroy(barObj);
                    Destroy(this.gameObject);
                } else if (this.gameObject.layer == 8) { // Core
                    if (Self08_GameInformation.TGTNum > 0) {
                        if (isTGT) {
                            Self08_GameInformation.TGTNum--;
                        }

                        if ( Self08_GameInformation.TGTNum == 0) {
                            // The grandparent's tag decides the winner: a Player1 core falling
                            // calls set_Winner(false).
                            if ((this.transform.parent.parent).tag == "Player1") {
                                Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(false);
                            } else if ((this.transform.parent.parent).tag == "Player2") {
                                Self08_GameInformation.Data.GetComponent<Connect02_GameConnect>().set_Winner(true);
                            }

                            Self08_GameInformation.countTotal(this.gameObject);
                        }
                    } else if (Self08_GameInformation.IsAttackMode) {
                        // With no targets in attack mode, a core loss costs a fixed 5.
                        Self08_GameInformation.HPMega.set_Damage(5);
                    }

                    Destroy(barObj);
                    Destroy(this.gameObject);
                } else if (background) { // 投射物
                    Destroy(barObj);
                    Destroy(this.gameObject);
                } else if ((this.tag) == "CD") {
                    if (type == 1) {
                        Self08_GameInformation.BonusCASH = true;
                    } else if (type == 2) {
                        Self08_GameInformation.BonusPNG = true;
                    } else if (type == 3) {
                        Self08_GameInformation.BonusEXP = true;
                    } else if (type == 4) {
                        Self08_GameInformation.BonusSHIP = true;
                    } else if (type == 5) {
                        Self08_GameInformation.BonusSKILL = true;
                    }

                    Destroy(barObj);
                    Destroy(this.gameObject);
                }
            } else { // ! Online
            }
        } else {
            if (background == false) {
                clock = clock ? false : true;

                if (clock) {
                    barObj.transform.position
                      = this.transform.position
                        + new Vector3(0, barHeight, 0);
                }
            }
        }
    } // End Update

    void Awake() {
        // Skipped in scene 0 and when initHP is set. An unlisted rank leaves basicHP at 0, so
        // realHP starts at 0.
        if (Application.loadedLevel != 0 && initHP == 0) {
            size = this.GetComponent<Con01_Ship>().get_size();

            if (this.GetComponent<Con01_Ship>().get_Rank() == 0) {
                basicHP = 50;
            } else if (this.GetComponent<Con01_Ship>().get_Rank() == 1) {
                basicHP = 60;
            } else if (this.GetComponent<Con01_Ship>().get_Rank() == 2) {
                basicHP = 80;
            } else if (this.GetComponent<Con01_Ship>().get_Rank() == 3) {
                basicHP = 110;
            } else if (this.GetComponent<Con01_Ship>().get_Rank() == 4) {
                basicHP = 150;
            } else if (this.GetComponent<Con01_Ship>().get_Rank() == 5) {
                basicHP = 200;
            } else {
                Debug.Log("errHP");
            }

            realHP = size * basicHP;

            // Size 3 at rank 2 gives 240 × 1.17 × 1.16 ≈ 325.7. Size 1 skips the loop.
            for (int i = 0; i < size - 1; i++) {
                realHP *= (1.17f - i * 0.01f);
            }
        }
    }

    void Start() {
        if (initHP == 0) {
            if (this.tag == Self08_GameInformation.PlayerTag) {
                // Example: realHP 300, level 5, size 2 gives 330. With bonus 1 and ArmorP 1 that
                // is ×1.2 = 396, and ArmorN 10 makes 406.
                realHP =
                  (realHP
                    + Self08_GameInformation.shipLV[
                       this.GetComponent<Con01_Ship>().get_ID()
                     ] * 3 * size)
                      * (1 + 0.1f * (bonus + Self17_ItemeInformation.D_ArmorP))
                + Self17_ItemeInformation.D_ArmorN;
            } else if (this.tag == "Player2") {
                // Each AIBonus point adds 1% for Player2 and 2% for other tags.
                realHP = realHP
                  * (1 + 0.01f * Self08_GameInformation.AIBonus)
                  * (1 + 0.1f * bonus );
            } else {
                realHP = realHP
                  * (1 + 0.02f * Self08_GameInformation.AIBonus)
                  * (1 + 0.1f * bonus);
            }
            // set_Damage never lets realHP rise above this value.
            maxHP = realHP; // 最大HP保持
        } else {
            realHP = initHP;
            maxHP = realHP;
        }


        if (Application.loadedLevel == 6
            && this.tag == Self08_GameInformation.PlayerTag
            && Self08_GameInformation.IsRetreat) {
            // The retreat scene starts the player ship at 5% to (35% + S_HighSupplyN) damage,
            // measured against maxHP.
            set_ShipP(Random.Range(0.05f, 0.35f + Self17_ItemeInformation.S_HighSupplyN));
        }
    } // End Start

    /* <summary>
   * 自爆
   * </summary>
   * <param name="area">Layer</param>
   */
    public void ExplodeSelf(LayerMask area) {
        float explodeRange = 25;
        // The fixed range of 25 gives an effect scale of 2.5.
        Vector2 explodePos = new Vector2(
          explodeRange * 0.1f,
          explodeRange * 0.1f
        );

        GameObject reExplodeE
          = Instantiate(
            Self08_GameInformation.Data.Explode,
            this.transform.position,
            Quaternion.identity
          ) as GameObject;
        reExplodeE.transform.SetParent(GameObject.Find("Canvas+2").transform);
        reExplodeE.transform.localScale = explodePos;
    } // End ExplodeSelf

    public void setTGT(bool needTGT, int createID) {
        index = createID;
        setTGT(needTGT);
    }
    public void setTGT(bool needTGT) {
        BarRect = this.GetComponent<RectTransform>();
        // Uses the unit's own rect, so this needs a RectTransform on the object.
        barHeight
          = (BarRect.rect.height * 0.5f + YSize) * Self08_GameInformation.ScaleOff;

        float barWidth = BarRect.rect.width;

        if (!needTGT) {
            barObj = Instantiate(Self08_GameInformation.HPBar);
        } else {
            barObj = Instantiate(Self08_GameInformation.HPTGTBar);
            isTGT = true;
            // Each call with true counts the unit once more.
            Self08_GameInformation.TGTNum++;
        }

        barObj.transform.SetParent(GameObject.Find("Canvas+5").transform);

        HPRect = barObj.GetComponent<RectTransform>();
        HPRect.sizeDelta = new Vector2(barWidth, HPRect.rect.height);
        barObj.transform.localScale = Vector3.one;

        foreach (Transform child in barObj.transform) {
            if (child.tag == "UI") {
                HPColor = child.GetComponent<Image>();
                HPLength = child.GetComponent<RectTransform>();
                // The fill is 4 narrower than the frame. Its full width and height are kept for
                // the resizing in set_Damage; if several children are tagged UI, the last one
                // wins.
                HPLength.sizeDelta = new Vector2(barWidth - 4, HPLength.rect.height);
                maxHPLength = HPLength.rect.width;
                maxHPHeight = HPLength.rect.height;
            }
        }

        background = false;
    } // End setTGT

    public float get_DamageRate() {
        // 0 at full health, 1 at zero: 75 of 300 left gives 0.75.
        return 1 - (realHP / maxHP);
    }

    /* <summary>
   * 補正後HP取得
   * </summary>
   */
    public int get_HP() {
        // Applies Start's player formula to the current realHP and truncates. It stores nothing.
        return
         (int)((realHP + Self08_GameInformation.shipLV[
         this.GetComponent<Con01_Ship>().get_ID()] * 3 * size)
           * (1 + 0.1f * (bonus + Self17_ItemeInformation.D_ArmorP))
           + Self17_ItemeInformation.D_ArmorN);
    } // End get_HP


    /* <summary>
   * 割合HP設定
   * </summary>
   * <param name="rate">割合</param>
   */
    public void set_ShipP(float rate) {
        // A rate of 0.2 on 500 maxHP deals 100.
        set_Damage((int)(rate * maxHP));
    } // End set_ShipP

    /* <summary>
   * ダメージ補正
   * </summary>
   * <param name="type">アイルのタイプ</param>
   * <param name="num">ダメージ計算前</param>
   */
    public void damege_Ship(int type, int num) {
        // These modifiers apply only to objects carrying PlayerTag.
        if (Self08_GameInformation.PlayerTag == this.tag) {
            if (type == 0) {  // MINE
                // 一定割合以下にならないダメージ
                if (Self17_ItemeInformation.D_PhoenixP != 0) {
                    // The whole hit is cancelled, not trimmed. With maxHP 500, P 0.2, HP 150 and a
                    // mine hit of 60, the result would be 90 ≤ 100, so the damage becomes 0.
                    if (realHP - num <= Self17_ItemeInformation.D_PhoenixP * maxHP) {
                        num = 0;
                    }
                }
            } else if (type == 3) { // MAGIA
                if (this.tag != "Turret") {
                    this.GetComponentInParent<Const00_DrageEven>().set_SP();
                }
            } else if (type == 5) { // RADE
                if (this.tag != "Turret") {
                    this.GetComponentInParent<Const00_DrageEven>().set_SPMax();
                }
            }

            // Multipliers stack and truncate after each one.
            if (taitan) { // タイタン補正
                num = (int)(num * Self17_ItemeInformation.A_IcreaseAttTitamP );
            }

            if (super) {
                num = (int)(num * Self17_ItemeInformation.A_IcreaseAttHadesP );
            }

            if (isAir) {
                num = (int)(num * Self17_ItemeInformation.A_IcreaseAttZeusP );
            }

            if (isSub) {
                num = (int)(num * Self17_ItemeInformation.A_IcreaseAttPoseidonP );
            }
        }

        set_Damage(num);

        if (Self08_GameInformation.IsOnline) {
            // The already modified amount is sent, so peers apply it through OrderDamage without
            // running the modifiers again.
            GetComponent<NetworkView>().RPC("OrderDamage", RPCMode.Others, num);
        }

    } // End damege_Ship

    [RPC]
    private void OrderDamage(int num) {
        set_Damage(num);
    }

    /* <summary>
   * ダメージ設定
   * </summary>
   * <param name="num">ダメージ基礎</param>
   */
    private void set_Damage(int num) {
        // Min-Maxの隔壁
        if (realHP - num < 0) {
            // A negative amount heals but stops at maxHP: 480 of 500 hit by −50 ends at 500.
            realHP = 0;
        } else if (realHP - num > maxHP) {
            realHP = maxHP;
        } else {
            realHP -= num;
        }

        if (realHP >= 0 && !background) {
            // HPの減少割合に応じて、見た目の長さを決定
            HPLength.sizeDelta = new Vector2(
              (realHP / maxHP) * maxHPLength,
              maxHPHeight
            );

            // HPの割合によって、バーの色変更。
            if (realHP / maxHP > 0.5) {
                // Above half, red fades as HP rises: 75% gives red 0.75 with full green. At 50%
                // the colour is yellow, at 25% green drops to 0.5, and at 0 it is pure red.
                HPColor.color = new Color(1.5f - realHP / maxHP, 1f, 0f, 1f);
            } else {
                HPColor.color = new Color(1f, realHP / (maxHP * 0.5f), 0f, 1f);
            }
        }
    } // End set_Damage
} // End Class
