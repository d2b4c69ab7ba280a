/*
 * Sends online messages through the NetworkView and Connect02_GameConnect on G.Data and checks
 * their effects on this side. One test covers chat text, the ready handshake and an RPC name with
 * no method; the other turns an entered battle online and checks the mirrored fleet, built ships,
 * turret fire, ship, plane and shield damage, and the end of the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using G = Self08_GameInformation;

/// <summary>Online messages reach the peer's [RPC] methods through the loopback.</summary>
public class OnlineTests : GameTest
{
    /// <summary>
    /// Looked up on every use, so it follows G.Data after each reboot.
    /// </summary>
    static Connect02_GameConnect Connect => G.Data.GetComponent<Connect02_GameConnect>();

    [Fact]
    public void Messages_and_ready_reach_the_peer()
    {
        BootNamed();
        G.StageLevel = 9;
        ChooseMission("5_Harbor");
        // An incoming text shows as Receive plus the text, an outgoing one as Send plus the text.
        G.Data.GetComponent<NetworkView>().RPC("PrintText", RPCMode.Others, "Hello");
        Assert.Equal("ReceiveHello", Message);
        Connect.send_Message("Hi");
        Assert.Equal("SendHi", Message);

        // Ready starts false; send_Ready sets it and shows "Game is ready!".
        Assert.False(Connect.is_Ready());
        Connect.send_Ready();
        Assert.True(Connect.is_Ready());
        Assert.Equal("Game is ready!", Message);
        Assert.True(Obj("Auto").activeSelf); // the cost counter was told, and supply is left

        // A call to an RPC name with no method logs an error naming it instead of throwing.
        G.Data.GetComponent<NetworkView>().RPC("NoSuchOrder", RPCMode.Others);
        Assert.Contains(Debug.Logs, l => l.StartsWith("Error: RPC call failed") && l.Contains("NoSuchOrder"));
    }

    [Fact]
    public void Battle_orders_and_damage_are_mirrored()
    {
        EnterBattle("5_Harbor");
        // IsOnline is set after the offline start placed its fleet and before the countdown is
        // sent, so the mirrored fleet is added next to it.
        G.IsOnline = true;
        Connect.send_CountDown(); // the peer places its fleet and sends StartGame back
        var ours = Obj("ShipsS").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        Assert.Equal(20 + 20, ours.Count(s => s.tag == "Player1")); // the offline start placed one already
        Assert.Equal(20, ours.Count(s => s.tag == "Player2"));
        // Every ship under ShipsS must have its health component enabled, the mirrored ones
        // included.
        Assert.True(ours.All(s => s.GetComponent<Common03_HealthPoint>().enabled));

        var copy = Object.Instantiate(G.ShipSet[0]);
        // send_Construct puts the instantiated ship under the named parent, ShipsC here, and
        // enables its health.
        copy.GetComponent<Connect05_Constructer>().send_Construct("ShipsC");
        Assert.Same(Obj("ShipsC").transform, copy.transform.parent);
        Assert.True(copy.GetComponent<Common03_HealthPoint>().enabled);
        Engine.Step(2);

        StartPlay();
        var ship = G.PlayerFleet[0];
        var con = ship.GetComponent<Con01_Ship>();
        var turret = ship.transform.Cast<Transform>().First(t => t.tag == "Turret").gameObject;
        // Counts the active projectile objects in the scene; a fire order adds one only when the
        // given object is one of the ship's Turret children.
        int Flying() => Engine.SceneObjects().Count(g => g.GetComponent<Common01_Projectile>() != null && g.activeSelf);
        int before = Flying();
        con.online_Fire(0, 200, turret);
        Assert.Equal(before + 1, Flying());
        con.online_Fire(0, 200, Obj("BoardS")); // not one of its turrets: ignored
        Assert.Equal(before + 1, Flying());

        var hp = HP(ship);
        float full = hp.realHP;
        hp.damege_Ship(4, 10); // applied here, and again by the peer's copy
        // Worked through: 4 and 10 are taken once here and once by the copy, so the ship ends at
        // full - 20, to two places.
        Assert.Equal(full - 20, hp.realHP, 2);

        // A plane placed under the turret keeps HP 30 after damage of 5.
        var plane = Object.Instantiate(Host.P.Plane);
        plane.transform.SetParent(turret.transform);
        plane.GetComponent<Common08_HealthPointObj>().damege_Ship(5);
        Assert.Equal(30, plane.GetComponent<Common08_HealthPointObj>().HP);
        var shield = Object.Instantiate(Host.P.Shield);
        shield.transform.SetParent(turret.transform);
        // One step lets the shield set up before its generator is used; the Animator state stays
        // empty after the first hit and reads ShelterOff after the second.
        Engine.Step();
        var generator = shield.GetComponent<Common04_Generator>();
        generator.damege_Shielter(30);
        Assert.Equal("", shield.GetComponent<Animator>().state);
        generator.damege_Shielter(30); // 4 x 30 in all: the 100 energy is gone
        Assert.Equal("ShelterOff", shield.GetComponent<Animator>().state);

        // Both sides run in this one scene, so losing opens LossPanel and the peer's WinPanel
        // together and sets isWinner.
        Connect.send_Lose();
        Assert.True(Obj("LossPanel").activeSelf);
        Assert.True(Obj("WinPanel").activeSelf);
        Assert.True(Connect02_GameConnect.isWinner);
        NoExceptions();
    }
}
