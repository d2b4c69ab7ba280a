/*
 * Moves a projectile, applies damage in a blast radius and shows the matching effect. Awake scales
 * the per-instance values by their Plus fractions and sets exType. init() must run before the
 * shot: it applies side bonuses, creates the hidden water, blast and core effects, and builds the
 * hit layer mask. set_TGT then aims and arms it. Each frame Update either moves it along its local
 * right axis or, once it has covered the set horizontal distance, resolves the impact. A shield
 * takes priority, then a hit, then a splash or silent removal. The effect objects are shared by
 * init, the explode methods and OnDestroy.
 */
using UnityEngine;

public class Common01_Projectile : MonoBehaviour {
  public int type; // 0:mine 1:torp 2:rocket 3:accRocket 4:powder 5:topSReactTorp 6:d-type 7:gae-bolg 9:washstone 10:uk-explode 11:DDR
  public float topSpeed = 20f;
  public float acceleration = 0.2f;
  /// <summary>
  /// Fractions, not percentages: 0.25 makes Awake raise topSpeed by 25%.
  /// </summary>
  public float topSpeedPlus;
  public float accelerationPlus;
  public bool mustExplode = true;
  public bool antiAir = true;
  public bool antiSea = true;
  public bool antiSub = false;
  /// <summary>
  /// Added straight to the water splash's scale in init.
  /// </summary>
  public float waterPlus;
  private LayerMask impactType;
  /// <summary>
  /// Built in init from the anti flags and used by the impact overlap and by Explode. If all three
  /// flags are false it keeps its default empty mask, so no target is found.
  /// </summary>
  private LayerMask hitType;
  public float explodeRange = 10;
  public float explodeRangePlus;
  /// <summary>
  /// Dealt to colliders tagged Body, while weekDamage goes to colliders tagged Core.
  /// </summary>
  public int normalDamage = 0;
  public int weekDamage = 0;
  public float normalDamegePlus;
  public float weekDamegePlus;
  /// <summary>
  /// Stays -1 until Awake or get_Damage assigns it.
  /// </summary>
  private sbyte exType = -1;

  /// <summary>
  /// While false, Explode shows its effects but damages nothing.
  /// </summary>
  private bool realBomb = false;/// <本実装か否か
  public int times = 1; // 弾頭数
  public float timeGape;
  /// <summary>
  /// Starts at 0 on each set_TGT and climbs by acceleration every frame.
  /// </summary>
  private float speed;
  /// <summary>
  /// Set only by the three-argument set_TGT; while false, Update only moves the shot.
  /// </summary>
  private bool projectile = false; /// <移動中フラグ
  /// <summary>
  /// Compared with horizontal distance only. A shot at 60 degrees gains 0.5 in x per unit
  /// travelled, so it flies 2 × impactRange before the arrival test passes.
  /// </summary>
  private float impactRange = 0; /// <移動量
  private float launchPos; /// <発射場所

  /// <summary>
  /// Percent chances per frame of self-detonation, for types 5/11 and type 2. They are copied when
  /// the component is created.
  /// </summary>
  private float TSDS = Self17_ItemeInformation.D_MoveDestructTN;
  private float MLSDS = Self17_ItemeInformation.D_MoveDestructMN;

  /// <summary>
  /// Water splash, main blast and core blast. init creates them hidden: W only when mustExplode, C
  /// only when weekDamage is not 0. Impact handling moves one into place and shows it.
  /// </summary>
  private GameObject reExplodeW;
  private GameObject reExplodeE;
  private GameObject reExplodeC;

  private Collider2D[] shielter; /// <シールドコライダー
  private Collider2D[] enemies; /// <炸裂時、周辺のコライダー

  /// <summary>
  /// The blast effects are separate scene objects under canvases, so they are removed with the
  /// projectile.
  /// </summary>
  void OnDestroy() {
    Destroy(reExplodeE);
    Destroy(reExplodeW);
    Destroy(reExplodeC);
  }

  // Use this for initialization
  void Awake() {
    // Results are stored back, so this must run once per instance. Casting truncates: range 10
    // with Plus 0.15 gives 11.5 and keeps 11.
    explodeRange = (int)(explodeRange * (1 + explodeRangePlus));
    normalDamage = (int)(normalDamage * (1 + normalDamegePlus));
    weekDamage = (int)(weekDamage * (1 + weekDamegePlus));

    // Acceleration 0.2 with ScaleOff 1 and accelerationPlus 0.5 becomes 0.3 per frame.
    acceleration *= Self08_GameInformation.ScaleOff * (1 + accelerationPlus);
    topSpeed *= Self08_GameInformation.ScaleOff * (1 + topSpeedPlus);

    // exType indexes the A_ and D_ bonus tables: 0 mine, 1 torpedo-like, 2 powder, 3 none. It is
    // set here in every level, so init() always finds it; get_Damage sets it too.
    if (type == 0) {
      exType = 0;
    } else if (type == 1 || type == 2 || type == 3 || type == 5 || type == 6 || type == 11) {
      exType = 1;
    } else if (type == 4) {
      exType = 2;
    } else {
      exType = 3;
      Debug.Log("err 01");
    }
  } // End Awake()

