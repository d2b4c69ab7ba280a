// The game's prefabs, made in code with blank placeholder art and named as the scripts parse them:
// ships "ID_Name_x_y_supply", enemy ships "ID_letter_width_type_level", weapons "ID_Name",
// items "ID_Name_type".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>
/// Builds every prefab in the constructor, each one before anything refers to it: the effects come
/// before Beam and Plane, then Shell, Beam, Plane, Shield, Missile and Blade before the weapons,
/// and the weapons before the port. Fill then only copies the finished references into a
/// Self03_Data.
/// </summary>
public class Prefabs
{
    /// <summary>
    /// An array's index is its lookup key: Weapons follow the weapon ids below and Ships are
    /// indexed by the i that Ship(i) receives. Every name in these arrays starts with its own
    /// index.
    /// </summary>
    public readonly GameObject[] Ships, Enemies, Weapons, Items, Ports;
    public readonly Texture[] Marks;
    public readonly GameObject Shell, Beam, Plane, Shield, Missile, Blade, ReferLine, HPBar, HPTGTBar, AbilityShow;
    public readonly GameObject CargoEQ, CargoCASH, CargoEXP, CargoSHIP, CargoITEM;
    /// <summary>
    /// Fill, Beam and Plane read Effects by position, so the order of the name list in the
    /// constructor is binding: index 0 is "Explode", 5 is "ExplodeW", and 7 to 9 are "ExplodeSB",
    /// "ExplodeSR" and "ExplodeSBR".
    /// </summary>
    public readonly GameObject[] Effects;

    /// <summary>The weapon ids (indices of D_WeaponUI).</summary>
    public const int Cannon = 0, MachineGun = 1, Laser = 2, Vertical = 3, Fighter = 4, Generator = 5, AA = 6, BladeW = 7;
    /// <summary>The ships that carry each special weapon in their first weapon set.</summary>
    public const int LaserShip = 2, VerticalShip = 3, FighterShip = 4, ShieldShip = 5, AAShip = 7, BladeShip = 8;

    /// <summary>
    /// LayerMask.NameToLayer gives -1 for a layer name that is not set up in the project, and Unity
    /// rejects -1 as a GameObject layer. So "Plane", "Shielter" and "Body" must exist as layers.
    /// </summary>
    static int Layer(string name) => LayerMask.NameToLayer(name);

