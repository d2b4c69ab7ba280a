// The host: plays Unity's part for the game. It registers the build list, builds each scene's
// objects in code (only those the scripts look up or are handed, with blank placeholder art) and
// makes the prefabs, named as the scripts parse them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    public static readonly string[] Scenes =
    {
        "S00_Start", "S00_Start_Preload", "S01_Start_Scene", "S02_Mission_Guide", "S02_Base",
        "S04_Ship_Seter", "S05_CombatMode", "S06_EndScene", "S03_RDCenter", "S07_Develope"
    };

    public const int ShipCount = 54, MarkCount = 70, ItemCount = 80, BlockSize = 36;

    /// <summary>The prefabs of this world (made with the opening scene, kept across loads).</summary>
    public static Prefabs P;

    /// <summary>A fresh world: the stand-in cleared, the game's statics back to their initial values, the build list registered.</summary>
    public static void Reset(string dataPath = null)
    {
        Engine.Reset();
        // The game keeps its state in statics; they go back to the values they had when the program started.
        initial ??= typeof(Self08_GameInformation).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();
        foreach (var (f, value) in initial) f.SetValue(null, Copy(value));
        if (dataPath != null) Application.persistentDataPath = dataPath;
        P = null;
        dataSetup = null;
        Engine.RegisterScene(Scenes[0], BuildOpening);
        Engine.RegisterScene(Scenes[1], BuildPreload);
        Engine.RegisterScene(Scenes[2], BuildStart);
        Engine.RegisterScene(Scenes[3], BuildMissionGuide);
        Engine.RegisterScene(Scenes[4], BuildBase);
        Engine.RegisterScene(Scenes[5], BuildShipSetter);
        Engine.RegisterScene(Scenes[6], BuildCombat);
        Engine.RegisterScene(Scenes[7], BuildEndScene);
        Engine.RegisterScene(Scenes[8], BuildRDCenter);
        Engine.RegisterScene(Scenes[9], BuildDevelope);
    }

    static List<(FieldInfo, object)> initial;
    static Action<Self03_Data> dataSetup;
    static object Copy(object v) => v is Array a ? a.Clone() : v;

    /// <summary>Starts the game as the player does: the opening scene, then frames until the start screen is up.</summary>
    public static bool Boot(string dataPath = null, Action<Self03_Data> setup = null)
    {
        Reset(dataPath);
        dataSetup = setup;
        Engine.LoadNow(Scenes[0]);
        bool up = Engine.StepUntil(() => Application.loadedLevel == 2, 1500);
        Engine.Step(3);
        return up;
    }

    /// <summary>Loads a scene through the game's own fade, as the player's scene buttons do: through
    /// next_Scene2, which also sets the equipped items' effects.</summary>
    public static void Go(string scene)
    {
        Self08_GameInformation.Data.GetComponent<Con02_Scene_Switch>().next_Scene2(scene);
        Engine.StepUntil(() => Application.loadedLevelName == scene, 500);
        Engine.Step(2);
    }

    // ---- building helpers ----

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var go = new GameObject(name);
        var rt = (RectTransform)go.transform;
        rt.sizeDelta = new Vector2(w, h);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        rt.anchoredPosition = new Vector2(x, y);
        return go;
    }

    public static T With<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static GameObject Label(string name, GameObject parent, string text = "")
    {
        var go = Obj(name, parent);
        go.With<Text>(t => t.text = text);
        return go;
    }

    public static GameObject Inactive(this GameObject go) { go.SetActive(false); return go; }
    public static GameObject Tagged(this GameObject go, string tag) { go.tag = tag; return go; }
    public static Texture Tex(string name) => new Texture2D(64, 64) { name = name };
    static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);
    static GameObject Canvas(string name = "Canvas") => Obj(name, null, 0, 0, Screen.width, Screen.height);

    /// <summary>The scene's message line (UI_SetText on a Text).</summary>
    static GameObject MessageLine(GameObject parent)
    {
        var go = Label("Message", parent);
        go.With<UI_SetText>();
        return go;
    }

    /// <summary>"name: text" of every active Text of the scene, as the player reads them.</summary>
    public static IEnumerable<string> ActiveTexts()
        => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null).Select(g => g.name + ": " + g.GetComponent<Text>().text);

    /// <summary>The text of an active object found by name, as the player reads it.</summary>
    public static string TextOf(string name) => GameObject.Find(name)?.GetComponent<Text>()?.text;

    // ---- scene 0: the opening ----

    static void BuildOpening()
    {
        P ??= new Prefabs();
        var data = Obj("Data");
        data.With<Self03_Data>(d =>
        {
            d.version = "1.0";
            d.debug = 0;
            d.payVersion = false;
            P.Fill(d);
            dataSetup?.Invoke(d);
        });
        data.With<Self08_GameInformation>();
        var bgm = Enumerable.Range(0, 4).Select(_ => data.With<AudioSource>()).ToArray();
        data.With<Con02_Scene_Switch>(s => { s.BGM = bgm; s.fadeGap = 2f; s.fadeText = Tex("fade"); });
        data.With<Connect02_GameConnect>(c =>
        {
            c.winSet = Enumerable.Range(0, 7).Select(i => new Texture2D(64, 64) { name = "win" + i }).ToArray();
            c.lossSet = Enumerable.Range(0, 7).Select(i => new Texture2D(64, 64) { name = "loss" + i }).ToArray();
        });
        data.With<AdBanner>(a => a.unitId = "banner-unit");
        data.With<AdInterstitial>(a => a.unitId = "interstitial-unit");
        data.With<NetworkView>();
        for (int i = 0; i < 4; i++) Obj("Click" + i, data).Inactive();

        var canvas = Canvas();
        Obj("RealButton", canvas, 0, 0, BlockSize, BlockSize);
        Obj("Opening", canvas).With<Scene00_Start_Preload>();
        // One instance of each ship, so that Con01_Ship fills the ship tables at level 0.
        foreach (var ship in P.Ships) UnityEngine.Object.Instantiate(ship).transform.SetParent(canvas.transform, false);
    }

    // ---- scene 1: the preload ----

    static void BuildPreload()
    {
        var canvas = Canvas();
        var bar = Obj("LoadingBar", canvas);
        var slider = bar.With<Slider>();
        bar.With<UI01_Slider>(u => u.slider = slider);
        Obj("Preload", canvas).With<Senen02_Preload>();
        Obj("Even", canvas).With<Common11_Even>();
    }

    // ---- scene 2: the start screen ----

    static void BuildStart()
    {
        var canvas = Canvas();
        MessageLine(canvas);
        var hidden = new List<GameObject>();
        GameObject Shower(string name, Action<UI_Shower> set, bool raw = false)
        {
            var go = Obj(name, canvas);
            if (raw) go.With<RawImage>(); else go.With<Text>();
            go.With(set);
            return go;
        }
        // The start screen's labels are hidden until the commander is known (Self11_DisClicked.Hider).
        var main = Obj("Main", canvas).Inactive();
        hidden.Add(main);
        Shower("Shower_Name", s => s.name = true).transform.SetParent(main.transform, false);
        Shower("Shower_Level", s => s.lv = true).transform.SetParent(main.transform, false);
        Shower("Shower_CoinN", s => s.n = true).transform.SetParent(main.transform, false);
        Shower("Shower_Ladder", s => s.n2 = true).transform.SetParent(main.transform, false);
        Shower("Shower_Coins", s => s.s = true).transform.SetParent(main.transform, false);
        Shower("Shower_MarkA", s => s.markA = true, true).transform.SetParent(main.transform, false);
        Shower("Shower_MarkB", s => s.markB = true, true).transform.SetParent(main.transform, false);
        Shower("Shower_Version", s => s.version = true).transform.SetParent(main.transform, false);
        var exp = Shower("Shower_Exp", s => s.exp = true);
        exp.transform.SetParent(main.transform, false);
        for (int i = 1; i <= 20; i++) Obj(i.ToString(), exp).Inactive();
        Label("Log", main).With<UI_Log>();
        Obj("TeamMarkA", main).With<RawImage>().gameObject.With<UI_TeamMarler>(t => t.isA = true);
        Obj("TeamMarkB", main).With<RawImage>().gameObject.With<UI_TeamMarler>();
        Label("Title", main, "START").With<UI_ECC>(e => { e.Cinfo = "開始"; e.reduce = 2; });
        var tutorial = Obj("Tutorial", main);
        tutorial.With<RawImage>(r => r.texture = Tex("tutorial_en"));
        tutorial.With<UI_Toturial>(t => t.ch = Tex("tutorial_ch"));
        Obj("NextScene", main).With<Scene01_Start_Scene>();

        var language = Obj("Language", canvas).Inactive();
        var nameSet = Obj("NameSet", canvas).Inactive();
        var field = Obj("NameField", nameSet);
        field.With<InputField>();
        field.With<UI07_InputDetect>();
        Obj("Disclicked", canvas).With<Self11_DisClicked>(d =>
        {
            d.Hider = hidden.ToArray();
            d.idEnter = language;
            d.butSet = nameSet;
        });
    }
}
