// The example: starts the game through the host, as the player's device would, and prints the
// log and the start screen's texts. An optional argument names the folder for the saved data.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        bool up = Host.Boot(args.Length > 0 ? args[0] : null);
        Console.WriteLine("---- start screen (" + Application.loadedLevelName + ") ----");
        var canvas = GameObject.Find("Canvas");
        Console.WriteLine("shown: " + string.Join(", ", canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
        foreach (var text in Host.ActiveTexts()) Console.WriteLine(text);
        return up ? 0 : 1;
    }
}
