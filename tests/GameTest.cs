using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays in a fresh world through the host, with its saved data in its own folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "naval-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest() { Debug.Echo = false; UnityEngine.Random.InitState(1); }

    public void Dispose()
    {
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }

    /// <summary>Starts the game and plays through the opening and the preload to the start screen.</summary>
    protected void Boot(Action<Self03_Data> setup = null) => Assert.True(Host.Boot(Dir, setup));

    /// <summary>Boots with a commander already named, so the start screen shows its labels.</summary>
    protected void BootNamed(string name = "Nelson")
    {
        Boot();
        Obj("Disclicked").GetComponent<Self11_DisClicked>().showID(true);
        Obj("NameField").GetComponent<InputField>().text = name;
        Obj("NameField").GetComponent<UI07_InputDetect>().detect(Obj("Disclicked"));
        Engine.Step(2);
    }

    /// <summary>Presses the mouse at a point and holds it for a frame.</summary>
    protected static void Press(Vector2 at) { Input.mousePosition = at; Input.Press(KeyCode.Mouse0); Engine.Step(); }

    /// <summary>Moves the held mouse to a point over a few frames.</summary>
    protected static void MoveTo(Vector2 to, int frames = 4)
    {
        Vector2 from = Input.mousePosition;
        for (int i = 1; i <= frames; i++) { Input.mousePosition = from + (to - from) * (i / (float)frames); Engine.Step(); }
    }

    /// <summary>Releases the mouse where it is.</summary>
    protected static void Release() { Input.Release(KeyCode.Mouse0); Engine.Step(); }

    protected static void Drag(Vector2 from, Vector2 to) { Press(from); MoveTo(to); Release(); }

    /// <summary>Chooses a mission on the map as the player does, then goes on to its next scene.</summary>
    protected static void ChooseMission(string mission)
    {
        Host.Go("S02_Mission_Guide");
        var map = Self08_GameInformation.MapCtrler;
        for (int i = 0; i < 3 && !Obj(mission).activeInHierarchy; i++) { map.changeMap(false); Engine.Step(); }
        Engine.Step();
        Obj(mission).GetComponent<Self14_MissionData>().prepare_Battle();
        map.deport();
        Host.Go(Self08_GameInformation.NextScene);
    }

    /// <summary>Chooses a mission, fills the fleet with ship 0 (two cannons, supply 1) up to the mission's supply, saves it and enters the battle.</summary>
    protected void EnterBattle(string mission, int stage = 9, int[] items = null)
    {
        UnityEngine.Random.InitState(7);
        BootNamed();
        Self08_GameInformation.StageLevel = stage;
        Self08_GameInformation.shipLV[6] = -1;
        Self08_GameInformation.shipLV[53] = -1;
        if (items != null) { Self08_GameInformation.Item = items; foreach (int i in items) if (i >= 0) Self08_GameInformation.itemLV[i] = 0; }
        ChooseMission(mission);
        Find<Common09_buttonPuter>().random_Set();
        Engine.Step();
        Obj("BoardPanel").GetComponent<Self00_BoardInitial>().save_Board();
        Host.Go("S05_CombatMode");
    }

    protected static void StartPlay() => Assert.True(Engine.StepUntil(() => !Self08_GameInformation.IsPause, 300));
    protected static Common03_HealthPoint HP(GameObject ship) => ship.GetComponent<Common03_HealthPoint>();
    protected static Vector2 Anchored(GameObject g) => ((RectTransform)g.transform).anchoredPosition;
    protected static void Kill(GameObject ship) { HP(ship).realHP = 0; Engine.Step(20); }

    protected static GameObject Obj(string name) => GameObject.Find(name) ?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);
    protected static T Find<T>() where T : Component => Engine.SceneObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static string Message => Text("Message");
    protected static bool Logged(string part) => Debug.Logs.Any(l => l.Contains(part));
    protected static void NoExceptions() => Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Exception"));
}