    public Prefabs()
    {
        Effects = new[] { "Explode", "ExplodeAA", "ExplodeC", "ExplodeP", "ExplodePC", "ExplodeW", "ExplodeWB", "ExplodeSB", "ExplodeSR", "ExplodeSBR" }
            .Select(n => Make(Obj(n))).ToArray();
        // One texture per mark, named "mark0" up to one below MarkCount; with a MarkCount of 3
        // these are mark0, mark1 and mark2.
        Marks = Enumerable.Range(0, MarkCount).Select(i => Tex("mark" + i)).ToArray();
        HPBar = Bar("HPBar");
        HPTGTBar = Bar("HPTGTBar");
        AbilityShow = Make(Obj("AbilityShow"));

        // The five numbered Image children are added before Make so the prefab holds them. Hull
        // hands this same ReferLine to every ship's Const00_DrageEven as ARSET.
        ReferLine = Obj("ReferLine");
        ReferLine.With<Canvas>();
        for (int i = 1; i <= 5; i++) Obj(i.ToString(), ReferLine).With<Image>();
        Make(ReferLine);

        // Shell is the one projectile that both the Cannon and MachineGun turrets slot, so it must
        // exist before Weapons is built.
        Shell = Obj("Shell", null, 0, 0, 8, 8);
        Shell.With<Common01_Projectile>(p =>
        {
            p.type = 2; p.topSpeed = 300; p.acceleration = 30; p.explodeRange = 10;
            p.normalDamage = 40; p.weekDamage = 20; p.mustExplode = true; p.antiAir = false; p.antiSea = true;
        });
        Make(Shell);

        // Beam takes Effects 0, 5, 7, 8 and 9 by index, so Effects has to be filled first.
        Beam = Obj("Beam", null, 0, 0, 100, 128);
        Beam.With<Canvas>();
        Beam.With<Common10_SuperWeapon>(b =>
        {
            b.damageing = false; b.normalDamage = 50; b.weekDamage = 20; b.explodeRange = 10;
            b.explode = Effects[0]; b.explodeW = Effects[5]; b.explodeSB = Effects[7]; b.explodeSR = Effects[8]; b.explodeSBR = Effects[9];
        });
        Make(Beam);

        Plane = Obj("Plane", null, 0, 0, 20, 20);
        Plane.layer = Layer("Plane");
        Plane.With<Canvas>();
        Plane.With<CircleCollider2D>(c => c.radius = 10);
        Plane.With<NetworkView>();
        // In the prefab the plane's health script starts disabled and its "Bar" child starts
        // inactive.
        Plane.With<Common08_HealthPointObj>(h => { h.HP = 40; h.enabled = false; });
        var planeBar = Obj("Bar", Plane).Tagged("UI").Inactive();
        planeBar.With<Canvas>();
        Obj("Fill", planeBar, 0, 0, 20, 3).Tagged("UI").With<Image>();
        Plane.tag = "Plane";
        Plane.With<Common05_Plane>(p =>
        {
            p.topSpeed = 200; p.acceleration = 20; p.explodeRange = 12; p.times = 2; p.timeGape = 0.1f;
            p.normalDamage = 30; p.weekDamage = 10; p.rota = 180; p.smoke = Effects[0];
        });
        Make(Plane);

        Shield = Obj("Shield", null, 0, 0, 120, 120);
        Shield.With<Canvas>();
        Shield.With<Animator>();
        Shield.With<NetworkView>();
        Shield.With<Common04_Generator>(g => { g.energyMax = 100; g.energyRecover = 20; });
        // The collider sits on a "Field" child because a layer belongs to a whole GameObject. Only
        // the child goes on the "Shielter" layer, while the Shield root keeps its own layer.
        var field = Obj("Field", Shield);
        field.layer = Layer("Shielter");
        field.With<CircleCollider2D>(c => c.radius = 60);
        Make(Shield);

        Missile = Obj("Missile", null, 0, 0, 6, 6);
        Missile.With<Common07_Missile>(m => { m.topSpeed = 300; m.acceleration = 30; m.explodeRange = 10; m.normalDamage = 20; m.rota = 240; });
        Make(Missile);

        // Blade is only an empty "BladeArm" object made into a prefab; the Blade turret slots it.
        Blade = Make(Obj("BladeArm"));

        // Entry n must be the weapon whose id is n and whose name starts with "n_", since
        // D_WeaponUI is indexed by these ids. Every entry except 6 goes through Turret and gets a
        // Common00_Turrets; entry 6 goes through AutoTurret and gets a Common06_AutoTurrets. The
        // special weapons pass their own tags: "SPTurret", "Jetter" or "Generator".
        Weapons = new[]
        {
            Turret("0_Cannon", t => { t.type = 4; t.projectile = true; t.nextCD = 1.5f; t.ammoAsk = 4; t.sloted = Shell; }),
            Turret("1_MachineGun", t => { t.type = 1; t.projectile = true; t.times = 3; t.ammoAsk = 12; t.timeGape = 0.1f; t.nextCD = 1; t.lostRange = 20; t.lostAngle = 4; t.sloted = Shell; }),
            Turret("2_Laser", t => { t.type = 10; t.specWeapon = true; t.spLaser = true; t.times = 0; t.nextCD = 2; t.sloted = Beam; }, "SPTurret"),
            Turret("3_Vertical", t => { t.type = 10; t.specWeapon = true; t.spVertical = true; t.times = 0; t.nextCD = 2; t.sloted = Beam; }, "SPTurret"),
            Turret("4_Fighter", t => { t.type = 0; t.specWeapon = true; t.spJetter = true; t.times = 0; t.timeGape = 1; t.sloted = Plane; }, "Jetter"),
            Turret("5_Shield", t => { t.type = 8; t.specWeapon = true; t.times = 0; t.timeGape = 0.5f; t.nextCD = 5; t.sloted = Shield; }, "Generator"),
            AutoTurret("6_AAMissile"),
            Turret("7_Blade", t => { t.type = 10; t.specWeapon = true; t.spBlade = true; t.times = 0; t.sloted = Blade; }, "SPTurret"),
        };

        // Names fit the "ID_Name_type" pattern, with the type cycling 0 to 3: item 6 becomes
        // "6_Item6_2". Item 4 alone gets value 20 and all others get 10; isPercent holds for even
        // ids.
        Items = Enumerable.Range(0, ItemCount).Select(i =>
        {
            var item = Obj($"{i}_Item{i}_{i % 4}", null, 0, 0, 40, 40);
            item.With<Image>();
            item.With<Common12_item>(c =>
            {
                c.Cname = "道具" + i; c.value = i == 4 ? 20 : 10; c.valuePlus = 5; c.isPercent = i % 2 == 0;
                c.info = "說明"; c.infoE = "Item " + i;
            });
            return Make(item);
        }).ToArray();

        // Ship(i) runs for i from 0 to ShipCount - 1. Each ship's weapon slots hold ids into
        // Weapons, not the prefabs themselves.
        Ships = Enumerable.Range(0, ShipCount).Select(Ship).ToArray();
        // Enemy reads the third and fourth name parts as the hull's x and y, so "3_B_2_4_5" makes
        // a 2 by 4 hull. Enemy 4 sets the sub flags, enemy 5 carries a Fighter, and enemy 6, given
        // weapon -1, carries nothing.
        Enemies = new[]
        {
            Enemy("0_A_1_2_0"), Enemy("1_A_2_3_1"), Enemy("2_A_1_3_2"), Enemy("3_B_2_4_5"), Enemy("4_S_1_2_1", sub: true),
            Enemy("5_C_1_3_1", weapon: Fighter), Enemy("6_T_1_2_0", weapon: -1),
        };

        // Each cargo is a 1 by 1 hull whose type number goes to its Common03_HealthPoint; CargoEQ
        // and CargoSHIP share type 4.
        CargoEQ = Cargo("CargoEQ", 4); CargoCASH = Cargo("CargoCASH", 1); CargoEXP = Cargo("CargoEXP", 3);
        CargoSHIP = Cargo("CargoSHIP", 4); CargoITEM = Cargo("CargoITEM", 5);
        // Ports come last because Port copies Weapons[Cannon].
        Ports = new[] { Port("0_Port") };
    }

