using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;
using I = Self17_ItemeInformation;

/// <summary>The battle, entered as the game does.</summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// A ship counts as on the board only when it tests true and its anchored y lies strictly
    /// between 0 and 360; y = 0 or y = 360 is still off it. Used to wait for ships that start off
    /// the board and sail in.
    /// </summary>
    static bool OnBoard(GameObject ship) => ship && Anchored(ship).y > 0 && Anchored(ship).y < 360;

    [Fact]
    public void Battle_counts_down_places_both_fleets_and_takes_orders()
    {
        EnterBattle("5_Harbor");
        // Before any step the counter still reads "X"; each StepUntil then waits at most 100 steps
        // for the next label, so 3, 2, 1 and start must appear in that order.
        Assert.Equal("X", Text("Counter"));
        foreach (var shown in new[] { "3", "2", "1", "start" })
            Assert.True(Engine.StepUntil(() => Text("Counter") == shown, 100), shown);
        // The countdown leaves the game paused; only StartPlay lets the battle run, and it also
        // hides the counter.
        Assert.True(G.IsPause);
        StartPlay();
        Assert.False(Obj("Counter").activeSelf);

        // Ship i of the player fleet must carry the Player1 tag and sit at pos[i] as its anchored
        // position, so the fleet keeps the saved layout order.
        var ids = G.Data.get_shipData();
        var pos = G.Data.get_posData();
        Assert.Equal(20, G.PlayerFleet.Length); // supply 20 of ship 0
        for (int i = 0; i < ids.Length; i++)
        {
            Assert.Equal("Player1", G.PlayerFleet[i].tag);
            Assert.Equal(pos[i], Anchored(G.PlayerFleet[i]));
        }
        Assert.Equal(2, G.ComFleet.Length); // wave 1 of the mission
        // Expected anchored positions worked out: 1*18 + 1*36 = 54 and 6*36 = 216 for the first
        // enemy, 2*18 + 4*36 = 180 and 7*36 = 252 for the second.
        Assert.Equal(new Vector2(1 * 18 + 1 * 36, 6 * 36), Anchored(G.ComFleet[0]));
        Assert.Equal(new Vector2(2 * 18 + 4 * 36, 7 * 36), Anchored(G.ComFleet[1]));
        Assert.Equal("Nelson", Text("NameLeft"));
        Assert.Equal("SOUTHCIRC NAVY", Text("NameRight"));

        Press(new Vector2(640, 650)); // between the boards: nothing happens
        Release();
        Assert.False(Obj("TargetMarkBoardS").activeSelf);
        // A press inside the enemy board puts the TargetMarkBoardS mark at exactly that world
        // point and stores the same point in G.playerTGT.
        var aim = Host.BoardC + new Vector2(100, -100);
        Press(aim);
        Release();
        Assert.True(Obj("TargetMarkBoardS").activeSelf);
        Assert.Equal((Vector3)aim, Obj("TargetMarkBoardS").transform.position);
        Assert.Equal(aim, G.playerTGT);

        var ship = G.PlayerFleet[0];
        int ySize = ship.GetComponent<Con01_Ship>().get_ysize();
        Vector2 at = ship.transform.position;
        // Dragging 40 up from the ship's own world position asks it to move up; it must stop at
        // 360 - 14 * ySize, for example 318 when ySize is 3. The 0.01 slack absorbs float error,
        // and the 30 further steps check that the ship stays at that cap with its x unchanged,
        // both compared to one decimal place.
        Drag(at, at + new Vector2(0, 40));
        Assert.True(Engine.StepUntil(() => Anchored(ship).y >= 360 - 14 * ySize - 0.01f, 600));
        Engine.Step(30);
        Assert.Equal(360 - 14 * ySize, Anchored(ship).y, 1);
        Assert.Equal(at.x, ship.transform.position.x, 1);
        NoExceptions();
    }

    [Fact]
    public void Shells_fly_to_the_target_and_damage_with_the_items()
    {
        EnterBattle("5_Harbor", items: new[] { 19, -1, -1 }); // +10 to your rocket damage
        StartPlay();
        var enemy = G.ComFleet[0];
        float max = HP(enemy).realHP;
        // The HPBar objects are counted before firing so that the loss of exactly one bar can be
        // checked once the enemy is destroyed.
        var bar = Engine.SceneObjects().Where(g => g.name == "HPBar").ToList();
        Press((Vector2)enemy.transform.position + new Vector2(0, 20)); // on the body, clear of the core
        Release();
        var shells = Engine.SceneObjects().Where(g => g.GetComponent<Common01_Projectile>() != null && g.activeSelf).ToList();
        // The first loss must equal 50 for each of G.hitTimes hits, compared to one decimal place;
        // with hitTimes of 2 that is 100.
        Assert.True(Engine.StepUntil(() => HP(enemy).realHP < max, 400));
        Assert.Equal(50 * G.hitTimes, max - HP(enemy).realHP, 1);
        // The enemy tests false once destroyed; the kill must then raise EDestroy to 1, leave its
        // fleet slot equal to null and take one HPBar away.
        Assert.True(Engine.StepUntil(() => !enemy, 200));
        Assert.Equal(1, G.EDestroy);
        Assert.True(G.ComFleet[0] == null);
        Assert.Equal(bar.Count - 1, Engine.SceneObjects().Count(g => g.name == "HPBar"));
        // The shells still in flight find only water there.
        Assert.True(Engine.StepUntil(() => Engine.SceneObjects().Any(g => g.name == "ExplodeW" && g.activeSelf), 200));
        NoExceptions();
    }

    [Fact]
    public void Enemy_fires_back_waves_follow_and_reinforcements_come()
    {
        EnterBattle("5_Harbor", items: new[] { 4, -1, -1 }); // your ships take 20% less
        StartPlay();
        // Reading 0.8 from I.D_ReduceShipP, to three places, shows the chosen item took effect
        // before any damage.
        Assert.Equal(0.8f, I.D_ReduceShipP, 3);
        // The health components and their starting values are taken up front; the wait ends when
        // any ship is gone or has lost health, within 1500 steps.
        var hull = G.PlayerFleet.Select(HP).ToArray();
        var full = hull.Select(h => h.realHP).ToArray();
        Assert.True(Engine.StepUntil(() => hull.Where((h, i) => !h || h.realHP < full[i]).Any(), 1500));
        var hit = hull.Select((h, i) => (h, i)).First(x => x.h && x.h.realHP < full[x.i]);
        // Assert.Equal with precision 1 rounds the remainder, so the loss must be a whole multiple
        // of 32 to one decimal place.
        Assert.Equal(0, (full[hit.i] - hit.h.realHP) % 32, 1); // 40 less 20%
        Assert.False(Logged("Ammo bug")); // each pool covers the shells in flight

        // Clearing a wave brings the next; clearing the last wins.
        foreach (var e in G.ComFleet) Kill(e);
        // Killing both ships of wave 1 brings wave 2 with one ship, killing that brings wave 3,
        // and killing its last ship shows WinPanel and pauses the game; EDestroy then counts 2 + 1
        // + 1 = 4.
        Assert.Equal(2, G.Wave);
        Assert.Single(G.ComFleet);
        Kill(G.ComFleet[0]);
        Assert.Equal(3, G.Wave);
        Kill(G.ComFleet[0]);
        Assert.True(Obj("WinPanel").activeSelf);
        Assert.True(G.IsPause);
        Assert.Equal(4, G.EDestroy);
        NoExceptions();
    }

    [Fact]
    public void Retreat_replaces_losses_and_infinity_upgrades()
    {
        // In this mission a killed enemy is replaced in the same fleet slot by a new object tagged
        // Player2, while EDestroy still counts the kill.
        EnterBattle("8_Escape");
        StartPlay();
        Assert.Equal(2, G.ComFleet.Length);
        var gone = G.ComFleet[1];
        Kill(gone);
        Assert.NotNull(G.ComFleet[1]);
        Assert.NotSame(gone, G.ComFleet[1]);
        Assert.Equal("Player2", G.ComFleet[1].tag);
        Assert.Equal(1, G.EDestroy);
        var comer = G.ComFleet[1]; // placed off the board, it sails in
        Assert.True(Engine.StepUntil(() => OnBoard(comer), 600));

        // Infinity: the ladder replays its waves and upgrades at every 10th and 50th.
        UnityEngine.Random.InitState(3);
        // A fresh boot with StageLevel 21 and Ladder 51, then a random board that is saved before
        // the combat scene loads, so the scene reads the ladder from G at once.
        BootNamed();
        G.StageLevel = 21;
        G.Ladder = 51;
        ChooseMission("10_Endless");
        Find<Common09_buttonPuter>().random_Set();
        Engine.Step();
        Obj("BoardPanel").GetComponent<Self00_BoardInitial>().save_Board();
        Host.Go("S05_CombatMode");
        Assert.Equal(51, G.Wave);
        // At ladder 51 the bonus must be 0 + 4 * 5 = 20 and the AI rank 4.
        Assert.Equal(0 + 4 * 5, G.AIBonus);
        Assert.Equal(4, G.SAIRank);
        Assert.Equal("CHALDEA NAVY LV: 51", Text("ShowerBoardC"));
        // ShowerBoardC shows the level as soon as the scene loads, NameRight only after one step.
        Engine.Step();
        Assert.Equal("CHALDEA NAVY LV: 51", Text("NameRight"));
        StartPlay();
        // Every enemy must reach the board before the wave is killed; clearing wave 51 then moves
        // to 52, sets CoinN to 51 and brings a new fleet.
        Assert.True(Engine.StepUntil(() => G.ComFleet.All(OnBoard), 600));
        foreach (var e in G.ComFleet) Kill(e);
        Assert.Equal(52, G.Wave);
        Assert.Equal(51, G.CoinN);
        Assert.NotEmpty(G.ComFleet);
        NoExceptions();
    }

    [Fact]
    public void Battle_ends_by_time_by_losses_and_by_cargo()
    {
        EnterBattle("5_Harbor");
        StartPlay();
        // Setting the time limit to 3 after start makes the harbor battle end as a loss within 300
        // steps, paused, with lossSet[1] as the panel texture, the same object and not a copy.
        G.TimeLimit = 3;
        Assert.True(Engine.StepUntil(() => Obj("LossPanel").activeSelf, 300));
        Assert.True(G.IsPause);
        Assert.Same(G.Data.GetComponent<Connect02_GameConnect>().lossSet[1], Obj("LossPanel").GetComponent<RawImage>().texture);
        Assert.Equal("S06_EndScene", G.NextScene);
        // endScene on the WinPanel's UI_AnimationEven loads the scene named in G.NextScene within
        // 200 steps.
        Obj("WinPanel").GetComponent<UI_AnimationEven>().endScene();
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "S06_EndScene", 200));

        EnterBattle("8_Escape");
        StartPlay();
        G.TimeLimit = 2;
        // A time-out in the escape mission counts as a win instead, with winSet[4] on the panel
        // and Light1 switched on.
        Assert.True(Engine.StepUntil(() => Obj("WinPanel").activeSelf, 300));
        Assert.Same(G.Data.GetComponent<Connect02_GameConnect>().winSet[4], Obj("WinPanel").GetComponent<RawImage>().texture);
        Assert.True(Obj("Light1").activeSelf);

        EnterBattle("5_Harbor");
        StartPlay();
        I.O_DropP[4] = 40; // a drop bonus: every kill leaves a cargo ship
        Kill(G.ComFleet[0]);
        // Single throws unless SetQ holds exactly one child, so the kill must leave one cargo ship
        // there.
        var cargo = Obj("SetQ").transform.Cast<Transform>().Single().gameObject;
        Assert.Equal("CD", cargo.tag);
        Kill(cargo);
        // Destroying the cargo ship must set at least one of the five bonus flags.
        Assert.True(G.BonusCASH || G.BonusPNG || G.BonusEXP || G.BonusSHIP || G.BonusSKILL);
        // Zeroing realHP on every ship still alive must bring the loss panel within 100 steps.
        foreach (var s in G.PlayerFleet) if (s) HP(s).realHP = 0;
        Assert.True(Engine.StepUntil(() => Obj("LossPanel").activeSelf, 100));
        NoExceptions();
    }
}
