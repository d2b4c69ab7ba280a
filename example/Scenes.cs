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
        var mis = Obj(name, page, x, y).Tagged(tag).Inactive();
        var ui = Obj("UI", mis).Tagged("UI");
        Obj("Type", ui).With<RawImage>();
        Obj("Star", ui).With<RawImage>();
        Label("Text", ui);
        Obj("Marker", mis).Inactive();
        return mis.With(set);
    }

    static readonly Vector2[] Fleet1 = { new Vector2(1, 6), new Vector2(4, 7), new Vector2(7, 6), new Vector2(2, 3) };

    static void BuildMissionGuide()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        GameObject Page(string name, GameObject parent) => Obj(name, parent).Inactive();
        var maps = new[] { Page("CHAPTER 1", canvas), Page("CHAPTER 2", canvas), Page("CHAPTER 3", canvas) };
        var ctrlers = new[] { Page("0", canvas), Page("10", canvas), Page("20", canvas) };
        var tutorial = Page("Tutorial", canvas);
        foreach (var c in ctrlers.Append(tutorial)) c.With<Self13_MissionController>();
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
            m.attackMode = true; m.pvcMode = 5; m.AIRank = 1; m.msupport = 20; m.esupport = 30; m.portNum = 0; m.enemyLimit = 3;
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
            m.infinityMode = true; m.pvcMode = 8; m.AIRank = 3; m.msupport = 25;
            m.wShip = new[] { 0 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 };
        });
        Mission(ctrlers[1], "12_Lost", 420, 128, "Com", m => { m.retreatMode = true; m.msupport = 20; m.wShip = new[] { 0 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 }; });
        Mission(ctrlers[2], "20_Finale", 320, 192, "Core", m => { m.normalMode = true; m.titanMode = true; m.msupport = 30; m.wShip = new[] { 3 }; m.wPos = new[] { new Vector2(4, 6) }; m.wNum = new[] { 1 }; });

        GameObject Info(string name) => Label(name, canvas);
        Obj("Map", canvas).With<Self12_MapController>(m =>
        {
            m.mapName = Info("MapName").GetComponent<Text>();
            m.home = Obj("Home", canvas).Inactive();
            m.battle = Obj("Battle", canvas).Inactive();
            m.allType = Enumerable.Range(0, 7).Select(i => Tex("type" + i)).ToArray();
            m.misMap = maps;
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

    static void BuildBase()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        var tag = Obj("MarkButton", null, 0, 0, 54, 54);
        Obj("Name", tag).With<RawImage>();
        Obj("Frame", tag).Tagged("Button").With<Button>();
        Obj("SLT", tag).Inactive();
        Engine.MakePrefab(tag);
        var sliderGo = Obj("Volume", canvas);
        var slider = sliderGo.With<Slider>();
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
            m.G_EC = new[] { Tog("English"), Tog("Chinese") };
        });
    }
    static void BuildShipSetter() { }
    static void BuildCombat() { }
    static void BuildEndScene() { }
    static void BuildRDCenter() { }
    static void BuildDevelope() { }
}