    /// <summary>
    /// Fill only copies references, so it must run after construction. Each d.Explode field takes
    /// the Effects entry with the matching name: ExplodeAA is Effects[1] because "ExplodeAA" is
    /// second in the list.
    /// </summary>
    public void Fill(Self03_Data d)
    {
        d.Explode = Effects[0]; d.ExplodeAA = Effects[1]; d.ExplodeC = Effects[2]; d.ExplodeP = Effects[3]; d.ExplodePC = Effects[4];
        d.ExplodeW = Effects[5]; d.ExplodeWB = Effects[6]; d.ExplodeSB = Effects[7]; d.ExplodeSR = Effects[8]; d.ExplodeSBR = Effects[9];
        d.HPBar = HPBar; d.HPTGTBar = HPTGTBar; d.abilityShow = AbilityShow;
        d.CargoEQ = CargoEQ; d.CargoCASH = CargoCASH; d.CargoEXP = CargoEXP; d.CargoSHIP = CargoSHIP; d.CargoITEM = CargoITEM;
        d.D_WeaponUI = Weapons; d.D_ItemUI = Items; d.D_Ship = Ships; d.D_Com = Enemies; d.D_Port = Ports; d.teamMark = Marks;
    }

    /// <summary>
    /// Every prefab goes through Engine.MakePrefab, and the arrays keep what it returns.
    /// </summary>
    static GameObject Make(GameObject go) => Engine.MakePrefab(go);

    static GameObject Bar(string name)
    {
        var bar = Obj(name, null, 0, 0, 40, 6);
        // The Fill child is tagged "UI" and is a little smaller than the 40 by 6 bar.
        Obj("Fill", bar, 0, 0, 36, 4).Tagged("UI").With<Image>();
        return Make(bar);
    }

    /// <summary>
    /// With(set) adds a Common00_Turrets and applies set to it, since set is an Action of that
    /// type. The tag defaults to "Turret"; the special weapons pass their own.
    /// </summary>
    static GameObject Turret(string name, System.Action<Common00_Turrets> set, string tag = "Turret")
    {
        var t = Obj(name, null, 0, 0, 12, 12).Tagged(tag);
        t.With<Canvas>();
        t.With(set);
        Obj("Muzzle", t, 0, 6, 2, 2).Tagged("UI");
        return Make(t);
    }

