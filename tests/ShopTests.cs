/*
 * Checks the ship development screen and the item lab against fixed coins and levels: listing,
 * colours, buy and upgrade costs, the confirm dialog, weapon details in both languages, item
 * slots, and the item effects a scene change applies. Rows collects the live children of the List
 * object, and Part finds a named label inside one row. Each cost is traced through the coin
 * balance, so a change in a price formula shows up as a wrong balance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;
using I = Self17_ItemeInformation;

/// <summary>Ship development and the item lab.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// The Where drops children that Unity reports as destroyed, so rows removed in the same frame
    /// are not counted.
    /// </summary>
    static GameObject[] Rows() => Obj("List").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g).ToArray();
    static Transform Part(GameObject row, string name) => row.transform.Find(name);

    [Fact]
    public void Develop_lists_buys_upgrades_and_develops_types()
    {
        BootNamed();
        G.shipLV[1] = -1; // ship 1: 2x3, cost 32500, one weapon set
        G.shipLV[8] = -1; // ship 8: 1x3, cost 17600, a second weapon type to develop
        G.CoinS = 20000;
        Host.Go("S07_Develope");
        var hangar = Find<Common09_buttonPuter>();
        var rows = Rows();
        Assert.Equal(2, rows.Length);
        Assert.Equal("Ship1", Part(rows[0], "Name").GetComponent<Text>().text);
        // Unbought ship names are grey, and the cost turns red only where it exceeds the coins.
        // Here 32,500 against 20,000 is red, while 17,600 is not.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Part(rows[0], "Name").GetComponent<Text>().color);
        Assert.Equal("32,500s", Part(rows[0], "ShowC").GetComponent<Text>().text);
        Assert.Equal(new Color(1, 0.05f, 0.05f, 1), Part(rows[0], "ShowC").GetComponent<Text>().color);
        Assert.NotEqual(new Color(1, 0.05f, 0.05f, 1), Part(rows[1], "ShowC").GetComponent<Text>().color);

        // Too few coins: the buy stays closed and never goes through.
        hangar.show_This(rows[0]);
        // The shower subtracts the price from the coins, 20,000 - 32,500 = -12,500, and the buy
        // controls stay hidden.
        Assert.Equal("20,000 - 32,500 = -12,500", Host.TextOf("CostShower"));
        Assert.False(Obj("Controller").activeSelf);
        hangar.buy_This();
        Assert.Equal(-1, G.shipLV[1]);

        G.CoinS = 100000;
        hangar.show_This(rows[0]);
        Assert.True(Obj("Controller").activeSelf);
        var confirm = Obj("Confirm");
        // With quick develop off, buying only opens the confirm dialog. Once the QD toggle is on,
        // the same call buys at once: 100,000 - 32,500 = 67,500.
        hangar.buy_This(confirm);
        Assert.True(confirm.activeSelf);
        Assert.Equal(-1, G.shipLV[1]);
        Obj("QD").GetComponent<Toggle>().isOn = true;
        hangar.quick_Develope(Obj("QD"));
        hangar.buy_This(confirm);
        Assert.Equal(0, G.shipLV[1]);
        Assert.Equal(67500, G.CoinS);
        Assert.Equal("Develope complete!", Message);
        Assert.Equal("67,500s", Host.TextOf("Coins"));
        Engine.Step();
        // Stepping a frame rebuilds the list, so the bought ship's LV label is read from fresh
        // rows.
        Assert.True(Part(Rows()[0], "LV").gameObject.activeSelf);

        // Upgrade: 10% of the cost times (1.044 - 0.002 * 2 * 3) ^ level.
        hangar.upgrade_This();
        // At level 0 the power is 1, so the first upgrade costs 10% of 32,500 = 3,250. The second
        // uses 1.044 - 0.012 = 1.032 to the power 1, about 3,354.
        hangar.buy_This();
        Assert.Equal(1, G.shipLV[1]);
        Assert.Equal(67500 - 3250, G.CoinS);
        hangar.upgrade_This();
        hangar.buy_This();
        Assert.Equal(64250 - (int)(32500 * 0.1f * Mathf.Pow(1.044f - 2 * 3 * 0.002f, 1)), G.CoinS);
        // Level 29 upgrades to 30, and at 30 the upgrade button's mask is shown.
        G.shipLV[1] = 29;
        hangar.upgrade_This();
        hangar.buy_This();
        Assert.Equal(30, G.shipLV[1]);
        Assert.True(Obj("Upgrade").transform.Find("Mask").gameObject.activeSelf);

        // A developable type costs 185% of the ship and is marked developed.
        G.CoinS = 100000;
        hangar.show_This(Rows()[1]);
        // Buying ship 8 costs 17,600, leaving 82,400, and records "1" in ShipEQInfo. Developing
        // type 1 then costs 1.85 x 17,600 = 32,560, records "2" and equips type 1.
        hangar.buy_This();
        Assert.Equal(0, G.shipLV[8]);
        Assert.Equal("1", G.ShipEQInfo[8]);
        hangar.equip_This(1);
        Assert.Equal("82,400 - 32,560 = 49,840", Host.TextOf("CostShower"));
        hangar.buy_This();
        Assert.Equal("2", G.ShipEQInfo[8]);
        Assert.Equal(49840, G.CoinS);
        Assert.Equal(1, G.ShipEQ[8]);
        Assert.Equal("TYPE 1", Obj("Equip1").transform.Find("N").GetComponent<Text>().text);
        NoExceptions();
    }

    [Fact]
    public void Weapon_detail_shows_a_turret_or_nothing()
    {
        BootNamed();
        G.shipLV[1] = 0;
        Host.Go("S07_Develope"); // a fresh save: no battle has set the item tables yet
        var hangar = Find<Common09_buttonPuter>();
        // Listing only type 1 and stepping a frame rebuilds the rows, so row 0 is ship 1.
        hangar.show_Type(1);
        Engine.Step();
        hangar.show_This(Rows()[0]); // ship 1: cannon, machine gun
        Assert.Equal("2000", Host.TextOf("ShipSpeed"));
        Assert.Equal("400", Host.TextOf("ShipAcc"));
        Assert.Equal("MachineGun", Obj("Weapon1").transform.Find("Caption").GetComponent<Text>().text);
        // Weapon slot 2 holds no weapon and shows "--". Slot 3 later shows N/A as its kind.
        Assert.Equal("--", Obj("Weapon2").transform.Find("Caption").GetComponent<Text>().text);
        Obj("Weapon1").GetComponent<UI06_Buttontoucher>().show_ID();
        Assert.Equal("MachineGun", Host.TextOf("WName"));
        Assert.Equal("MachineGun(S)", Host.TextOf("WKind"));
        Assert.Equal("3", Host.TextOf("WTimes"));
        Assert.Equal("80% / 92%", Host.TextOf("WStable"));
        Assert.Equal("1", Host.TextOf("WCool"));
        Assert.Equal("40 / +20", Host.TextOf("WDamage"));
        Assert.Equal("10", Host.TextOf("WRange"));
        Assert.Equal("Cool Down：", Host.TextOf("CapCool"));
        Obj("Weapon0").GetComponent<UI06_Buttontoucher>().show_ID();
        Assert.Equal("NavalArtillery(QF)", Host.TextOf("WKind"));
        // Turning IsEnglish off and showing again switches the kind and the captions to Chinese,
        // so texts are chosen at each show.
        G.IsEnglish = false;
        Obj("Weapon0").GetComponent<UI06_Buttontoucher>().show_ID();
        Assert.Equal("快砲", Host.TextOf("WKind"));
        Assert.Equal("冷卻時間 :", Host.TextOf("CapCool"));
        Obj("Weapon3").GetComponent<UI06_Buttontoucher>().show_ID();
        Assert.Equal("N/A", Host.TextOf("WKind"));
        NoExceptions();
    }

    [Fact]
    public void Item_lab_upgrades_equips_and_the_battle_applies_the_items()
    {
        BootNamed();
        G.itemLV[4] = 0;
        G.itemLV[8] = 2;
        Host.Go("S03_RDCenter");
        var lab = Find<Common13_buttonPuter>();
        var rows = Rows();
        Assert.Equal(new[] { "Item0", "Item4", "Item8" }, rows.Select(r => Part(r, "Name").GetComponent<Text>().text));
        Assert.Equal("2", Part(rows[2], "ShowL").GetComponent<Text>().text);

        lab.show_This(rows[2]);
        lab.upgrade_This();
        // Item 8 from level 2 to 3 costs 200,000. With 50,000 coins the buy fails and the level
        // stays at 2.
        Assert.Equal("50,000 - 200,000 = -150,000", Host.TextOf("CostShower"));
        var confirm = Obj("Confirm");
        lab.buy_This(confirm); // quick develop off: the dialog asks first
        Assert.True(confirm.activeSelf);
        lab.buy_This(); // its "yes", with too few coins
        Assert.Equal(2, G.itemLV[8]);
        G.CoinS = 300000;
        // With 300,000 coins the buy goes through, leaving 100,000, and the row's level label
        // updates in place.
        lab.buy_This();
        Assert.Equal(3, G.itemLV[8]);
        Assert.Equal(100000, G.CoinS);
        Assert.Equal("3", Part(rows[2], "ShowL").GetComponent<Text>().text);

        // Equipping into slot 1 disables the Equipment button while the equipped item is shown.
        // Showing an unequipped item enables it again.
        lab.equip_This(1);
        Assert.Equal(new[] { -1, 8, -1 }, G.Item);
        Assert.Equal("Item8", Host.TextOf("SlotText1"));
        Assert.False(Obj("Equipment").transform.Find("Button").GetComponent<Button>().interactable);
        var full = Obj("GetOut");
        lab.show_This(rows[1]);
        Assert.True(Obj("Equipment").transform.Find("Button").GetComponent<Button>().interactable);
        // The object overload fills the first free slot: item 4 goes to slot 0 and item 0 to slot
        // 2. With all three slots full, the next call opens the GetOut panel instead.
        lab.equip_This(full);
        lab.show_This(rows[0]);
        lab.equip_This(full);
        Assert.Equal(new[] { 4, 8, 0 }, G.Item);
        Assert.False(full.activeSelf);
        lab.equip_This(full);
        Assert.True(full.activeSelf);
        lab.clear_Num(1);
        Assert.Equal(new[] { 4, -1, 0 }, G.Item);
        Assert.Equal("Empty", Host.TextOf("SlotText1"));
        lab.clear_All();
        Assert.Equal(new[] { -1, -1, -1 }, G.Item);

        // Each scene change sets the equipped items' effects from neutral values.
        G.Item = new[] { 4, 19, 23 };
        G.itemLV[19] = 0;
        G.itemLV[23] = 1;
        Host.Go("S02_Base");
        // Effects are read after S02_Base loads. With no items, every value returns to neutral: 1
        // for the ship factor and 0 for ammo.
        Assert.Equal(0.8f, I.D_ReduceShipP, 3);
        Assert.Equal(10, I.A_IncreaseAmmoNN[1]);
        Assert.Equal(15, I.A_IncreaseAmmoWN[1]);
        G.Item = new[] { -1, -1, -1 };
        Host.Go("S02_Base");
        Assert.Equal(1f, I.D_ReduceShipP);
        Assert.Equal(0, I.A_IncreaseAmmoNN[1]);
        NoExceptions();
    }
}
