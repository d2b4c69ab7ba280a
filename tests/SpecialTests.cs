using System.Linq;
using UnityEngine;
using Xunit;
using G = Self08_GameInformation;

/// <summary>Aircraft, AA, super weapons, shields, ports, the boss bar and linked destruction.</summary>
public class SpecialTests : GameTest
{
    /// <summary>Enters a mission's battle with a fleet laid out as the setup leaves it: (ship id, lower-left cell).</summary>
    void EnterWithFleet(string mission, int stage, params (int id, int i, int j)[] fleet)
    {
        UnityEngine.Random.InitState(11);
        BootNamed();
        G.StageLevel = stage;
        foreach (var s in fleet) G.shipLV[s.id] = 0;
        ChooseMission(mission);
        var pos = fleet.Select(s =>
        {
            var size = G.ShipSet[s.id].name.Split('_'); // ID_Name_x_y_supply
            return new Vector2(36 * s.i + 18 * int.Parse(size[2]), 36 * s.j + 18 * int.Parse(size[3]));
        }).ToArray();
        G.Data.set_ShipData(fleet.Select(s => s.id).ToArray(), pos, fleet.Select(_ => 1).ToArray());
        Host.Go("S05_CombatMode");
        StartPlay();
    }

    static GameObject Child(GameObject g, string name) => g.transform.Find(name).gameObject;
    static GameObject Part(GameObject ship, string tag) => ship.transform.Cast<Transform>().First(t => t.tag == tag).gameObject;
    static Vector2 At(GameObject g) => g.transform.position;

    [Fact]
    public void Aircraft_bomb_and_AA_missiles_shoot_planes_down()
    {
        EnterWithFleet("11_Range", 12, (Prefabs.FighterShip, 2, 3), (Prefabs.AAShip, 6, 3));
        var carrier = G.PlayerFleet[0];
        var dummy = G.ComFleet[0];
        float full = HP(dummy).realHP;

        Drag(At(carrier), At(G.ComFleet[1]) + new Vector2(0, 60)); // empty water
        Assert.Equal("Illeagal target!", Message);
        Drag(At(carrier), At(dummy));
        Assert.True(Engine.StepUntil(() => HP(dummy).realHP < full, 800));
        Assert.Contains(full - HP(dummy).realHP, new[] { 48f, 28f, 76f }); // 30 + 18 a body, 10 + 18 a core

        // With your plane shot down, its ship has none to send, and its two drops' effects go with it.
        int cores = Engine.SceneObjects().Count(g => g.name == "ExplodeC");
        Part(Part(carrier, "Jetter"), "Plane").GetComponent<Common08_HealthPointObj>().damege_Ship(1000);
        Engine.Step(2);
        Assert.Equal(cores - 2, Engine.SceneObjects().Count(g => g.name == "ExplodeC"));
        Drag(At(carrier), At(dummy));
        Assert.Equal("Fighter is rebuilding!", Message);

        // The enemy carrier sends its plane at your fleet; the AA turret sees it and shoots it down.
        var enemyPlane = Part(Part(G.ComFleet[2], "Jetter"), "Plane");
        Assert.True(Engine.StepUntil(() => !enemyPlane, 1500));
        Assert.Contains(Engine.SceneObjects(), g => g.name == "ExplodeAA");
        NoExceptions();
    }

    [Fact]
    public void Super_weapons_charge_and_fire_and_the_blade_spins()
    {
        EnterWithFleet("11_Range", 12, (Prefabs.LaserShip, 1, 3), (Prefabs.VerticalShip, 4, 3), (Prefabs.BladeShip, 8, 0)); // the blade clear of the laser's line
        var laser = G.PlayerFleet[0];
        var vertical = G.PlayerFleet[1];
        var display = laser.transform.Find("AbilityShow").gameObject;
        Assert.False(display.activeSelf);
        Assert.True(Engine.StepUntil(() => display.activeSelf, 300));
        Assert.True(Engine.StepUntil(() => vertical.transform.Find("AbilityShow").gameObject.activeSelf, 300));

        var first = G.ComFleet[0];
        float full = HP(first).realHP;
        Drag(At(laser), At(first));
        Assert.False(display.activeSelf);
        var beam = Part(laser, "SPTurret").GetComponentInChildren<Common10_SuperWeapon>();
        Engine.Step(30);
        Assert.Equal(full, HP(first).realHP); // the beam hurts only inside its clip's window
        Engine.Send(beam, "Ready");
        Assert.True(Engine.StepUntil(() => HP(first).realHP < full, 100));

        var second = G.ComFleet[1];
        full = HP(second).realHP;
        second.GetComponent<Const00_DrageEven>().enabled = false; // held still: the strike lands where it is aimed
        Drag(At(vertical), At(second));
        Assert.True(Engine.StepUntil(() => !second || HP(second).realHP < full, 600)); // hurt, or sunk at once

        var blade = Part(G.PlayerFleet[2], "SPTurret").transform;
        float angle = blade.eulerAngles.z;
        Engine.Step(5);
        Assert.Equal((angle + 5 * 0.02f * 400) % 360, blade.eulerAngles.z, 1);
        NoExceptions();
    }