    /// <summary>
    /// Unlike Turret, this is an instance method because it reads the Missile field. The
    /// constructor sets Missile before it builds Weapons.
    /// </summary>
    GameObject AutoTurret(string name)
    {
        var t = Obj(name, null, 0, 0, 12, 12).Tagged("AutoTurret");
        t.With<CircleCollider2D>(c => c.radius = 120);
        t.With<Common06_AutoTurrets>(a => { a.sloted = Missile; a.times = 1; a.CD = 1; });
        return Make(t);
    }

    /// <summary>The parts of every ship: a body collider on the Body layer, a core, and the scripts.</summary>
    GameObject Hull(string name, int x, int y, string tag)
    {
        // The hull spans x by y blocks: a 2 by 3 ship is 2 * BlockSize wide and 3 * BlockSize
        // tall.
        var ship = Obj(name, null, 0, 0, x * BlockSize, y * BlockSize).Tagged(tag);
        ship.With<Con01_Ship>();
        // The health, drag and shape scripts start disabled in the prefab. Ship, Enemy and Cargo
        // fetch some of these components by GetComponent to adjust them after Hull returns.
        ship.With<Common03_HealthPoint>(h => { h.YSize = 4; h.enabled = false; });
        ship.With<Const00_DrageEven>(c => { c.ARSET = ReferLine; c.SP0 = 40; c.time = 5; c.enabled = false; });
        ship.With<Con00_DragShape>(c => c.enabled = false);
        ship.With<NetworkView>();
        ship.With<Connect05_Constructer>();
        var body = Obj("Body", ship, 0, 0, x * BlockSize, y * BlockSize).Tagged("Body");
        body.layer = Layer("Body");
        body.With<Image>();
        // hw and hh are the half-extents minus 2, so the collider's corners sit 2 units inside the
        // body's edges: a hull 72 units wide gets hw = 34.
        float hw = x * BlockSize / 2f - 2, hh = y * BlockSize / 2f - 2;
        body.With<PolygonCollider2D>(p => p.points = new[] { new Vector2(-hw, -hh), new Vector2(hw, -hh), new Vector2(hw, hh), new Vector2(-hw, hh) });
        // The core is also on the Body layer, as a radius-4 circle filling its 8 by 8 square.
        var core = Obj("Core", ship, 0, 0, 8, 8).Tagged("Core");
        core.layer = Layer("Body");
        core.With<CircleCollider2D>(c => c.radius = 4);
        return ship;
    }

    /// <summary>Ship i: sizes, supply, class, rank, strength, stage and weapon sets vary with i.</summary>
    GameObject Ship(int i)
    {
        // x cycles 1 to 2, y cycles 2 to 4 and supply cycles 1 to 5 as i grows. Ship 7 gets x 2, y
        // 3, supply 3 and the name "7_Ship7_2_3_3".
        int x = 1 + i % 2, y = 2 + i % 3, supply = 1 + i % 5;
        var ship = Hull($"{i}_Ship{i}_{x}_{y}_{supply}", x, y, "Untagged");
        var con = ship.GetComponent<Con01_Ship>();
        con.Cname = "艦" + i;
        con.type = (sbyte)(i % 7);
        // The i % 4 == 3 test wins over i % 2: ships 3 and 7 get rank 2, other odd ships get 1,
        // and even ships get 0.
        con.rank = i % 4 == 3 ? 2 : i % 2;
        con.strength = i < 27 ? 10 : 20;
        // Ships 10 to 39 get stage i - 5 (ship 12 gets 7). Ships 40 to 49 get -(i - 38) (ship 45
        // gets -7). All others get 0.
        con.getStage = i >= 10 && i < 40 ? i - 5 : i >= 40 && i < 50 ? -(i - 38) : 0;
        // Only the six ship constants have a special first weapon. ShieldShip maps to Generator,
        // the "5_Shield" turret, and every other ship leads with a Cannon.
        int special = i switch
        {
            LaserShip => Laser, VerticalShip => Vertical, FighterShip => Fighter, ShieldShip => Generator,
            AAShip => AA, BladeShip => BladeW, _ => Cannon
        };
        // Two mount positions sit y * 9 above and below the centre: a 3-high ship gets (0, 27) and
        // (0, -27).
        con.WeaponPos = new[] { new Vector3(0, y * 9, 0), new Vector3(0, -y * 9, 0) };
        // Even ships get four weapon ids and odd ships get two. LaserShip 2 gets Laser, Cannon,
        // Cannon, MachineGun; VerticalShip 3 gets Vertical, MachineGun.
        con.WeaponSlots = i % 2 == 0 ? new[] { special, Cannon, Cannon, MachineGun } : new[] { special, MachineGun };
        return Make(ship);
    }

