/*
 * Drives a harbor battle and an endless run to the end scene, then checks the report's figures,
 * the coins, stage, level, rewards and the state reset afterwards. It also checks that the free
 * build logs banner and interstitial ads and the paid build logs none. EndBattle fixes every
 * battle statistic before the report scene loads, so each expected text below is worked from those
 * fixed numbers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;

/// <summary>The after-action report, and the ads.</summary>
public class ReportTests : GameTest
{
    /// <summary>Ends the battle as the game does and sets its results as the battle leaves them.</summary>
    void EndBattle(bool win)
    {
        // The winner is set first, then the statistics, and only then does endScene start the
        // change to S06_EndScene. The wait allows up to 200 steps, and two more steps let the
        // report fill its texts.
        G.Data.GetComponent<Connect02_GameConnect>().set_Winner(win);
        G.timePath = 100; G.hitTimes = 10; G.LeftRate = 20; G.actions = 50;
        G.EDestroy = 30; G.TDestroy = 1; G.SDestroy = 2;
        G.RepairCost = 1000; G.DestroyCost = 500;
        Obj("WinPanel").GetComponent<UI_AnimationEven>().endScene();
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "S06_EndScene", 200));
        Engine.Step(2);
    }

    /// <summary>
    /// Reads the label of reward box N. Box 3 holds the dropped ship, so it is checked through
    /// shipLV instead.
    /// </summary>
    static string Caption(int box) => Obj("Reward" + box).transform.Find("Caption").GetComponent<Text>().text;

    [Fact]
    public void Report_pays_ranks_advances_and_drops()
    {
        EnterBattle("5_Harbor", stage: 5);
        StartPlay();
        G.BonusSHIP = true; G.BonusEXP = true; G.BonusPNG = true;
        int coins = G.CoinS;
        EndBattle(true);
        Assert.Equal("Harbor  REPORT", Text("ReportTitle"));
        Assert.Equal("7750p", Text("Score"));
        Assert.Equal("A", Text("Rank"));
        Assert.Equal("20%", Text("RankBonus"));
        Assert.Equal("4,600s", Text("Pay"));
        Assert.Equal("2,759s", Text("Bonus")); // 30 kills 30%, a titan 10%, rank 20%, summed in floats
        Assert.Equal("1,000s", Text("Repair"));
        Assert.Equal("500s", Text("Losses"));
        // Total is pay plus bonus minus repair and losses: 4600 + 2759 - 1000 - 500 = 5859.
        // Exactly that amount is added to the coins.
        Assert.Equal("5,859s", Text("Total"));
        Assert.Equal(string.Format("{0:0,0}s", coins), Text("CoinsBefore"));
        Assert.Equal(coins + 5859, G.CoinS);
        Assert.Equal("x30", Text("Kills"));
        Assert.Equal("30apm", Text("Actions")); // 50 actions in 100 s

        // Winning stage 5 advances StageLevel to 6 and fills reward boxes 0 to 4.
        Assert.Equal(6, G.StageLevel);
        Assert.Equal("NEW CHAPTER", Caption(0));
        Assert.Equal("NEW MISSION", Caption(1));
        Assert.Equal("Ship10", Caption(2)); // the stage's ship
        Assert.Equal(-1, G.shipLV[10]);
        Assert.Contains(Enumerable.Range(40, 4), i => G.shipLV[i] == -1); // a dropped ship
        Assert.Equal("NEW MARK", Caption(4));
        Assert.Equal(5, G.PngList.Count(p => p));

        Assert.Equal("1200", Text("Experience"));
        Assert.Equal(3, G.PlayerLevel); // 3600 experience: 1000 to level 2, 1500 to level 3
        Assert.Equal(1100, G.PlayereEXP);
        Assert.Equal(10000, G.score);
        // After the report the battle state is reset: kills are cleared, BonusSHIP is off and
        // PortType is -1.
        Assert.Equal(0, G.EDestroy);
        Assert.False(G.BonusSHIP);
        Assert.Equal(-1, G.PortType);
        Assert.Equal("Ads: banner shown", Debug.Logs.Last(l => l.StartsWith("Ads: banner")));
        NoExceptions();
    }

    [Fact]
    public void Lost_battle_pays_only_costs_and_infinity_pays_for_waves_cleared()
    {
        EnterBattle("5_Harbor", stage: 5);
        StartPlay();
        int coins = G.CoinS;
        EndBattle(false);
        Assert.Equal("-", Text("Rank"));
        Assert.Equal("0p", Text("Score"));
        Assert.Equal("00s", Text("Pay"));
        // A loss pays nothing but still charges repair and losses, so 1000 + 500 = 1500 coins are
        // taken. Neither stage nor level moves.
        Assert.Equal(coins - 1500, G.CoinS);
        Assert.Equal(5, G.StageLevel);
        Assert.Equal(1, G.PlayerLevel);

        // An infinity run ends as a win and pays from the waves cleared: none pays nothing.
        EnterBattle("10_Endless", stage: 21);
        StartPlay();
        EndBattle(false);
        Assert.Equal("00s", Text("Pay"));
        EnterBattle("10_Endless", stage: 21);
        StartPlay();
        // Two sweeps of the enemy fleet clear two waves, which leaves the run on wave 3.
        foreach (var e in G.ComFleet) Kill(e);
        foreach (var e in G.ComFleet) Kill(e);
        Assert.Equal(3, G.Wave);
        EndBattle(false);
        Assert.Equal("1,120s", Text("Pay")); // Rewards 0.4 x 1 + 2 = 2 after wave 2: 2 x 2 x 30 + 1000
        NoExceptions();
    }

    [Fact]
    public void Ads_show_in_the_free_version_only()
    {
        Boot();
        string device = AdCommon.DeviceIdForAdmob;
        Assert.Contains("Ads: banner requested for banner-unit at Bottom", Debug.Logs);
        Assert.Contains("Ads: banner loaded, test devices " + device, Debug.Logs);
        Assert.Contains("Ads: banner shown", Debug.Logs);
        Assert.Contains("Ads: interstitial loaded, test devices " + device, Debug.Logs);
        AdInterstitial.ins.ShowInterstitial();
        Assert.Contains("Ads: interstitial shown", Debug.Logs);
        Host.Go("S02_Mission_Guide");
        Assert.Equal("Ads: banner hidden", Debug.Logs.Last(l => l.StartsWith("Ads: banner")));

        // With an empty unit id no interstitial is created, so the count of creation logs stays
        // the same.
        AdInterstitial.ins.unitId = "";
        int before = Debug.Logs.Count(l => l.Contains("interstitial created"));
        AdInterstitial.ins.RequestInterstitial();
        Assert.Equal(before, Debug.Logs.Count(l => l.Contains("interstitial created")));

        // The paid version logs its version string and no ad line, and its banner component is
        // disabled. Showing an interstitial then logs nothing.
        Boot(d => d.payVersion = true);
        Assert.Contains("01.0.V", Debug.Logs);
        Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Ads:"));
        Assert.False(G.Data.GetComponent<AdBanner>().enabled);
        AdInterstitial.ins.ShowInterstitial();
        Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Ads:"));
    }
}
