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

    protected GameTest() { Debug.Echo = false; }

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

    protected static GameObject Obj(string name) => GameObject.Find(name) ?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);
    protected static T Find<T>() where T : Component => Engine.SceneObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static string Message => Text("Message");
    protected static bool Logged(string part) => Debug.Logs.Any(l => l.Contains(part));
    protected static void NoExceptions() => Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Exception"));
}
