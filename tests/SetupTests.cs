using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;

/// <summary>Fleet setup, as a player does it with the mouse.</summary>
public class SetupTests : GameTest
{
    static Vector2 Cell(int i, int j) => Host.SetupBoard + new Vector2(36 * i + 18, 36 * j + 18);
    static readonly Vector2 Shelf = new Vector2(102, 360); // where a 2-wide preview appears

    static Color BlockColor(int i, int j) => Obj("BoardPanel").transform.Cast<Transform>()
        .First(t => ((RectTransform)t).anchoredPosition == new Vector2(18 + 36 * i, 18 + 36 * j)).GetComponent<Image>().color;

    static GameObject[] Rows() => Obj("List").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g).ToArray();
    static bool XShown(GameObject row) => row.transform.Find("X").gameObject.activeSelf;
    static GameObject[] Placed() => Obj("ShipSet").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();

    [Fact]
    public void Fleet_is_dragged_onto_the_board_and_saved()
    {
        BootNamed();
        G.shipLV[7] = 0;  // ship 7: 2x3, supply 3
        G.shipLV[14] = -1; // listed but not owned
        ChooseMission("1_Training"); // supply 10
        var tagInfo = Find<Common09_buttonPuter>();
        tagInfo.show_Type(0);
        Engine.Step();
        var rows = Rows();
        Assert.Equal(2, rows.Length); // ships 0 and 7; ship 14 is not owned
        Assert.Equal("3", rows[1].transform.Find("SUPPLY").GetComponent<Text>().text);
        Assert.False(XShown(rows[1]));

        rows[1].GetComponent<UI00_Ship_Button>().show_This();
        Engine.Step();
        Assert.Equal("Ship7", Host.TextOf("ShipName"));
        Assert.Equal("AAMissile", Obj("Weapon0").transform.Find("Caption").GetComponent<Text>().text);
        Press(Shelf);
        MoveTo(Cell(0, 5));
        Engine.Step(2); // the preview follows a frame behind, every other frame
        Assert.Equal(Color.green, BlockColor(1, 6));
        Assert.Equal(Color.white, BlockColor(2, 6));
        Release();
        Assert.Equal(7, UI04_Cost_Count.Cost);
        Assert.Equal("Supply : 7", Host.TextOf("Cost_Text"));
        Assert.Equal(1, G.shipNum);
        Engine.Step();

        // A new preview came up; dropping it on taken cells is refused and it goes back.
        Press(Shelf);
        MoveTo(Cell(1, 5));
        Engine.Step(2);
        Assert.Equal(Color.red, BlockColor(1, 5));
        Release();
        Assert.Equal(7, UI04_Cost_Count.Cost);
        var second = Placed().Last();
        Assert.Equal(Shelf.x, second.transform.position.x, 1);
        Drag(Shelf, Cell(4, 5));
        Assert.Equal(4, UI04_Cost_Count.Cost);
        Find<Con00_DragShape>().rotate_use();
        Assert.Equal(3, second.GetComponent<Con00_DragShape>().get_Face());
        Engine.Step();
        Drag(Shelf, Cell(7, 5));
        Assert.Equal(1, UI04_Cost_Count.Cost);
        Assert.True(XShown(rows[1]));
        Assert.False(XShown(rows[0]));

        // Dropping a placed ship off the board removes it and gives its supply back.
        var first = Placed().First();
        Drag(first.transform.position, new Vector2(100, 660));
        Engine.Step();
        Assert.False(first);
        Assert.Equal(4, UI04_Cost_Count.Cost);
        Assert.False(XShown(rows[1]));

        tagInfo.random_Set();
        Engine.Step();
        Assert.Equal(0, UI04_Cost_Count.Cost);
        Assert.True(Obj("Finish").activeSelf);
        Assert.False(Obj("Auto").activeSelf);
        Assert.Equal("Ready to battle!", Message);

        int ships = G.shipNum;
        Obj("BoardPanel").GetComponent<Self00_BoardInitial>().save_Board();
        var ids = G.Data.get_shipData();
        Assert.Equal(ships, ids.Length);
        Assert.True(ids.Count(id => id == 7) >= 2); // the two dragged, and any the auto fill chose
        Assert.Contains(3, G.Data.get_faceData());
        Assert.Contains(new Vector2(36 * 5, 36 * 5 + 18), G.Data.get_posData()); // the turned ship, in the board's own space
        Assert.Empty(Placed());

        // With only ship 7 owned, the auto fill stops when the supply left is below its 3.
        G.shipLV[0] = G.shipLV[6] = G.shipLV[53] = -1;
        ChooseMission("1_Training");
        Assert.True(System.Threading.Tasks.Task.Run(Find<Common09_buttonPuter>().random_Set).Wait(10000));
        Assert.Equal(1, UI04_Cost_Count.Cost);
        Assert.Equal(3, G.shipNum);
        NoExceptions();
    }

    [Fact]
    public void Base_mode_fixes_the_port_cells()
    {
        BootNamed();
        G.StageLevel = 9;
        ChooseMission("6_Bastion");
        var dark = new Color(0.2f, 0.2f, 0.2f, 1);
        Assert.Equal(dark, BlockColor(0, 2));
        Assert.Equal(dark, BlockColor(1, 4));
        Find<Common09_buttonPuter>().show_Type(0);
        Engine.Step();
        Rows()[0].GetComponent<UI00_Ship_Button>().show_This(); // ship 0: 1x2, supply 1
        Engine.Step();
        var shelf = new Vector2(120, 342);
        Drag(shelf, Cell(0, 2)); // covers (0,2) and (0,3): refused
        Assert.Equal(20, UI04_Cost_Count.Cost);
        Drag(shelf, Cell(5, 5));
        Assert.Equal(19, UI04_Cost_Count.Cost);
        Assert.Equal(dark, BlockColor(0, 2));
        NoExceptions();
    }
}