  /* <summary>
   * ダメージ表記の取得
   * </summary>
   */
  public string get_Damage() {
    // Recomputes exType, because the display is asked of the prefab, which Awake has not run on.
    if (type == 0) {
      exType = 0;
    } else if (type == 1 || type == 2 || type == 3 || type == 5 || type == 6 || type == 11) {
      exType = 1;
    } else if (type == 4) {
      exType = 2;
    } else {
      exType = 3;
      Debug.Log("err 02");
    }

    // 爆発範囲・補正後ダメージ 3/10
    if (weekDamage > 0) {
      // Shown as "normal / +week". Plus is applied here because the prefab's raw values are read.
      // Example: normalDamage 40, Plus 0.5, NP 1.2, NN 5 gives 40×1.5×1.2+5 = 77. exType 3 means
      // each A_ table needs an entry at index 3.
      return (int)
          (normalDamage * (1 + normalDamegePlus) * Self17_ItemeInformation.A_IncreaseAmmoNP[exType] + Self17_ItemeInformation.A_IncreaseAmmoNN[exType])
              + " / +" + (int)
          (weekDamage * (1 + weekDamegePlus) * Self17_ItemeInformation.A_IncreaseAmmoWP[exType] + Self17_ItemeInformation.A_IncreaseAmmoWN[exType]);
    } else {
      // With no secondary damage the text is "+0", which matches init skipping the week bonus when
      // weekDamage is 0.
      return (int)
          (normalDamage * (1 + normalDamegePlus) * Self17_ItemeInformation.A_IncreaseAmmoNP[exType] + Self17_ItemeInformation.A_IncreaseAmmoNN[exType])
              + " / +0";
    }
  }

  /* <summary>
   * 範囲表記の取得
   * </summary>
   */
  public string get_Range() {
    // Range 10, Plus 0.2 and a flat bonus of 3 display as 15.
    return ((int)
        (explodeRange * (1 + explodeRangePlus) + Self17_ItemeInformation.A_ExplodeRangeN)).ToString();
  }