    GameObject Enemy(string name, bool sub = false, int weapon = Cannon)
    {
        // The name needs at least four "_" parts, with whole numbers in the third and fourth.
        // Otherwise int.Parse throws, or the index runs past the array.
        var parts = name.Split('_');
        // Every enemy hull carries the "Player2" tag, the same tag the right-hand battle board
        // gets.
        var ship = Hull(name, int.Parse(parts[2]), int.Parse(parts[3]), "Player2");
        var con = ship.GetComponent<Con01_Ship>();
        con.rank = 1;
        // A negative weapon gives empty position and slot arrays; any other value gives one slot
        // at the centre.
        con.WeaponPos = weapon < 0 ? new Vector3[0] : new[] { Vector3.zero };
        con.WeaponSlots = weapon < 0 ? new int[0] : new[] { weapon };
        ship.GetComponent<Common03_HealthPoint>().isSub = sub;
        ship.GetComponent<Const00_DrageEven>().sub = sub;
        return Make(ship);
    }

    GameObject Cargo(string name, int type)
    {
        // The name follows the ship pattern and describes a 1 by 1 hull with supply 1; the hull is
        // tagged "CD".
        var cargo = Hull("0_" + name + "_1_1_1", 1, 1, "CD");
        var hp = cargo.GetComponent<Common03_HealthPoint>();
        hp.initHP = 30; hp.type = type;
        var con = cargo.GetComponent<Con01_Ship>();
        con.WeaponPos = new Vector3[0];
        con.WeaponSlots = new int[0];
        return Make(cargo);
    }

    /// <summary>A port: two defence turrets with health, one facility, and its fixed cells.</summary>
    GameObject Port(string name)
    {
        var port = Obj(name, null, 0, 0, 360, 360);
        var defense = Enumerable.Range(0, 2).Select(k =>
        {
            // Each defence is a copy of the Cannon turret prefab, so it keeps that turret's
            // Common00_Turrets settings and Muzzle child. It then gets health and a core of its
            // own.
            var d = Object.Instantiate(Weapons[Cannon]);
            d.name = "Defense" + k;
            // With worldPositionStays false the copy keeps its local values under the port. It is
            // then placed at x -150, at y -100 for k 0 and y 100 for k 1.
            d.transform.SetParent(port.transform, false);
            ((RectTransform)d.transform).anchoredPosition = new Vector2(-150, -100 + 200 * k);
            d.layer = 8;
            d.With<Common03_HealthPoint>(h => h.initHP = 100);
            var core = Obj("Core", d, 0, 0, 12, 12).Tagged("Core");
            core.layer = Layer("Body");
            core.With<CircleCollider2D>(c => c.radius = 8);
            // The defences and the facility start inactive in the port prefab. The facility's
            // Common15_Distructor and Self15_PortInitial both hold the same defence array.
            d.SetActive(false);
            return d;
        }).ToArray();
        var facility = Obj("Facility", port, -150, 0, BlockSize, BlockSize);
        facility.layer = 8;
        facility.With<Common03_HealthPoint>(h => h.initHP = 50);
        var fb = Obj("Body", facility, 0, 0, BlockSize, BlockSize).Tagged("Body");
        fb.layer = Layer("Body");
        fb.With<BoxCollider2D>(b => b.size = new Vector2(BlockSize, BlockSize));
        facility.With<Common15_Distructor>(c => c.distruct = defense);
        facility.SetActive(false);
        port.With<Self15_PortInitial>(p =>
        {
            p.defense = defense;
            p.facility = new[] { facility };
            p.dePos = new[] { new Vector2(0, 2), new Vector2(0, 7), new Vector2(1, 4) };
        });
        return Make(port);
    }
}
