/*
 * Moves a ship up and down its lane, driven by mouse drags for the player's ships and by a simple
 * AI for Player2 and CD ships. A static slot holds the one ship being dragged, and while dragging,
 * a segmented guide line points at the cursor. Releasing over the move board sets a direction;
 * releasing over the target board with a powered special fires the ship's Jetter or SPTurret
 * children. Each frame a moving ship speeds up by ACC until it reaches MAXSP, and it stops or
 * turns at the lane ends and on triggers. The controller instance only sets the shared board
 * colliders.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

// V0.6.7   修正第六關拖曳時畫線數估計因地板精度而造成的錯誤，並且加快船艦啟動減速的速度
// v0.6.6   提升多項數讚的精度有小幅增益以及減速能力
// v0.6.5   開始調整第六關關卡所有船艦的設定值
// v0.6.3   修改方向改變的觸發經度，現在只有碰撞到地板和牆壁會觸發，封閉AI的方向偵測輔助function來使其能夠自動進行雙層圍繞
//v0.6.2    新增第六關下潛船艦轉向效果
//v0.6.2    修改下潛船水線代碼由300->第六關時 0
//v0.5.5    修改增加星砲時若下面是最大艦隊時會沒有變速的問題
//v0.4.5	修改下潛船拖地板的問題
//          建立self17_ItemeInformation來承接option final用的變數

//v0.4.5	增加船艦的操作模式:攻擊，移動用的參考(需要移動性船艦下的屬性)

//v0.4.2    修正船艦會停在邊緣導致全體船艦不動

// v0.4.1   增加I'ma鎖定

// v0.3.8	改良下潛船AI YAP (極簡、俗稱支音懶臉)

//v0.3.8	更新下潛船轉向設定

//v0.3.8	開始修改最大的ASIS

//v0.3.8	單船顯示，修改下潛船不能潛

//v0.3.6	開始下潛船(第三關上場船)的編輯((原版的沒有測試過，但應該算是正常使用，只是不推薦沒有那麼多穩定的東西去做這件事情

// v0.3.6 修改下潛船突兀的下潛，現在讓他分數次攻勢，同時修改報名船數量最大值至40隻 修改心網路

//v0.3.6	先試試看的下潛

// v0.3.4 下潛船

//v0.3.3 修改取得船艦的方法，使用ID而不是名字
public class Const00_DrageEven : MonoBehaviour {

    //!! 只有 Control 所以不會引發tag錯誤
    private static GameObject G_IsDraging = null;

    /// <summary>
    /// Height unit of one ship block, set to 28 by the controller instance. Half of it times ySize
    /// is the margin kept from each lane end.
    /// </summary>
    private static float G_BlockLength;
    /// <summary>
    /// Board colliders shared by all ships and set in the controller's Start. Offline or on the
    /// server, the move board is SetS and the target board is SetC; on the client they swap.
    /// </summary>
    private static BoxCollider2D G_TGTBoard;
    private static BoxCollider2D G_MoveBoard;

    private PolygonCollider2D collider;
    private RectTransform shipRect;

    private int ID;
    private int ySize;

    //reverser 反轉1;正轉-1;
    private int reverser = 1;

    //移動方向變換中所顯示的延伸虛線的顏色，用來當作深潛時有次攻擊的顯示
    private Color subColor = new Color(0.4f, 0.6f, 1f, 0.6f);

    public bool controller;
    public GameObject ARSET;

    //判斷是否已經完全打開出現了
    public bool blocked;

    //用來調整船艦速度加成比例的調整變數
    //SP0 用來計算area * time的面積式移動方式(速度增加看起來是一次性擴充)
    public float SP0;
    /// <summary>
    /// Each SP0Plus level adds 12% to SP0 in Awake, and each timePlus level adds 20% to time.
    /// </summary>
    public int SP0Plus;

    //用來存取單位時間的間隔所移動的距離
    public float time;
    public int timePlus;

    public bool sub;

    //基本速度(SP0*time)
    private float ACC;
    /// <summary>
    /// Speed cap: speed grows by ACC each frame until it reaches MAXSP. Both stay 0 for a ship that
    /// is neither the player's nor tagged Player2 or CD.
    /// </summary>
    private float MAXSP;

    //wait來控制第六關的船艦等待see out再攻擊
    private bool wait;

    //v0.4.5    減少移動距離用的EMP防護減免
    private float EMPRO;

    /// <summary>
    /// SP0 * time after the Awake boosts; MAXSP and get_Speed multiply it by 10.
    /// </summary>
    private float basicSpeed;

    //Drag用的變數
    private float speed;
    /// <summary>
    /// Screen distance from the ship to the cursor while dragging, used to decide how many guide
    /// segments show.
    /// </summary>
    private float tempDis;
    /// <summary>
    /// Set by power_On. While true, releasing a drag on the target board fires special turrets
    /// instead of giving a move order.
    /// </summary>
    private bool hasSpec;

    //用來修正不同行數檢視後的判度距離的修正計數用
    private int tempNum;

    //移動方向訂正(正1，負值-1，空的話為0
    private int tgtDirect;

    //拖曳膳顯示
    private GameObject referLine;
    //用來判定拖移方向
    private float clickY;
    //用來顯示數值的Color變數
    private Color tempColor;

    // Use this for initialization
    void Awake () {
        // Scene 0 and the controller instance skip this setup. Every other ship needs a child
        // tagged Body with a PolygonCollider2D for drag hit tests, and a Con01_Ship for ID and
        // ySize.
        if (Application.loadedLevel != 0 && !controller)
        {
            // Example: SP0 1 with SP0Plus 2 becomes 1.24, and time 2 with timePlus 1 becomes 2.4,
            // so basicSpeed is 2.976.
            SP0 = SP0 * (1 + SP0Plus * 0.12f);
            time = time * (1 + timePlus * 0.2f);
            //這個速度是給敵方船隻(CPU+PVP下)用的測試速度
            basicSpeed = SP0 * time;

            foreach (Transform child in transform)
            {
                if (child.tag == "Body")
                {
                    collider = child.GetComponent<PolygonCollider2D>();
                }
            }

            shipRect = GetComponent<RectTransform>();
            ID = GetComponent<Con01_Ship>().get_ID();
            ySize = GetComponent<Con01_Ship>().get_ysize();
        }
    }

    // Use this for initialization
    void Start () {
        if (!controller && (Application.loadedLevel != 0))
        {
            // Non-player ships tagged Player2 or CD get unleveled values. Player ships add shipLV
            // bonuses and item multipliers, truncated to int before the screen scaling below.
            if (tag != Self08_GameInformation.PlayerTag)
            {
                if ((tag == "Player2")||(tag=="CD"))
                {
                    ACC = SP0 * 10;
                    MAXSP = basicSpeed * 10;
                }
                // EMPRO is assigned only on this branch, so on a player ship it keeps its default
                // of 0.
                EMPRO = 1 - Self17_ItemeInformation.S_SlowROP * Self17_ItemeInformation.D_EMPP;
            }
            else
            {
                // Example: shipLV 4, SP0 1.24 and S_UPAccP 1 give 2 + 12.4, truncated to 14.
                ACC = (int)((Self08_GameInformation.shipLV[ID] * 0.5f + SP0 * 10) * Self17_ItemeInformation.S_UPAccP);
                MAXSP = (int)((Self08_GameInformation.shipLV[ID] * 0.25f + basicSpeed * 10) * Self17_ItemeInformation.S_UPSpeedP);
            }

            // Scales to the screen: with ScaleOff 1 and both Down multipliers at 1, an ACC of 14
            // becomes 0.035 per frame and a MAXSP of 30 becomes 4.5.
            ACC = ACC * Self08_GameInformation.ScaleOff * 0.0025f * Self17_ItemeInformation.S_DownAccP;
            MAXSP = MAXSP * Self08_GameInformation.ScaleOff * 0.15f * Self17_ItemeInformation.S_DownSpeedP;

            // In level 6 a ship marked sub tints its Body child with subColor.
            if (sub && Application.loadedLevel == 6)
            {
                foreach (Transform child in transform)
                {
                    if (child.tag == "Body")
                    {
                        child.GetComponent<Image>().color = subColor;
                    }
                }
            }

            // AI ships pick a starting direction at once. Player2 also holds fire until it is
            // first on screen (see moveAI(bool)).
            if (tag == "Player2") {
                moveAI();
                wait = true;
            }
            if (tag == "CD") {
                moveAI();
            }
        }
        else if(Application.loadedLevel != 0)
        {
            // Reached only by the controller instance; it fills the static block length and the
            // boards that every ship reads in Update.
            G_BlockLength = 7 * 4;
            // isServer starts true, so this first branch applies unless isServer has been set
            // false.
            if (!Self08_GameInformation.IsOnline || Connect02_GameConnect.isServer) {
                G_MoveBoard = GameObject.Find ("SetS").GetComponent <BoxCollider2D> ();
                G_TGTBoard = GameObject.Find ("SetC").GetComponent <BoxCollider2D> ();
            } else if (Connect02_GameConnect.isClient || tag == "Player2") {
                G_MoveBoard = GameObject.Find ("SetC").GetComponent <BoxCollider2D> ();
                G_TGTBoard = GameObject.Find ("SetS").GetComponent <BoxCollider2D> ();
            } else {

            }
        }

    }

    // Update is called once per frame
    void Update () {
        // Drag handling and movement both stop while the game is paused, and the controller
        // instance never runs them.
        if (!controller && !Self08_GameInformation.IsPause)
        {
            Collider2D[] colliders;
            // A drag can only start when no ship holds the static slot, so only one ship is
            // dragged at a time.
            if (G_IsDraging == null)
            {
                if (Input.GetKeyDown(KeyCode.Mouse0)
                    && collider.OverlapPoint(Input.mousePosition) && (tag == Self08_GameInformation.PlayerTag))
                {
                    G_IsDraging = gameObject;
                    clickY = Input.mousePosition.y;
                    // The guide line is an ARSET instance parented to the ship, and it is
                    // destroyed whenever the drag ends.
                    referLine = Instantiate(ARSET, transform.position, Quaternion.identity) as GameObject;
                    referLine.transform.SetParent(this.gameObject.transform);
                    referLine.GetComponent<Canvas>().overrideSorting = true;
                    referLine.transform.localScale = Vector3.one;
                }
                else
                {
                }
            }
            else if (G_IsDraging == gameObject)
            {
                tempDis = Vector2.Distance(Input.mousePosition, transform.position);
                // PointRotation gives the cursor's angle in degrees from the x axis; subtracting
                // 90 turns the guide's up axis toward the cursor.
                referLine.transform.rotation = Quaternion.Euler(0, 0, PointRotation(transform.position, Input.mousePosition) - 90);

                tempNum = 0;
                foreach (Transform child in referLine.transform)
                {
                    // Guide children must be named with integers, or Int32.Parse throws. Child 1
                    // always shows, and child n shows when n*45*ScaleOff is under the cursor
                    // distance. With ScaleOff 1 and a distance of 100, children 1 and 2 show and
                    // tempNum is 2.
                    if (child.name == "1" || (Int32.Parse(child.name) * 45 * Self08_GameInformation.ScaleOff) < tempDis)
                    {
                        (child.gameObject).SetActive(true);
                        tempNum++;
                    }
                    else
                    {
                        (child.gameObject).SetActive(false);
                    }
                }

                if (G_MoveBoard.OverlapPoint(Input.mousePosition))
                {
                    // Releasing over the move board gives a move order. While still held, segments
                    // up to tempNum are shaded green with alpha rising by segment: 0.4 and 0.8
                    // when tempNum is 2.
                    if (Input.GetKeyUp(KeyCode.Mouse0))
                    {
                        move_Order(Input.mousePosition);
                    }
                    else
                    {
                        foreach (Transform child in referLine.transform)
                        {
                            if (Int32.Parse(child.name) <= tempNum)
                                child.GetComponent<Image>().color = new Color(0f, 1, 0, (0.8f / tempNum) * Int32.Parse(child.name));
                        }
                    }
                }
                // 測試那是戰艦是否為對手
                else if (G_TGTBoard.OverlapPoint(Input.mousePosition))
                {
                    // Only a powered ship treats the target board as a target; without power,
                    // releasing here is a plain move order.
                    if (hasSpec)
                    {
                        if (Input.GetKeyUp(KeyCode.Mouse0))
                        {
                            // I'm
                            foreach (Transform t in transform)
                            {
                                // A Jetter child needs a Body-layer collider within 5 units of the
                                // cursor. Only the first hit is used, and it must not belong to a
                                // submerged ship.
                                if (t.tag == "Jetter")
                                {
                                    colliders = Physics2D.OverlapCircleAll(Input.mousePosition, 5, 1 << LayerMask.NameToLayer("Body"));
                                    if (colliders.Length != 0 && !colliders[0].GetComponentInParent<Common03_HealthPoint>().isSub)
                                    {
                                        t.GetComponent<Common00_Turrets>().Jet(colliders[0].transform);
                                    }
                                    else if (Self08_GameInformation.IsEnglish) {
                                        Self08_GameInformation.Print.set_Text("Illeagal target!");
                                    }
                                    else
                                    {
                                        Self08_GameInformation.Print.set_Text("無法攻擊的目標!");
                                    }
                                }
                                else if (t.tag == "SPTurret")
                                {
                                    // The special order uses up the power and scales current speed
                                    // by S_UPSP through set_SP0.
                                    t.GetComponent<Common00_Turrets>().SP_Order(Input.mousePosition);
                                    hasSpec = false;
                                    set_SP0();
                                }
                            }
                            // The drag ends on release here even if no child was a Jetter or
                            // SPTurret.
                            G_IsDraging = null;
                            Destroy(referLine);
                        }
                        else
                        {
                            foreach (Transform child in referLine.transform)
                            {
                                if (Int32.Parse(child.name) <= tempNum)
                                    child.GetComponent<Image>().color = new Color(1, 0, 0, (0.9f / tempNum) * Int32.Parse(child.name));
                            }
                        }
                    }// Move_Order
                    else if (Input.GetKeyUp(KeyCode.Mouse0))
                    {
                        move_Order(Input.mousePosition);
                    }
                    else
                    {
                        foreach (Transform child in referLine.transform)
                        {
                            if (Int32.Parse(child.name) <= tempNum)
                                child.GetComponent<Image>().color = new Color(0, 1, 0, (0.8f / tempNum) * Int32.Parse(child.name));
                        }
                    }
                }
                else if (Input.GetKeyUp(KeyCode.Mouse0)) {
                    // Released outside both boards: the drag ends with no order.
                    G_IsDraging = null;
                    Destroy(referLine);
                }
            }

            // The lane runs in anchored y from 14*ySize to 360 - 14*ySize; for ySize 2, that is 28
            // to 332. Blocked ships skip both end checks and keep moving in their direction.
            if (tgtDirect != 0)
            {
                
                
                // At the top end, a ship moving up is stopped at the limit, or turned around if it
                // is Player2; a ship moving down carries on.
                if (shipRect.anchoredPosition.y >= 360 - ((G_BlockLength / 2) * ySize) && !blocked)
                {
                    if (tgtDirect > 0)
                    {
                        if (tag == "Player2")
                            moveAI(true);
                        else
                        {
                            shipRect.anchoredPosition = new Vector2(shipRect.anchoredPosition.x, 360 - ((G_BlockLength / 2) * ySize));
                            tgtDirect = 0;
                            speed = 0;
                        }
                    }
                    else
                    {
                        // Translate uses local axes, and a reverser of -1 flips the direction
                        // moved.
                        transform.Translate(reverser * speed * -Vector2.up * Time.deltaTime);
                        // Speed grows by ACC per frame, not per second, and is capped at MAXSP:
                        // ACC 0.5 and MAXSP 2 give 0, 0.5, 1, 1.5, 2.
                        speed = speed >= MAXSP ? MAXSP : speed + ACC;
                    }
                }
                else if (shipRect.anchoredPosition.y <= 0 + ((G_BlockLength / 2) * ySize) && !blocked)
                {
                    if (tgtDirect < 0)
                    {
                        if (tag == "Player2")
                            moveAI(true);
                        else
                        {
                            shipRect.anchoredPosition = new Vector2(shipRect.anchoredPosition.x, 0 + ((G_BlockLength / 2) * ySize));
                            tgtDirect = 0;
                            speed = 0;
                        }
                    }
                    else
                    {
                        transform.Translate(reverser * speed * Vector2.up * Time.deltaTime);
                        speed = speed >= MAXSP ? MAXSP : speed + ACC;
                    }
                }
                else
                {
                    // Player2 gets a random chance to turn on each frame spent between the lane
                    // ends.
                    if (tag == "Player2")
                        moveAI(false);
                    if (tgtDirect > 0)
                    {
                        transform.Translate(reverser * speed * Vector2.up * Time.deltaTime);
                        speed = speed >= MAXSP ? MAXSP : speed + ACC;
                    }
                    else
                    {
                        transform.Translate(reverser * speed * -Vector2.up * Time.deltaTime);
                        speed = speed >= MAXSP ? MAXSP : speed + ACC;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only a value of 3 flips movement; any other value leaves reverser unchanged, including an
    /// earlier -1.
    /// </summary>
    public void reverse(int fa)
    {
        if (fa == 3) {
            reverser = -1;
        }
    }
    public int get_reverse () {
        return reverser;
    }

    /// <summary>
    /// Non-CD ships go up when the z component of their rotation quaternion is under 0.5, and down
    /// otherwise. CD ships head toward the vertical middle of the screen.
    /// </summary>
    public void moveAI()
    {
        if(tag != "CD")
        {
            if (shipRect.rotation.z < 0.5f)
            {
                tgtDirect = 1;
            }
            else
            {
                tgtDirect = -1;
            }
        }
        else
        {
            if (transform.position.y > Screen.height * 0.5f)
                tgtDirect = -1;
            else
                tgtDirect = 1;
        }
    }

    /// <summary>
    /// With change false, the direction flips on 5 of every 1000 calls; with change true, it always
    /// flips. A waiting ship opens fire the first time this runs while its y is strictly between 0
    /// and the screen height.
    /// </summary>
    private void moveAI(bool change)
    {
        if (!change)
        {
            if (UnityEngine.Random.Range(0, 1000) < 5)
            {
                tgtDirect = 0 - tgtDirect;
            }
        }
        else
            tgtDirect = 0 - tgtDirect;
        if (wait)
            if (transform.position.y < Screen.height)
            {
                if (transform.position.y > 0)
                {
                    wait = false;
                    open_FireS();
                }
            }
    }

    /// <summary>
    /// Direction comes from the release height compared with the click height, not from tgt, and
    /// releasing exactly at clickY moves down. Each order adds to actions and ends the drag.
    /// </summary>
    private void move_Order(Vector2 tgt)
    {
        Self08_GameInformation.actions++;
        if (Input.mousePosition.y > clickY)
        {
            tgtDirect = 1;
        }
        else
        {
            tgtDirect = -1;
        }

        G_IsDraging = null;
        Destroy(referLine);
    }

    /// <summary>
    /// Adds to actions and sets the direction without touching the drag state.
    /// </summary>
    public void move_Order(bool isUp)
    {
        Self08_GameInformation.actions++;
        if (isUp)
        {
            tgtDirect = 1;
        }
        else
        {
            tgtDirect = -1;
        }
    }

	/** 傳輸運動到螢幕下方的開火狀態 **/
	public void open_FireS ()
    {
        // Player2 turrets get open_Fire(false) and all others get open_Fire(true); only direct
        // children tagged Turret are told.
        if (tag == "Player2")
        {
            foreach (Transform t in transform)
            {
                if (t.tag == "Turret")
                {
                    t.gameObject.GetComponent<Common00_Turrets>().open_Fire(false);
                }
            }
        }
        else {
            foreach (Transform t in transform)
            {
                if (t.tag == "Turret")
                {
                    t.gameObject.GetComponent<Common00_Turrets>().open_Fire(true);
                }
            }
        }
	}

    //測試用的特別拖拉方式(移動拖拉與攻擊唯一區別差在中間那段
    public void attack_Order(Vector2 tgt) {
        // Turrets get the order only when the ship is more than 15*ScaleOff from both screen
        // edges. With ScaleOff 1 and a 720-pixel screen, y must be between 15 and 705.
        if(transform.position.y <Screen.height - 15 * Self08_GameInformation.ScaleOff &&
            transform.position.y > 15 * Self08_GameInformation.ScaleOff)
        {
            foreach (Transform child in transform)
            {
                if (child.tag == "Turret")
                    child.GetComponent<Common00_Turrets>().attack_Order(tgt);
            }
        }
    }

    /* 8是下面 5是左右 */
    void OnTriggerEnter2D (Collider2D impacter){

        // Impacters on layer 5 are ignored. The impacter must have a parent, and a parent on layer
        // 8 or 13 makes it an obstacle. Walls, CD ships and stopped ships are skipped.
        if (impacter.gameObject.layer != 5) {
            if (impacter.transform.parent.gameObject.layer == 8 || impacter.transform.parent.gameObject.layer == 13) {
                if (tgtDirect != 0 && tag != "CD" && impacter.tag != "Wall") {
                    if (tag != "Player2") {
                        // The player's ship stops and is pushed back 1.6 units against its
                        // direction, times reverser.
                        if (tgtDirect > 0) {
                            tgtDirect = 0;
                            shipRect.anchoredPosition = new Vector2 (shipRect.anchoredPosition.x, shipRect.anchoredPosition.y - (1.6f * reverser));
                            speed = 0;
                        } else {
                            tgtDirect = 0;
                            shipRect.anchoredPosition = new Vector2(shipRect.anchoredPosition.x, shipRect.anchoredPosition.y + (1.6f * reverser));
                            speed = 0;
                        }
                    }
                    else if (tag == "Player2") {
                        // Player2 is pushed back 3.2 units and reverses instead of stopping.
                        if (tgtDirect > 0)
                        {
                            shipRect.anchoredPosition = new Vector2 (shipRect.anchoredPosition.x, shipRect.anchoredPosition.y - 3.2f);
                            tgtDirect = -tgtDirect;
                        }
                        else
                        {
                            shipRect.anchoredPosition = new Vector2 (shipRect.anchoredPosition.x, shipRect.anchoredPosition.y + 3.2f);
                            tgtDirect = -tgtDirect;
                        }
                    }
                }
            }
        }
    }

    public void power_On ()
    {
        hasSpec = true;
    }

    /// <summary>
    /// Recomputes the player formula from Start before screen scaling and the Down multipliers, so
    /// it does not read MAXSP or ACC.
    /// </summary>
    public int get_Speed() {
        return (int)((Self08_GameInformation.shipLV[ID] * 0.25f + basicSpeed * 10) * Self17_ItemeInformation.S_UPSpeedP);
    }

    public int get_ACC () {
        return (int)((Self08_GameInformation.shipLV[ID] * 0.5f + SP0 * 10) * Self17_ItemeInformation.S_UPAccP);
    }

    public void set_SP0()
    {
        // 0f + S_UPSP is just S_UPSP, so current speed is multiplied by it, and MAXSP still caps
        // later growth.
        speed *= 0f + Self17_ItemeInformation.S_UPSP;
    }

    public void set_SP()
    {
        // Multiplies current speed by EMPRO once per call.
        speed *= EMPRO;
    }
    public void set_SPMax()
    {
        // Each call multiplies the cap again, so repeated calls compound.
        MAXSP *= Self17_ItemeInformation.S_SlowTP;
    }

    /* 毀滅時的處理 */
    public void OnDestorted () {
        // Frees the shared drag slot if this ship held it, so another ship can be dragged; ships
        // tagged Player2 are excluded.
        if (G_IsDraging == gameObject && tag != "Player2")
            G_IsDraging = null;
    }

    /// <summary>
    /// Returns the angle of B as seen from A, in degrees from -180 to 180; B straight above A gives
    /// 90.
    /// </summary>
    private float PointRotation(Vector2 PointA, Vector2 PointB)
    {
        float xx = PointB.x - PointA.x;
        float yy = PointB.y - PointA.y;

        float angle = Mathf.Atan2(yy, xx);

        return angle / Mathf.PI * 180;
    }
}