  /* <summary>
   * 初期化
   * </summary>
   */
  public void init() {
    // ダメージと爆発範囲
    if (this.tag == "Player2") {
      // Enemy side: the flat amount is added first, then the type factor and the ship factor
      // multiply, truncating after each step. Example: 40 − 5 = 35, ×0.8 = 28, ×0.9 = 25.2, kept
      // as 25.
      if (exType != 3) {
        normalDamage += (int)Self17_ItemeInformation.D_ReduceAmmoNN[exType];
        normalDamage = (int)(normalDamage * Self17_ItemeInformation.D_ReduceAmmoNP[exType]);
        normalDamage = (int)(normalDamage * Self17_ItemeInformation.D_ReduceShipP);

        weekDamage += (int)Self17_ItemeInformation.D_ReduceAmmoWN[exType];
        weekDamage = (int)(weekDamage * Self17_ItemeInformation.D_ReduceAmmoWP[exType]);
        weekDamage = (int)(weekDamage * Self17_ItemeInformation.D_ReduceShipP);
      }
      // Negative damage must not survive, because set_Damage treats a negative amount as healing.
      if (normalDamage < 0) {
        normalDamage = 0;
      }
      if (weekDamage < 0) {
        weekDamage = 0;
      }
    } else if (this.tag == Self08_GameInformation.PlayerTag) {
      // The player side multiplies first and then adds. exType 3 gets no ammo bonus.
      if (exType != 3) {
        // 爆発範囲
        explodeRange += Self17_ItemeInformation.A_ExplodeRangeN;

        // メインダメージ          //補正
        normalDamage = (int)(normalDamage * Self17_ItemeInformation.A_IncreaseAmmoNP[exType]);
        normalDamage += (int)Self17_ItemeInformation.A_IncreaseAmmoNN[exType];

        // 非メインダメージ（0の時は除く）
        if (weekDamage > 0) {
          weekDamage = (int)(weekDamage * Self17_ItemeInformation.A_IncreaseAmmoWP[exType]);
          weekDamage += (int)Self17_ItemeInformation.A_IncreaseAmmoWN[exType];
        }
      }

      // 浸水機雷追加ボーナス
      if (type == 0) {
        // The roll happens before hitType is built, so a successful roll lets this mine reach
        // BodyDown. A value of 30 gives about a 30% chance.
        antiSub = Random.Range(0, 100) < Self17_ItemeInformation.A_WaterEnterN ? true : false;
      } else if (type == 5) {
        topSpeed += Self17_ItemeInformation.S_UPSpeedTN;
      } else if (type == 2) {
        acceleration *= Self17_ItemeInformation.S_UPAccMLP;
      } else if (type == 3) {
        acceleration *= Self17_ItemeInformation.S_UPAccMLP;
        topSpeed += Self17_ItemeInformation.S_UPSpeedMLN;
      }
    } else {
      // Other tags get no damage adjustment; only objects outside layer 13 are logged.
      if (this.gameObject.layer != 13) {
        Debug.Log(this.name + "ERR" + this.tag);
      }
    }

    // 爆発工程選択
    GameObject reExPrefabs;
    GameObject reExPrefabsC;
    // explodeRange already includes the player range bonus here but not ScaleOff. A range below 5
    // uses the small effect prefabs.
    if (explodeRange >= 5) {
      if (type != 8) {
        reExPrefabs = Self08_GameInformation.Data.Explode;
        reExPrefabsC = Self08_GameInformation.Data.ExplodeC;
      } else {
        reExPrefabs = Self08_GameInformation.Data.ExplodeWB;
        reExPrefabsC = Self08_GameInformation.Data.ExplodeC;
      }
    } else {
      reExPrefabs = Self08_GameInformation.Data.ExplodeP;
      reExPrefabsC = Self08_GameInformation.Data.ExplodePC;
    }

    // Effects are scaled at one tenth of the range, so range 20 gives scale 2.
    Vector2 explodePos = new Vector2(
      explodeRange * 0.1f,
      explodeRange * 0.1f
    );

    // Only mustExplode shots can reach ExplodeW, so only they get a splash object.
    if (this.mustExplode) {
      reExplodeW
        = Instantiate(
          Self08_GameInformation.Data.ExplodeW,
          this.transform.position,
          Quaternion.identity
        ) as GameObject;

      reExplodeW.transform.SetParent(GameObject.Find("Canvas").transform);
      if (type != 8) {
        // Range 25 with waterPlus 0 gives scale 1.0. Type 8 always uses 10.
        reExplodeW.transform.localScale = new Vector2(
          explodeRange * 0.02f + 0.5f + waterPlus,
          explodeRange * 0.02f + 0.5f + waterPlus
        );
      } else {
        reExplodeW.transform.localScale = new Vector2(
          10,
          10
        );
      }
      reExplodeW.SetActive(false);
    }


    reExplodeE
      = Instantiate(
        reExPrefabs,
        this.transform.position,
        Quaternion.identity
      ) as GameObject;

    if (type != 8) {
      reExplodeE.transform.SetParent(GameObject.Find("Canvas+2").transform);
    } else {
      reExplodeE.transform.SetParent(GameObject.Find("Canvas-1").transform);
    }

    reExplodeE.transform.localScale = explodePos;
    reExplodeE.SetActive(false);

    // ボンバーオブジェクトの設置
    if (weekDamage != 0) {
      reExplodeC
        = Instantiate(
          reExPrefabsC,
          this.transform.position,
          Quaternion.identity
        ) as GameObject;

      reExplodeC.transform.SetParent(GameObject.Find("Canvas+2").transform);
      reExplodeC.transform.localScale = explodePos;

      reExplodeC.SetActive(false);
    }


    // 攻撃可能レイヤー
    if (antiAir && antiSea && antiSub) {
      hitType = 1 << LayerMask.NameToLayer("BodyUp")
                 | 1 << LayerMask.NameToLayer("Body")
                 | 1 << LayerMask.NameToLayer("BodyDown");
    } else if (antiSub && antiSea) {
      hitType = 1 << LayerMask.NameToLayer("BodyDown")
                | 1 << LayerMask.NameToLayer("Body");
    } else if (antiAir && antiSea) {
      hitType = 1 << LayerMask.NameToLayer("BodyUp")
                | 1 << LayerMask.NameToLayer("Body");
    } else if (antiAir) {
      hitType = 1 << LayerMask.NameToLayer("BodyUp");
    } else if (antiSea) {
      hitType = 1 << LayerMask.NameToLayer("Body");
    } else if (antiSub) {
      hitType = 1 << LayerMask.NameToLayer("BodyDown");
    } else {
      Debug.Log("ERR : EX ERR");
    }

    // The effects above were sized from the unscaled range; from here on the overlap radius uses
    // the scaled one.
    explodeRange *= Self08_GameInformation.ScaleOff;
  } // End init()

