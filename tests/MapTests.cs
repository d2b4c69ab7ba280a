/*
 * Covers the mission map, the mission briefing and the settings screen, each entered after a fresh
 * boot. Map tests set G.StageLevel before loading the map scene, since that stage decides which
 * tutorial, pages and missions appear and how page turning behaves. Briefing tests call
 * prepare_Battle on a mission's Self14_MissionData and compare the briefing labels with the battle
 * settings written to G. The settings test drives Common14_MarkPuter for team marks, language
 * toggles and music volume.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;

/// <summary>Settings, mission map and mission briefing.</summary>
public class MapTests : GameTest
{
    /// <summary>
    /// True when GameObject.Find returns an object of that name; the names "0", "10" and "20" are
    /// read as the map's pages.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// StageLevel must be set after the boot and before the scene loads, since the map is built on
    /// loading.
    /// </summary>
    void EnterMap(int stage)
    {
        BootNamed();
        G.StageLevel = stage;
        Host.Go("S02_Mission_Guide");
    }

    [Fact]
    public void Map_opens_pages_by_stage_and_browses()
    {
        // At stage 4 only the tutorial appears, with no page 0, and the ad banner is logged as
        // hidden.
        EnterMap(4);
        Assert.True(Shown("Tutorial"));
        Assert.False(Shown("0"));
        Assert.True(Logged("Ads: banner hidden"));

        // At stage 6 page 0 lists missions 5 and 6 but not 7.
        EnterMap(6);
        Assert.True(Shown("0") && Shown("Home") && Shown("Battle") && Shown("TutorialButton"));
        Assert.True(Shown("5_Harbor") && Shown("6_Bastion"));
        Assert.False(Shown("7_Assault"));
        var map = G.MapCtrler;
        map.changeMap(false); // page 1 needs a stage above 10
        Assert.True(Shown("0"));
        Assert.Equal("CHAPTER 1", Host.TextOf("MapName"));

        // At stage 21 paging forward reaches page 10 and hides page 0 and its MissionBut button.
        EnterMap(21);
        map = G.MapCtrler;
        map.changeMap(false);
        Assert.True(Shown("10") && Shown("CHAPTER 2"));
        Assert.False(Shown("0"));
        Assert.False(Shown("MissionBut"));
        map.changeMap(false);
        map.changeMap(false); // past the last page: nothing happens
        Assert.True(Shown("20") && Shown("20_Finale"));
        Assert.Equal("CHAPTER 3", Host.TextOf("MapName"));
        // Paging back from the last page gives page 10; passing the Home object gives page 0 with
        // chapter 1 and both buttons.
        map.changeMap(true);
        Assert.True(Shown("10"));
        map.changeMap(GameObject.Find("Home"));
        Assert.True(Shown("0") && Shown("CHAPTER 1") && Shown("TouralBut") && Shown("MissionBut"));
        map.changeMap(); // the highest page below the stage
        Assert.True(Shown("20"));
        Assert.False(Shown("CHAPTER 1") || Shown("CHAPTER 2"));
        NoExceptions();
    }

    [Fact]
    public void Briefing_shows_the_mission_and_sets_the_battle()
    {
        EnterMap(9);
        var harbor = Obj("5_Harbor").GetComponent<Self14_MissionData>();
        var ui = harbor.transform.Find("UI");
        // Assert.Same needs the very textures held in G.Data.teamMark, so a copied texture would
        // fail.
        Assert.Same(G.Data.teamMark[3], ui.Find("Type").GetComponent<RawImage>().texture);
        Assert.Same(G.Data.teamMark[8], ui.Find("Star").GetComponent<RawImage>().texture);
        Assert.Equal(new Color(1, 0.8f, 0, 0.6f), ui.Find("Star").GetComponent<RawImage>().color);
        Assert.Equal("Harbor", ui.Find("Text").GetComponent<Text>().text);
        Assert.Equal("B9 : D11 / OPEN SEA", harbor.minfo);

        // prepare_Battle writes the briefing labels and the battle settings in G together, so each
        // label must match its G value, such as Waves "3" and WaveNum 3, Time "240" and TimeLimit
        // 240, Rewards "4600" and Rewards 4600.
        harbor.prepare_Battle();
        Assert.Equal("Harbor", Host.TextOf("MisName"));
        Assert.Equal("SOUTHCIRC NAVY", Host.TextOf("MisEnemy"));
        Assert.Equal("B9 : D11 / OPEN SEA", Host.TextOf("MisInfo"));
        Assert.Equal("TRAINED  LV.3", Host.TextOf("Danger"));
        Assert.Equal("BUG,SUBMARINE", Host.TextOf("Scout"));
        Assert.Equal("CONQUEST", Host.TextOf("Objective"));
        Assert.Equal("3", Host.TextOf("Waves"));
        Assert.Equal("240", Host.TextOf("Time"));
        Assert.Equal("4600", Host.TextOf("Rewards"));
        Assert.Equal("CLEAR", Host.TextOf("Clear"));
        Assert.Equal("Destroy all enemy ship!", Message);
        Assert.True(G.IsNormal && G.IsPVC && G.isMain);
        Assert.False(G.IsBaseMode || G.IsOnline);
        Assert.Equal(3, G.WaveNum);
        Assert.Equal(1, G.Wave);
        Assert.Equal("SOUTHCIRC NAVY", G.enemyName);
        Assert.Equal(new[] { 58, 50 }, G.enemyMark);
        Assert.Equal(20, G.Support);
        Assert.Equal(4600, G.Rewards);
        Assert.Equal(1200, G.RewardsEXP);
        Assert.Equal(240, G.TimeLimit);
        Assert.Equal("S04_Ship_Seter", G.NextScene);
        // MisType must be the same object as the map's allType[1].
        Assert.Same(G.MapCtrler.allType[1], G.MisType);
        Assert.True(Shown("Next"));
        // Only the chosen mission's Marker is active; preparing the bastion moves it there and
        // switches off the harbor's.
        Assert.True(harbor.transform.Find("Marker").gameObject.activeSelf);

        var bastion = Obj("6_Bastion").GetComponent<Self14_MissionData>();
        bastion.prepare_Battle();
        Assert.False(harbor.transform.Find("Marker").gameObject.activeSelf);
        Assert.True(bastion.transform.Find("Marker").gameObject.activeSelf);
        // The bastion sets base mode, a DEFENSE objective, an empty Clear label, NONE for scouting
        // and the UNTRAINED level.
        Assert.True(G.IsBaseMode && G.isOther);
        Assert.Equal("DEFENSE", Host.TextOf("Objective"));
        Assert.Equal("", Host.TextOf("Clear"));
        Assert.Equal("NONE", Host.TextOf("Scout"));
        Assert.Equal("UNTRAINED  LV.1", Host.TextOf("Danger"));

        // A retreat mission without an enemy limit is a mistake the briefing reports.
        G.StageLevel = 12;
        // Raising the stage to 12 and paging forward brings in the mission named 12_Lost; two
        // steps pass before it is looked up.
        G.MapCtrler.changeMap(false);
        Engine.Step(2);
        Obj("12_Lost").GetComponent<Self14_MissionData>().prepare_Battle();
        // The briefing is still filled after the error: RETREAT, "N/A" for waves and Bug as the
        // enemy name.
        Assert.Contains("ERR : EnemyLimit", Debug.Logs);
        Assert.Equal("RETREAT", Host.TextOf("Objective"));
        Assert.Equal("N/A", Host.TextOf("Waves"));
        Assert.Equal("Bug", G.enemyName);
        NoExceptions();
    }

    [Fact]
    public void Settings_pick_marks_language_and_volume()
    {
        BootNamed();
        Host.Go("S02_Base");
        var puter = Find<Common14_MarkPuter>();
        var list = Obj("MarkList").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        // The mark buttons are named by their index in teamMark, so button "53" at list[3] shows
        // teamMark[53].
        Assert.Equal(new[] { "0", "1", "3", "53" }, list.Select(b => b.name));
        Assert.Same(G.Data.teamMark[53], list[3].transform.Find("Name").GetComponent<RawImage>().texture);

        // use(false) picks slot B, lighting LightB and not LightA; show_This then writes into
        // playerMark[1] and MarkB. After use(true), slot A gets 3, giving {3, 53}.
        puter.use(false);
        Assert.True(Obj("LightB").activeSelf && !Obj("LightA").activeSelf);
        puter.show_This(list[3]);
        Assert.Equal(53, G.playerMark[1]);
        Assert.Same(G.Data.teamMark[53], Obj("MarkB").GetComponent<RawImage>().texture);
        puter.use(true);
        puter.show_This(list[2]);
        Assert.Equal(new[] { 3, 53 }, G.playerMark);

        var en = Obj("English").GetComponent<Toggle>();
        var ch = Obj("Chinese").GetComponent<Toggle>();
        Assert.True(en.isOn);
        // The two toggles act as a pair only through useEC: turning Chinese on turns English off
        // and clears IsEnglish.
        ch.isOn = true; puter.useEC(false);
        Assert.False(en.isOn);
        Assert.False(G.IsEnglish);
        ch.isOn = false; puter.useEC(false); // turning the only choice off turns the other on
        Assert.True(en.isOn);
        Assert.True(G.IsEnglish);

        // The test uses BGM[1]: a slider value of 0 stops it, and 60 sets G.volume to 60, gives
        // the music 60 / 100 = 0.6 and plays it again.
        var music = G.Data.GetComponent<Con02_Scene_Switch>().BGM[1];
        Assert.True(music.isPlaying);
        puter.slider.value = 0;
        puter.useVO();
        Assert.False(music.isPlaying);
        puter.slider.value = 60;
        puter.useVO();
        Assert.Equal(60, G.volume);
        Assert.Equal(0.6f, music.volume, 3);
        Assert.True(music.isPlaying);
        NoExceptions();
    }
}
