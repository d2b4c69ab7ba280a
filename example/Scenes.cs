// The host's builders for the game's later scenes (mission map, settings, fleet setup, battle,
// report, item lab, ship development).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    static void BuildMissionGuide() { }
    static void BuildBase() { }
    static void BuildShipSetter() { }
    static void BuildCombat() { }
    static void BuildEndScene() { }
    static void BuildRDCenter() { }
    static void BuildDevelope() { }
}