  void Start() {
  } // End Start()

  // Update is called once per frame
  void Update() {
    // Only the x distance from launch is tested.
    if (projectile && Mathf.Abs(this.transform.position.x - launchPos) >= impactRange) { /// <着弾
      shielter
        = Physics2D.OverlapCircleAll(
          this.transform.position,
          explodeRange,
          1 << LayerMask.NameToLayer("Shielter")
        );

      if (shielter.Length == 0) {
        // With mustExplode, an Edge collider also counts as a hit and triggers Explode. Explode
        // itself only damages layers in hitType.
        enemies
          = mustExplode ?
            Physics2D.OverlapCircleAll(
              this.transform.position,
              explodeRange,
              hitType
                | 1 << LayerMask.NameToLayer("Edge"))
              :
            Physics2D.OverlapCircleAll(
               this.transform.position,
               explodeRange,
               hitType);

        if (enemies.Length != 0) { // !ヒット
          Explode(hitType);
        } else if (mustExplode) { // !ミス & 水偏
          ExplodeW();
        } else if (!mustExplode) { // ！ミス & 非水偏
          this.gameObject.SetActive(false);
        } else {
          Debug.Log("ERR : explode");
        }
      } else { // シールドに衝突！
        // Only the first shield found is damaged, and only by normalDamage.
        shielter[0].GetComponentInParent<Common04_Generator>()
          .damege_Shielter(normalDamage);
        ExplodeS();
      }
    } else {  // 移動モード
      // The roll is per frame, so the chance depends on frame rate. With TSDS 1 at 60 fps, about
      // 45% (1 − 0.99^60) of shots burst within a second.
      if (type == 5 || type == 11) { /// <DTYPE/DDR用 自爆処理
        if (Random.Range(0, 100) < TSDS) {
          Explode(hitType);
        }
      } else if (type == 2) {  /// <神穿用 自爆処理
        if (Random.Range(0, 100) < MLSDS) {
          Explode(hitType);
        }
      }

      // 実速度計算
      speed = speed < topSpeed ? speed + acceleration : topSpeed;

      // Translate works in local space, so the rotation set by set_TGT sets the heading.
      this.transform.Translate(speed * Vector2.right * Time.deltaTime);
    }
  } // End Update()

  /* <summary>
   * 射撃時兵装設定
   * </summary>
   * <param name="dAngle">射撃角度</param>
   * <param name="dRange">着弾距離</param>
   * <param name="maker">本実装フラグ</param>
   */
  public void set_TGT(float dAngle, float dRange, bool maker) {
    // Type 8 is snapped to a horizontal heading and a fixed range. −120 becomes 180 and 45 becomes
    // 0.
    if (type == 8) {
      if (Mathf.Abs(dAngle) > 90) {
        dAngle = 180;
      } else {
        dAngle = 0;
      }
      dRange = 35 * Self08_GameInformation.ScaleOff;
    }

    this.transform.rotation = Quaternion.Euler(0, 0, dAngle);
    this.speed = 0;
    // Arms the arrival test in Update. launchPos is taken from the current position, so the object
    // must already be in place.
    this.projectile = true;
    this.launchPos = this.transform.position.x;
    this.impactRange = dRange;
    this.realBomb = maker;
  } // End set_TGT

  /* <summary>
   * レーザー射撃時兵装設定
   * </summary>
   * <param name="dAngle">射撃角度</param>
   * <param name="maker">本実装フラグ</param>
   */
  public void set_TGT(float dAngle, bool maker) {
    // Leaves projectile false, so Update never runs the arrival test for this shot; it keeps
    // flying until a trigger, a self-destruct roll or another script ends it.
    this.transform.rotation = Quaternion.Euler(0, 0, dAngle);
    this.speed = 0;
    this.launchPos = this.transform.position.x;
    this.realBomb = maker;
  } // End set_TGT