    [Fact]
    public void Shield_absorbs_bombs_until_its_reduced_energy_loss_empties_it()
    {
        UnityEngine.Random.InitState(11);
        BootNamed();
        G.itemLV[14] = 2; // shield damage -20%
        G.itemLV[45] = 2; // machine gun range spread -20%
        G.Item = new[] { 14, 45, -1 };
        G.StageLevel = 12;
        G.shipLV[Prefabs.ShieldShip] = 0;
        ChooseMission("11_Range");
        G.Data.set_ShipData(new[] { Prefabs.ShieldShip }, new[] { new Vector2(36 * 4 + 36, 36 * 3 + 72) }, new[] { 1 });
        Host.Go("S05_CombatMode");
        StartPlay();
        Engine.Step(2);
        var anim = Child(Part(G.PlayerFleet[0], "Generator"), "Shield").GetComponent<Animator>();
        Assert.True(Engine.StepUntil(() => anim.state == "ShelterOff", 4000));
        Assert.Equal(5, Engine.SceneObjects().Count(g => g.name == "ExplodeSB")); // 100 energy, 30 a bomb less 20%

        var gun = Part(G.PlayerFleet[0], "Turret").GetComponent<Common00_Turrets>();
        var band = (Vector2)typeof(Common00_Turrets).GetField("lostRangeV", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gun);
        Assert.Equal(new Vector2(0.84f, 1.16f), band); // shells land within 16%, not 20%, of the distance
    }

    [Fact]
    public void Ports_defend_mark_targets_and_fall_together()
    {
        EnterBattle("6_Bastion");
        var port = G.PortBoard;
        Assert.Same(Obj("BoardS").transform, port.transform.parent);
        StartPlay();
        Assert.All(port.defense, d => Assert.True(d.activeSelf));
        Assert.True(Engine.StepUntil(() => Engine.SceneObjects().Any(g => g.name.StartsWith("Explode") && g.activeSelf && g.transform.position.x > 640), 400));

        EnterBattle("9_Target");
        port = G.PortBoard;
        Assert.Same(Obj("BoardC").transform, port.transform.parent);
        var facility = port.facility[0];
        Assert.True(facility.activeSelf);
        Assert.Equal(1, G.TGTNum);
        StartPlay();
        HP(facility).realHP = 0;
        Engine.Step(3);
        Assert.True(Obj("WinPanel").activeSelf);
        Engine.Step(10);
        Assert.All(port.defense, d => Assert.True(d == null)); // linked to the facility
        NoExceptions();
    }

    [Fact]
    public void Boss_bar_falls_with_each_loss_and_wins_at_zero()
    {
        EnterBattle("7_Assault");
        StartPlay();
        Assert.Equal("11 / 11", Text("BossText"));
        Kill(G.ComFleet[1]); // supply 1
        Assert.Equal("10 / 11", Text("BossText"));
        Assert.Equal(3, G.ComFleet.Count(e => e)); // replaced from the wave 1 roster
        var defense = G.PortBoard.defense;
        Kill(defense[0]); // 5 for a core
        Assert.Equal("5 / 11", Text("BossText"));
        var fill = Obj("BossFill").GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(new Color(1, 5 / (11 * 0.5f), 0, 1), fill.color); // green fades from 1 at half
        Assert.False(Obj("WinPanel").activeSelf);
        Kill(defense[1]);
        Assert.Equal("0 / 11", Text("BossText"));
        Assert.True(Obj("WinPanel").activeSelf);
        NoExceptions();
    }
}
