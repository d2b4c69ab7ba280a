// The host's builders for the game's later scenes (mission map, settings, fleet setup, battle,
// report, item lab, ship development).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>A mission "ID_title" on the map, with its "UI" child (Type, Star, Text) and a selection marker.</summary>
    public static Self14_MissionData Mission(GameObject page, string name, float x, float y, string tag, System.Action<Self14_MissionData> set)
    {
        // The mission object starts inactive and carries the given tag. Mission returns the
        // Self14_MissionData that With(set) adds and configures.
        var mis = Obj(name, page, x, y).Tagged(tag).Inactive();
        var ui = Obj("UI", mis).Tagged("UI");
        Obj("Type", ui).With<RawImage>();
        Obj("Star", ui).With<RawImage>();
        Label("Text", ui);
        Obj("Marker", mis).Inactive();
        return mis.With(set);
    }

    /// <summary>
    /// This one array is shared by reference: "5_Harbor" gets this very object as wPos, so changing
    /// one of its elements there changes Fleet1 too.
    /// </summary>
    static readonly Vector2[] Fleet1 = { new Vector2(1, 6), new Vector2(4, 7), new Vector2(7, 6), new Vector2(2, 3) };

    /// <summary>
    /// Builds the map scene from three chapter pages, three controller pages that hold the
    /// missions, a tutorial page, and a Self12_MapController that ties them together. Missions sit
    /// under the controller page named for their ID range: 5 to 9 under "0", 10 to 12 under "10",
    /// and 20 under "20".
    /// </summary>
    static void BuildMissionGuide()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        GameObject Page(string name, GameObject parent) => Obj(name, parent).Inactive();
        var maps = new[] { Page("CHAPTER 1", canvas), Page("CHAPTER 2", canvas), Page("CHAPTER 3", canvas) };
        var ctrlers = new[] { Page("0", canvas), Page("10", canvas), Page("20", canvas) };
        var tutorial = Page("Tutorial", canvas);
        // Append adds the tutorial page to the loop, so it gets a Self13_MissionController just
        // like the chapter controllers.
        foreach (var c in ctrlers.Append(tutorial)) c.With<Self13_MissionController>();
        // In every mission here, wShip, wPos and wNum line up index by index, such as three
        // entries each for "7_Assault".
        Mission(tutorial, "1_Training", 100, 100, "Core", m => { m.normalMode = true; m.pvcMode = 2; m.wShip = new[] { 0 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 }; m.msupport = 10; m.AIRank = 1; });
        Mission(tutorial, "2_Practice", 200, 100, "Core", m => { m.normalMode = true; m.pvcMode = 2; m.wShip = new[] { 0, 0 }; m.wPos = new[] { new Vector2(2, 6), new Vector2(6, 6) }; m.wNum = new[] { 1, 1 }; m.msupport = 12; m.AIRank = 1; });
        Mission(ctrlers[0], "5_Harbor", 320, 64, "Core", m =>
        {
            m.normalMode = true; m.pvcMode = 4; m.AIRank = 2; m.fleetRank = 2; m.msupport = 20; m.autoRewards = true;
            m.air = true; m.sub = true; m.minfo = "OPEN SEA";
            m.wShip = new[] { 0, 1, 0, 2 }; m.wPos = Fleet1; m.wNum = new[] { 1, 1, 2, 3 };
        });
        Mission(ctrlers[0], "6_Bastion", 420, 64, "Body", m =>
        {
            m.baseMode = true; m.pvcMode = 3; m.AIRank = 1; m.msupport = 20; m.portNum = 0;
            m.wShip = new[] { 0, 1 }; m.wPos = new[] { new Vector2(2, 6), new Vector2(6, 6) }; m.wNum = new[] { 1, 2 };
        });
        Mission(ctrlers[0], "7_Assault", 520, 64, "Com", m =>
        {
            m.attackMode = true; m.pvcMode = 5; m.AIRank = 1; m.msupport = 20; m.esupport = 11; m.portNum = 0; m.enemyLimit = 3;
            m.wShip = new[] { 0, 1, 0 }; m.wPos = new[] { new Vector2(1, 6), new Vector2(4, 7), new Vector2(7, 6) }; m.wNum = new[] { 1, 1, 1 };
        });
        Mission(ctrlers[0], "8_Escape", 620, 64, "CD", m =>
        {
            m.retreatMode = true; m.pvcMode = 6; m.AIRank = 1; m.msupport = 20; m.enemyLimit = 3;
            m.wShip = new[] { 0, 1 }; m.wPos = new[] { new Vector2(2, 6), new Vector2(6, 6) }; m.wNum = new[] { 1, 1 };
        });
        Mission(ctrlers[0], "9_Target", 720, 64, "UI", m =>
        {
            m.targetMode = true; m.pvcMode = 7; m.AIRank = 1; m.msupport = 20; m.portNum = 0; m.portPlace = 0; m.enemyLimit = 2;
            m.wShip = new[] { 0, 1 }; m.wPos = new[] { new Vector2(2, 6), new Vector2(6, 6) }; m.wNum = new[] { 1, 1 };
        });
        Mission(ctrlers[1], "10_Endless", 320, 128, "Com", m =>
        {
            m.infinityMode = true; m.pvcMode = 8; m.AIRank = 3; m.msupport = 25; m.mRewards = 0;
            m.wShip = new[] { 0 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 };
        });
        Mission(ctrlers[1], "11_Range", 370, 128, "Core", m =>
        {
            m.normalMode = true; m.pvcMode = 2; m.msupport = 20; m.carrier = true;
            m.wShip = new[] { 6, 6, 5 }; m.wPos = new[] { new Vector2(1, 7), new Vector2(4, 4), new Vector2(7, 6) }; m.wNum = new[] { 1, 1, 1 };
        });
        // "12_Lost" and "20_Finale" set no pvcMode or AIRank, so they keep whatever
        // Self14_MissionData starts with.
        Mission(ctrlers[1], "12_Lost", 420, 128, "Com", m => { m.retreatMode = true; m.msupport = 20; m.wShip = new[] { 0 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 }; });
        Mission(ctrlers[2], "20_Finale", 320, 192, "Core", m => { m.normalMode = true; m.titanMode = true; m.msupport = 30; m.wShip = new[] { 3 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 }; });

        // Info makes a label on the canvas. The panel fields take the label object itself, while
        // mapName takes its Text component.
        GameObject Info(string name) => Label(name, canvas);
        Obj("Map", canvas).With<Self12_MapController>(m =>
        {
            m.mapName = Info("MapName").GetComponent<Text>();
            m.home = Obj("Home", canvas).Inactive();
            m.battle = Obj("Battle", canvas).Inactive();
            // Seven mission-type textures, named type0 to type6.
            m.allType = Enumerable.Range(0, 7).Select(i => Tex("type" + i)).ToArray();
            m.misMap = maps;
            // One caption per chapter; misMap and misCtrler also get three entries each, in
            // chapter order.
            m.cName = new[] { "第一章", "第二章", "第三章" };
            m.touBut = Obj("TutorialButton", canvas).Inactive();
            m.touCtrler = tutorial;
            m.misCtrler = ctrlers;
            m.type = Obj("MissionType", canvas);
            m.type.With<RawImage>();
            m.finishButton = Obj("Next", canvas).Inactive();
            m.namePanel = Info("MisName"); m.enemyPanel = Info("MisEnemy"); m.infoPanel = Info("MisInfo");
            m.objectInfo = Info("Objective"); m.dangerInfo = Info("Danger"); m.supportInfo = Info("Support");
            m.waveInfo = Info("Waves"); m.scoutInfo = Info("Scout"); m.SRInfo = Info("Time"); m.RWSInfo = Info("Rewards");
            m.ClearInfo = Info("Clear");
            m.TouralBut = Obj("TouralBut", canvas);
            m.MissionBut = Obj("MissionBut", canvas);
        });
    }

    /// <summary>
    /// Builds the settings scene. A mark button prefab and a Common14_MarkPuter receive the volume
    /// slider, two mark images with their lights, and the two language toggles.
    /// </summary>
    static void BuildBase()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        // The "MarkButton" is built without a parent and passed through Engine.MakePrefab, then
        // given to the mark puter as tagButton.
        var tag = Obj("MarkButton", null, 0, 0, 54, 54);
        Obj("Name", tag).With<RawImage>();
        Obj("Frame", tag).Tagged("Button").With<Button>();
        Obj("SLT", tag).Inactive();
        Engine.MakePrefab(tag);
        var sliderGo = Obj("Volume", canvas);
        // With<Slider> returns the added component, so slider is the Slider itself, not its
        // GameObject.
        var slider = sliderGo.With<Slider>();
        // Raw and Tog each add a RawImage or a Toggle to a new canvas child and return that
        // object.
        GameObject Raw(string n) { var g = Obj(n, canvas); g.With<RawImage>(); return g; }
        GameObject Tog(string n) { var g = Obj(n, canvas); g.With<Toggle>(); return g; }
        var puter = Obj("Common14", canvas);
        Obj("MarkList", puter, 0, 0, 350, 54).Tagged("UI");
        puter.With<Common14_MarkPuter>(m =>
        {
            m.slider = slider;
            m.tagButton = tag;
            m.shipPlace = Obj("ShipPlace", canvas);
            m.G_IT = new[] { Raw("MarkA"), Raw("MarkB") };
            m.G_ITC = new[] { Raw("MarkAC"), Raw("MarkBC") };
            m.G_LTC = new[] { Obj("LightA", canvas).Inactive(), Obj("LightB", canvas).Inactive() };
            // Index 0 is the "English" toggle and index 1 the "Chinese" one.
            m.G_EC = new[] { Tog("English"), Tog("Chinese") };
        });
    }
    /// <summary>The setup board's lower-left corner on the screen; the board is 10 x 36 units square.</summary>
    public static readonly Vector2 SetupBoard = new Vector2(200, 180);

    /// <summary>
    /// Builds fleet setup from the placement board, the hangar in fleet-picking mode, the weapon
    /// detail panel, a drag controller and the cost counter.
    /// </summary>
    static void BuildShipSetter()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        // The board's children are laid out from its lower-left corner, while the board reads its
        // own position as its centre: its holder sits half a board down and left to join the two.
        var holder = Obj("BoardHolder", canvas, -180, -180);
        // The "Block" prefab goes to Self00_BoardInitial as blockType.
        var block = Obj("Block", null, 0, 0, BlockSize, BlockSize);
        block.With<Image>();
        Obj("Fixed", block).Inactive();
        Engine.MakePrefab(block);
        // Inside a holder at (-180, -180), a board placed at SetupBoard + 180 lands with its
        // lower-left corner on SetupBoard. For example, (200, 180) becomes (380, 360) in the
        // holder and back to (200, 180) on the canvas.
        var board = Obj("BoardPanel", holder, SetupBoard.x + 180, SetupBoard.y + 180, 360, 360);
        ((RectTransform)board.transform).pivot = Vector2.zero;
        // With pivot zero the board's origin is its lower-left corner. A box centred there would
        // cover only a quarter of the board, so it is offset by half the board, 180, to cover the
        // whole 360 square.
        board.With<BoxCollider2D>(b => { b.size = new Vector2(360, 360); b.offset = new Vector2(180, 180); });
        board.With<Self00_BoardInitial>(b => { b.blockType = block; b.butBack = Obj("Back", canvas).Inactive(); });
        Obj("PlacePanel", canvas, -520, 0);
        Obj("ShipSet", canvas);
        // Mode 1 is the hangar's fleet-picking mode. The weapon panels it makes are reused by the
        // detail panel and by "InforPanel" below, and both Self04_InfoPanel components hold the
        // same array.
        var hangar = Hangar("TagInfo", canvas, 1);
        var panels = hangar.GetComponent<Self04_InfoPanel>().weaponPanel;
        DetailPanel(canvas, panels);
        Obj("InforPanel", canvas).With<Self04_InfoPanel>(p => p.weaponPanel = panels);
        var drag = Obj("DragController", canvas);
        // Both drag scripts run in controller mode on this one object.
        drag.With<Con00_DragShape>(c => c.controllerMode = true);
        drag.With<UI00_Ship_Button>(u => u.controllerMode = true);
        // This replaces the inactive "Controller" that Hangar assigned.
        hangar.GetComponent<Common09_buttonPuter>().controller = drag; // auto placement creates through it
        var cost = Label("Cost_Text", canvas);
        // The finish button starts hidden while the auto button shows.
        cost.With<UI04_Cost_Count>(c => { c.BFinish = Obj("Finish", canvas).Inactive(); c.BAuto = Obj("Auto", canvas); });
    }

    /// <summary>The list button of the hangar and item screens.</summary>
    static GameObject ListButton(string name, bool item)
    {
        // Every flag child starts inactive; only the labels and the "Press" button show.
        var b = Obj(name, null, 0, 0, 200, 36);
        Label("Name", b); Label("ShowC", b); Label("ShowL", b); Label("SUPPLY", b);
        Obj("LV", b).Inactive(); Obj("LO", b).Inactive(); Obj("SLT", b).Inactive(); Obj("X", b).Inactive();
        Obj("Press", b).Tagged("Button").With<Button>();
        Obj("Image", b).Tagged("Image").Inactive();
        // Item buttons get a "Holder" child tagged "CD", while ship buttons instead carry
        // UI00_Ship_Button on the root.
        if (item) Obj("Holder", b).Tagged("CD");
        else b.With<UI00_Ship_Button>();
        return Engine.MakePrefab(b);
    }

    /// <summary>An upgrade panel: mask ("Com"), selection light ("CD") and the button.</summary>
    static GameObject UpgradePanel(string name, GameObject parent, bool withMask = true)
    {
        // Mask and Light start hidden; both callers keep the default and get the mask.
        var up = Obj(name, parent);
        if (withMask) Obj("Mask", up).Tagged("Com").Inactive();
        Obj("Light", up).Tagged("CD").Inactive();
        Obj("Button", up).Tagged("Button").With<Button>();
        return up;
    }

    /// <summary>The hangar (Common09_buttonPuter) with its info panel; mode 0 develops, mode 1 picks the fleet.</summary>
    static GameObject Hangar(string name, GameObject canvas, int mode)
    {
        // Only the "List" child sits under the hangar object; the equip slots, weapon buttons and
        // info labels go on the canvas.
        var go = Obj(name, canvas);
        Obj("List", go, 0, 0, 200, 252).Tagged("UI");
        GameObject T(string n) => Label(n, canvas);
        var equip = Enumerable.Range(0, 3).Select(i =>
        {
            var e = Obj("Equip" + i, canvas);
            Obj("B", e).With<Button>(); Obj("E", e).Inactive(); Label("N", e);
            return e;
        }).ToArray();
        var panels = Enumerable.Range(0, 5).Select(i =>
        {
            // Five weapon buttons stack 40 units apart going down from y 600, so Weapon4 sits at y
            // 440. Each has a box collider the size of the button.
            var w = Obj("Weapon" + i, canvas, 1000, 600 - i * 40, 120, 36);
            Label("Caption", w);
            w.With<UI_Button>();
            w.With<BoxCollider2D>(b => b.size = new Vector2(120, 36));
            return w;
        }).ToArray();
        // The Self04_InfoPanel and the Common09_buttonPuter share this object, and callers read
        // weaponPanel back from it.
        go.With<Self04_InfoPanel>(p => p.weaponPanel = panels);
        go.With<Common09_buttonPuter>(c =>
        {
            c.mode = mode;
            c.equip = equip;
            c.lightB = Obj("LightB", canvas).Inactive(); c.lightF = Obj("LightF", canvas).Inactive();
            // The controller starts as an inactive object; BuildShipSetter overwrites it with its
            // drag controller.
            c.controller = Obj("Controller", canvas).Inactive();
            c.shower = T("CostShower");
            c.upgrade = UpgradePanel("Upgrade", canvas);
            c.tagButton = ListButton("ShipButton", false);
            c.shipPlace = Obj("ShipPlace", canvas);
            c.G_COINS = T("Coins"); c.G_NAME = T("ShipName"); c.G_LV = T("ShipLV"); c.G_SR = T("ShipSupply");
            c.G_AR = T("ShipArmor"); c.G_SP = T("ShipSpeed"); c.G_ACC = T("ShipAcc");
        });
        return go;
    }

    /// <summary>The weapon detail panel that the weapon buttons open (Self05_DetailPanel).</summary>
    static void DetailPanel(GameObject canvas, GameObject[] weaponPanels)
    {
        var detail = Obj("DetailPanel", canvas, 1000, 300, 240, 200);
        var sample = Obj("Sample", detail);
        Obj("Frame", sample).Tagged("UI");
        detail.With<Self05_DetailPanel>(d =>
        {
            d.samplePanel = sample;
            // L returns the label's Text component, not the label object.
            Text L(string n) => Label(n, detail).GetComponent<Text>();
            d.nameText = L("WName"); d.detailText = L("WKind"); d.damegeText = L("WDamage"); d.stableText = L("WStable");
            d.timesText = L("WTimes"); d.coolText = L("WCool"); d.explodeText = L("WRange");
            d.XPanel = Enumerable.Range(0, 5).Select(i => Obj("X" + i, detail)).ToArray();
            d.VH_DRANGE = L("CapStable"); d.DMG_AR = L("CapDamage"); d.COOL_HP = L("CapCool");
        });
        // Every weapon button opens this one detail panel; only the first button runs in
        // controller mode.
        for (int i = 0; i < weaponPanels.Length; i++)
        {
            // k copies i because a for loop keeps one i across all passes. A lambda that ran later
            // would see the final i, which equals weaponPanels.Length, so no button would get
            // controller mode.
            int k = i;
            weaponPanels[i].With<UI06_Buttontoucher>(b => { b.controllerMode = k == 0; b.Shower = detail; });
        }
    }
    /// <summary>The battle boards' centres on the screen: yours on the left, the enemy's on the right.</summary>
    public static readonly Vector2 BoardS = new Vector2(320, 360), BoardC = new Vector2(960, 360);

    /// <summary>A battle board: its ships stand in a container whose origin is the board's lower-left corner.</summary>
    static GameObject Board(string name, string set, GameObject canvas, Vector2 at, bool server, string side)
    {
        // The board is centred on "at" and tagged with its side, "Player1" or "Player2".
        var board = Obj(name, canvas, at.x, at.y, 360, 360).Tagged(side);
        board.With<BoxCollider2D>(b => b.size = new Vector2(360, 360));
        // The ships container at (-180, -180) puts its origin on the lower-left corner of the 360
        // board.
        var ships = Obj("Ships" + (server ? "S" : "C"), board, -180, -180).Tagged(side);
        // The "SetS" or "SetC" object is a sibling on the canvas, not a child of the board, and
        // has the board's place, size and collider.
        Obj(set, canvas, at.x, at.y, 360, 360).With<BoxCollider2D>(b => b.size = new Vector2(360, 360));
        GameObject Warning(string n) { var w = Obj(n, board).Inactive(); w.With<RawImage>(); return w; }
        board.With<Self05_GameBoard>(g =>
        {
            // serverSide is true only for the left-hand BoardS.
            g.serverSide = server;
            g.shower = Label("Shower" + name, canvas).GetComponent<Text>();
            g.warningU = Warning("WarningU"); g.warningD = Warning("WarningD");
            g.wtU = Tex("wtU"); g.wtD = Tex("wtD"); g.dtU = Tex("dtU"); g.dtD = Tex("dtD");
            g.ATmark = Obj("TargetMark" + name, canvas).Inactive();
            g.blockType = Obj("Block" + name, board).Inactive();
            g.shipSet = ships;
            g.frame = Obj("Frame" + name, board).Inactive();
            g.frameE = Obj("FrameE" + name, board).Inactive();
        });
        return board;
    }

    static void BuildCombat()
    {
        var canvas = Canvas();
        foreach (var n in new[] { "Canvas+2", "Canvas-1", "Canvas+3", "Canvas+5", "SetQ" }) Canvas(n);
        MessageLine(canvas);
        // The left board is the server side tagged "Player1"; the right board is tagged "Player2",
        // the same tag every enemy hull carries.
        Board("BoardS", "SetS", canvas, BoardS, true, "Player1");
        Board("BoardC", "SetC", canvas, BoardC, false, "Player2");
        Obj("DragEven", canvas).With<Const00_DrageEven>(c => c.controller = true);
        GameObject Panel(string n) { var p = Obj(n, canvas).Inactive(); p.With<RawImage>(); return p; }
        var win = Panel("WinPanel");
        win.With<UI_AnimationEven>();
        var line = Obj("HorizonLine", canvas);
        line.With<Animator>();
        Label("Counter", canvas).With<UI_StartCounter>(u =>
        {
            u.teach = new[] { Obj("Teach0", canvas).Inactive(), Obj("Teach1", canvas).Inactive() };
            u.horizionLine = line;
            u.backGround = Obj("Background", canvas);
            u.winP = win; u.lossP = Panel("LossPanel"); u.lightP = Obj("Light1", canvas).Inactive(); u.light2P = Obj("Light2", canvas).Inactive();
        });
        Obj("Clock", canvas).With<UI_Clock>(c => { c.shower = Label("ClockText", canvas).Inactive(); c.showerIF = Obj("ClockInfinity", canvas).Inactive(); });
        var mega = Obj("BossBar", canvas);
        mega.With<Self18_HealthPointMega>(m =>
        {
            m.HPColor = Obj("BossFill", mega, 0, 0, 300, 20).With<Image>();
            m.HPText = Label("BossText", mega).GetComponent<Text>();
        });
        Label("NameLeft", canvas).With<UI_SetNameText>(n => n.isLeft = true);
        Label("NameRight", canvas).With<UI_SetNameText>();
        // Each tuple gives a mark's name, whether it belongs to the enemy, and whether it is mark
        // A. This gives A and B marks for both sides.
        foreach (var (n, enemy, a) in new[] { ("MarkA", false, true), ("MarkB", false, false), ("EnemyMarkA", true, true), ("EnemyMarkB", true, false) })
        {
            var m = Obj(n, canvas);
            m.With<RawImage>();
            m.With<UI_TeamMarler>(t => { t.isEnemy = enemy; t.isA = a; });
        }
    }
    /// <summary>
    /// Builds the report scene: a Self16_Report with its result labels, thirteen reward textures
    /// and six reward boxes.
    /// </summary>
    static void BuildEndScene()
    {
        var canvas = Canvas();
        GameObject T(string n) => Label(n, canvas);
        var type = Obj("MissionType", canvas);
        Obj("Report", canvas).With<Self16_Report>(r =>
        {
            r.TFP = Obj("TheEnd", canvas).Inactive();
            // ShowTyper gets the RawImage component that With adds to the "MissionType" object.
            r.ShowTyper = type.With<RawImage>();
            // Thirteen textures, named reward0 to reward12.
            r.rewardText = Enumerable.Range(0, 13).Select(i => Tex("reward" + i)).ToArray();
            r.reportB = T("ReportTitle"); r.enemyDB = T("Kills"); r.DRB = T("Left"); r.aircraftDB = T("Aircraft");
            r.taitanDB = T("TitanKills"); r.hitB = T("Hits"); r.lostB = T("Lost"); r.actionB = T("Actions"); r.powerB = T("Experience");
            r.timeB = T("TimeSpent"); r.SCB = T("Score"); r.basicRB = T("Pay"); r.bonusRB = T("Bonus"); r.rankBB = T("RankBonus");
            r.DBB = T("KillBonus"); r.TDBB = T("TitanBonus"); r.supBB = T("SupportBonus"); r.VEB = T("Repair"); r.VLB = T("Losses");
            r.TRB = T("Total"); r.NCB = T("CoinsBefore"); r.TCB = T("CoinsAfter");
            r.rank = T("Rank");
            // Each of the six boxes has its children told apart by tag: the image is "Core", the
            // caption "CD", and the hidden "Special" marker "UI".
            r.rewardBox = Enumerable.Range(0, 6).Select(i =>
            {
                var box = Obj("Reward" + i, canvas);
                Obj("Image", box).Tagged("Core").With<RawImage>();
                Label("Caption", box).Tagged("CD");
                Obj("Special", box).Tagged("UI").Inactive();
                return box;
            }).ToArray();
        });
    }
    /// <summary>
    /// Builds the item lab around a Common13_buttonPuter, laid out like the hangar but listing
    /// items through item-style list buttons.
    /// </summary>
    static void BuildRDCenter()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        Obj("QD", canvas).With<Toggle>();
        Obj("Confirm", canvas).Inactive(); // the dialog that buy_This(GameObject) opens; its "yes" calls buy_This()
        var go = Obj("Common13", canvas);
        Obj("List", go, 0, 0, 200, 252).Tagged("UI");
        GameObject T(string n) => Label(n, canvas);
        // The three slots and the three slot texts below line up by index: Slot0 goes with
        // SlotText0.
        var slots = Enumerable.Range(0, 3).Select(i => Obj("Slot" + i, canvas)).ToArray();
        var equipment = Obj("Equipment", canvas);
        Obj("Light", equipment).Tagged("CD").Inactive();
        Obj("Button", equipment).Tagged("Button").With<Button>();
        go.With<Common13_buttonPuter>(c =>
        {
            c.lightB = Obj("LightB", canvas).Inactive(); c.lightF = Obj("LightF", canvas).Inactive();
            c.controller = Obj("Controller", canvas).Inactive();
            c.shower = T("CostShower");
            c.upgrade = UpgradePanel("Upgrade", canvas);
            c.equipment = equipment;
            c.getOut = Obj("GetOut", canvas).Inactive();
            c.tagButton = ListButton("ItemButton", true);
            c.shipPlace = Obj("ItemPlace", canvas);
            c.G_COINS = T("Coins"); c.G_NAME = T("ItemName"); c.G_LV = T("ItemLV"); c.G_SR = T("ItemValue"); c.G_INF = T("ItemInfo");
            c.G_IT = slots;
            c.T_IT = Enumerable.Range(0, 3).Select(i => Label("SlotText" + i, canvas).GetComponent<Text>()).ToArray();
        });
    }

    /// <summary>
    /// Builds ship development: the hangar in mode 0 with the detail panel over its weapon buttons.
    /// Unlike fleet setup there is no board, no drag controller and no separate info panel.
    /// </summary>
    static void BuildDevelope()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        Obj("QD", canvas).With<Toggle>();
        Obj("Confirm", canvas).Inactive(); // the dialog that buy_This(GameObject) opens; its "yes" calls buy_This()
        var hangar = Hangar("Common09", canvas, 0);
        DetailPanel(canvas, hangar.GetComponent<Self04_InfoPanel>().weaponPanel);
    }
}