  /* <summary>
   * 自爆
   * </summary>
   * <param name="area">可能レイヤー</param>
   */
  public void ExplodeSelf(LayerMask area) {
    Vector2 explodePos = new Vector2(
      explodeRange * 0.1f,
      explodeRange * 0.1f
    );

    // Creates a new blast effect on each call. It does not deactivate the projectile or count
    // hits.
    reExplodeE
      = Instantiate(
        Self08_GameInformation.Data.Explode,
        this.transform.position,
        Quaternion.identity
      ) as GameObject;
    reExplodeE.transform.SetParent(GameObject.Find("Canvas+2").transform);
    reExplodeE.transform.localScale = explodePos;

    if (realBomb) {
      Collider2D[] hitCol
        = Physics2D.OverlapCircleAll(
          this.transform.position,
          explodeRange,
         area
       );

      foreach (Collider2D col in hitCol) {
        if ((col).tag == "Core") { //! Core & 敵
          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, weekDamage);
        } else if ((col).tag == "Body") { //! Body & 敵
          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, normalDamage);
        }
      }
    }
  } // End ExplodeSelf

  /* <summary>
   * 一般炸裂処理
   * </summary>
   */
  private void Explode(LayerMask area) {
    // Set when any Core collider is hit, which chooses the core effect over the main blast.
    bool hitCore = false;

    if (realBomb) {
      Collider2D[] hitCol
        = Physics2D.OverlapCircleAll(
          this.transform.position,
          explodeRange,
         area
       );

      foreach (Collider2D col in hitCol) {
        if ((col).tag == "Core") { //! Core & 敵
          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, weekDamage);

          hitCore = true;
        } else if ((col).tag == "Body") { //! Body & 敵
          // TotalCounter
          if (Self08_GameInformation.PlayerTag == this.tag) {
            Self08_GameInformation.hitTimes++;
          }

          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, normalDamage);
        }
      }
    }

    // エフェクトの設置
    if (hitCore && weekDamage != 0) {
      reExplodeC.transform.position = this.transform.position;
      reExplodeC.SetActive(true);
    } else {
      reExplodeE.transform.position = this.transform.position;
      reExplodeE.SetActive(true);
    }

    // The object is deactivated, not destroyed, so OnDestroy's cleanup of the effects waits until
    // it is actually destroyed.
    this.gameObject.SetActive(false);
  } // End Explode

  /* <summary>
   * 一般炸裂処理
   * ※万一作ったとき用
   * </summary>
   */
  private void Explode() {
    reExplodeE.transform.position = this.transform.position;
    reExplodeE.SetActive(true);

    this.gameObject.SetActive(false);
    if (realBomb) {
      Collider2D[] hitCol
        = Physics2D.OverlapCircleAll(
          this.transform.position,
          explodeRange,
          hitType
        );

      foreach (Collider2D col in hitCol) {
        if ((col).tag == "Core") { //! Core & 敵
          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, weekDamage);
        } else if ((col).tag == "Body") { //! Body & 敵
          // TotalCounter
          if (Self08_GameInformation.PlayerTag == this.tag) {
            Self08_GameInformation.hitTimes++;
          }

          (col).gameObject.GetComponentInParent<Common03_HealthPoint>()
            .damege_Ship(type, normalDamage);
        }
      }
    }
  } // End Explode

  /* <summary>
   * 水没
   * </summary>
   */
  private void ExplodeW() {
    reExplodeW.transform.position = this.transform.position;
    reExplodeW.SetActive(true);
    this.gameObject.SetActive(false);
  } // End ExplodeW

  /* <summary>
   * シールド衝突
   * </summary>
   */
  private void ExplodeS() {
    // Not stored in a field, so OnDestroy does not remove it. Scaled range 10 gives scale 1.25.
    GameObject reExExecS
      = Instantiate(
        Self08_GameInformation.Data.ExplodeSB,
        this.transform.position,
        Quaternion.identity
      ) as GameObject;
    reExExecS.transform.SetParent(GameObject.Find("Canvas+2").transform);
    reExExecS.transform.localScale = new Vector2(
      0.75f + explodeRange / 20,
      0.75f + explodeRange / 20
    );


    this.gameObject.SetActive(false);
  } // End ExplodeS

  /* <summary>
   * 衝突判定
   * </summary>
   */
  void OnTriggerEnter2D(Collider2D impacter) {
    //! if ( クラフト & 異チーム )
    if (impacter.gameObject.layer == 9 || impacter.gameObject.layer == 12) {
      // Reads the parent's tag, so the craft collider must have a parent; craft on the same team
      // are ignored.
      if ((impacter.transform.parent).tag != this.tag) {
        Explode(hitType);
      }
    } else if (impacter.gameObject.layer == 13) {  //! if ( 入口 )
      // Layer 13 triggers a burst whatever the team.
      Explode(hitType);
    }
  } // End OnTriggerEnter2D
} // End Class
