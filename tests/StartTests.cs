/*
 * Runs the game from its first scene through the opening, preload and start screen. It checks the
 * fresh-save defaults, saving and reloading progress, a broken save file, the first-launch
 * language and name choice, the start screen labels, supply pay and the prefs helpers. Tests
 * change state through G and call SaveFile before booting again, since the values checked after a
 * reboot are those read back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;

/// <summary>Opening, saved progress, first launch, start screen, supply, prefs.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void Opening_waits_fades_and_preloads_to_the_start_scene()
    {
        Host.Reset(Dir);
        Engine.LoadNow(Host.Scenes[0]);
        // The opening holds scene 0 for at least 180 steps before it moves on.
        Assert.False(Engine.StepUntil(() => Application.loadedLevel != 0, 180));
        Assert.True(Engine.StepUntil(() => Application.loadedLevel == 1, 100));
        // The screen fades out (2 per second) for half a second after the 3.5 s wait.
        Assert.True(Time.time >= 3.9f);
        Assert.True(Engine.StepUntil(() => Application.loadedLevel == 2, 100));
        Assert.Contains("Load complete!", Debug.Logs);

        // A fresh save owns only ships 0, 6 and 53 and item 0, and holds marks 0, 1, 3 and 53. The
        // preload also fills the ship tables and shares the Data object's ship, item and HP bar
        // sets.
        Assert.Equal(new[] { 0, 6, 53 }, Enumerable.Range(0, G.shipLV.Length).Where(i => G.shipLV[i] >= 0));
        Assert.Equal(0, G.itemLV[0]);
        Assert.All(G.itemLV.Skip(1), lv => Assert.Equal(-1, lv));
        Assert.Equal(new[] { 0, 1, 3, 53 }, G.get_MarkSetInt());
        Assert.Equal(32500, G.ShipCost[1]);
        Assert.Equal("Ship1", G.ShipName[1]);
        Assert.Equal(1, G.ShipType[1]);
        Assert.Equal(5, G.ShipStage[10]);
        Assert.Equal(2, G.DropStage[40]);
        Assert.Same(G.Data.D_Ship, G.ShipSet);
        Assert.Same(G.Data.D_ItemUI, G.ItemSet);
        Assert.Same(G.Data.HPBar, G.HPBar);
        // Ships of rank 2 are left out of every list at the preload.
        Assert.Equal(-2, G.shipLV[3]);
        NoExceptions();
    }

    [Fact]
    public void Escape_skips_the_wait()
    {
        Host.Reset(Dir);
        Engine.LoadNow(Host.Scenes[0]);
        Engine.Step(5);
        Input.Press(KeyCode.Escape);
        Assert.True(Engine.StepUntil(() => Application.loadedLevel == 1, 60));
        // Escape after five steps reaches scene 1 before 1.5 s, well short of the 3.9 s of the
        // full wait.
        Assert.True(Time.time < 1.5f);
    }

    [Fact]
    public void Progress_is_saved_and_read_back_and_a_broken_file_stops_the_preload()
    {
        Boot();
        string file = Path.Combine(Dir, Self10_IO.fname);
        Assert.True(File.Exists(file));
        Assert.True(Obj("Language").activeSelf); // the first run: FirstTime showed the language choice

        G.CoinS = 123456;
        G.shipLV[1] = 7;
        G.Item[0] = 5;
        G.volume = 40;
        G.PlayerName = "Drake";
        Self10_IO.SaveFile();

        Boot();
        Assert.Equal(123456, G.CoinS);
        Assert.Equal(7, G.shipLV[1]);
        Assert.Equal(5, G.Item[0]);
        Assert.Equal("Drake", G.PlayerName);
        // After a save exists, the reboot keeps the language panel hidden.
        Assert.False(Obj("Language").activeSelf);
        var music = G.Data.GetComponent<Con02_Scene_Switch>().BGM[0];
        // The saved volume of 40 is applied as 0.4 to the first BGM source, which is playing.
        Assert.Equal(0.4f, music.volume, 3);
        Assert.True(music.isPlaying);

        // A file that is not a save stops the preload: scene 1 remains after 100 more steps, "Load
        // failed!" is logged and the preload object is disabled.
        File.WriteAllText(file, "not a save file");
        Host.Reset(Dir);
        Engine.LoadNow(Host.Scenes[0]);
        Input.Press(KeyCode.Escape);
        Engine.StepUntil(() => Application.loadedLevel == 1, 100);
        Engine.Step(100);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("Load failed!", Debug.Logs);
        Assert.False(Find<Senen02_Preload>().gameObject.activeSelf);
    }

    [Fact]
    public void First_launch_takes_a_language_and_a_name()
    {
        Boot();
        var dis = Obj("Disclicked").GetComponent<Self11_DisClicked>();
        // showID(false) picks Chinese, closes the language panel and opens the name setter.
        dis.showID(false);
        Assert.False(G.IsEnglish);
        Assert.False(Obj("Language").activeSelf);
        Assert.True(Obj("NameSet").activeSelf);

        var field = Obj("NameField");
        // With the field empty, detect keeps the name "Com" and the main panel stays closed. A
        // typed name is taken, opens Main and closes the first-launch panel.
        field.GetComponent<UI07_InputDetect>().detect(dis.gameObject);
        Assert.Equal("Com", G.PlayerName);
        Assert.False(Obj("Main").activeSelf);

        field.GetComponent<InputField>().text = "Nelson";
        field.GetComponent<UI07_InputDetect>().detect(dis.gameObject);
        Assert.True(Obj("Main").activeSelf);
        Assert.False(dis.gameObject.activeSelf);

        // Both the language and the name survive a reboot.
        Boot();
        Assert.Equal("Nelson", G.PlayerName);
        Assert.False(G.IsEnglish);
    }

    [Fact]
    public void Start_screen_shows_the_commander_and_translates()
    {
        BootNamed();
        Assert.Equal("Nelson", Text("Shower_Name"));
        Assert.Equal("1", Text("Shower_Level"));
        Assert.Equal("50,000s", Text("Shower_Coins"));
        Assert.Equal("LV : 1", Text("Shower_Ladder"));
        Assert.Equal("0 / 1000", Text("Shower_Exp"));
        Assert.Equal("SYS-VER : MS.01.0", Text("Shower_Version"));
        Assert.Same(G.Data.teamMark[0], Obj("Shower_MarkA").GetComponent<RawImage>().texture);
        Assert.Same(G.Data.teamMark[1], Obj("TeamMarkB").GetComponent<RawImage>().texture);
        string id = SystemInfo.deviceUniqueIdentifier.ToUpper();
        // The log label joins the name with the upper-case device id, cut into its first 3, next 4
        // and next 2 characters.
        Assert.Equal("ID : Nelson / Ver : " + id.Substring(0, 3) + "-" + id.Substring(3, 4) + "-" + id.Substring(7, 2), Text("Log"));
        Assert.Equal("START", Text("Title"));
        Assert.Equal("tutorial_en", Obj("Tutorial").GetComponent<RawImage>().texture.name);

        // The language is saved and the game booted again, so the title and tutorial image are
        // chosen at start.
        G.IsEnglish = false;
        Self10_IO.SaveFile();
        Boot();
        Assert.Equal("開始", Text("Title"));
        Assert.Equal("tutorial_ch", Obj("Tutorial").GetComponent<RawImage>().texture.name);
    }

    [Fact]
    public void Supply_delivery_pays_by_ladder_and_keeps_the_time()
    {
        BootNamed();
        G.CoinN = 5;
        G.Ladder = 4;
        // With CoinN 5 and Ladder 4, the free version adds 35,000 (50,000 + 35,000 = 85,000) and
        // keeps the delivery's day in FCday.
        Obj("Shower_Coins").GetComponent<UI_Shower>().getCoins();
        Assert.Equal(85000, G.CoinS);
        Assert.Equal("85,000s", Text("Shower_Coins"));
        Assert.Equal(" Recive 35000s, next team will arrive in 20 minutes!", Message);
        Assert.Equal((sbyte)System.DateTime.Now.Day, G.FCday);
        Obj("Shower_Ladder").GetComponent<UI_Shower>().refreshN();
        // The ladder label still reads "LV : 1" after refreshN, although Ladder was set to 4.
        Assert.Equal("LV : 1", Text("Shower_Ladder"));

        Boot(d => d.payVersion = true);
        G.CoinN = 5;
        Find<UI_Shower>().getCoins();
        // The paid version pays 42,000 for the same delivery.
        Assert.Equal(50000 + 42000, G.CoinS);
    }

    [Fact]
    public void Prefs_helpers_save_and_load()
    {
        Host.Reset(Dir);
        // Save and Load round-trip an int array by key, and an unknown key loads null.
        Self06_Serialization.Save("fleet", new[] { 3, 1, 4 });
        Assert.Equal(new[] { 3, 1, 4 }, (int[])Self06_Serialization.Load("fleet"));
        Assert.Null(Self06_Serialization.Load("never"));

        G.CoinS = 777; G.StageLevel = 9; G.PlayerName = "Jervis";
        // The saved values outlast Host.Reset, which puts the coins back to 50,000, and
        // LoadAllInformation reads them back. The array saved earlier is still there too.
        Self07_SaveInformation.SaveAllInformation();
        Host.Reset(Dir);
        Assert.Equal(50000, G.CoinS);
        Self09_LoadInformation.LoadAllInformation();
        Assert.Equal(777, G.CoinS);
        Assert.Equal(9, G.StageLevel);
        Assert.Equal("Jervis", G.PlayerName);
        Assert.Equal(new[] { 3, 1, 4 }, (int[])Self06_Serialization.Load("fleet"));
    }
}
