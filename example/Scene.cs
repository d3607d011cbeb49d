// Unity's part for Laser.io: Build makes in code the scene and the prefabs that the scripts' public fields
// expect (the least the jobs need; blank sprites, no art) and loads the scene with its login menu.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The engine is reset, the network disconnected, the random seed fixed at 1 and the input
    /// cleared, so every run starts from the same state.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        PhotonNetwork.Disconnect();
        Random.InitState(1);
        Input.axes.Clear();
        GameObject change = Canvas("Change weapon");
        change.AddComponent<Canvas_changeweapon>();
        // Six player prefabs are made: each of the three kinds in a user version and an AI
        // version. Their names match the Players and AIs lists given to Player_Oninit.
        foreach (var (name, shell, sword) in new[] { ("Player", false, false), ("Shell", true, false), ("Sword", false, true) })
        {
            Player(name, shell, sword, false);
            Player("AI " + name, shell, sword, true);
        }

        GameObject color = Canvas("Colour");
        ColorMenu menu = color.AddComponent<ColorMenu>();
        menu.Rslider = Add<Slider>("R", color);
        menu.Gslider = Add<Slider>("G", color);
        menu.Bslider = Add<Slider>("B", color);
        menu.player = Add<SpriteRenderer>("Preview", color).gameObject;

        GameObject login = Canvas("Login menu");
        LoginMenu loginmenu = login.AddComponent<LoginMenu>();
        loginmenu.Infield = Add<InputField>("Name", login);
        loginmenu.colorCanvas = color;
        Add<Text>("High score", login).gameObject.AddComponent<HighScoreText>();

        GameObject ui = Canvas("Game UI");
        ui.AddComponent<UpgradeUI>();
        ExpBar expbar = Add<ExpBar>("Exp bar", ui);
        expbar.Bar = Obj("Bar", expbar.gameObject);
        expbar.tex = Add<Text>("Exp", expbar.gameObject);
        expbar.texlv = Add<Text>("Lv", expbar.gameObject);
        // Both entries point at the same weapon-change canvas.
        expbar.Prefabs = new[] { change, change };
        GameObject button = Obj("Launch button", ui);
        button.AddComponent<Button>();
        button.AddComponent<Image>();
        button.AddComponent<LaunchButton>().Mytext = Add<Text>("Launch", button);
        Add<Text>("Leader board", ui).gameObject.AddComponent<LeaderBoard>().tex_score = Add<Text>("Scores", ui);

        // Player_datacollect finds the login menu and Storage through the "Gamecontrol" tag.
        GameObject control = Obj("Game control", null, "Gamecontrol");
        Player_Oninit init = control.AddComponent<Player_Oninit>();
        init.Players = new[] { "Player", "Shell", "Sword" };
        init.AIs = new[] { "AI Player", "AI Shell", "AI Sword" };
        init.AInum = 5;
        init.GameUI = ui;
        init.Loginmenu = login;
        control.AddComponent<Storage>();

        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<Camera_follow>();
        // The camera's collider has a radius of 15 units.
        cam.AddComponent<Collider2D>().radius = 15;
        NameCheck names = cam.AddComponent<NameCheck>();
        names.Parent = Canvas("Names");
        names.Tex = Add<Text>("Name tag").gameObject;
        names.Tex.tag = "CanvasName";
        names.Tex.AddComponent<Text_playername>();

        BGInit bg = Add<BGInit>("Background");
        bg.BG = Add<SpriteRenderer>("Tile").gameObject;
        bg.width = bg.height = 10;
        // The background is laid out with tiles of size 10, three across and three down.
        bg.width_number = bg.height_number = 3;
        bg.Invisiablewalls = Obj("Invisiable walls");
        HealthbarItem bar = Add<HealthbarItem>("Item health bar");
        bar.A = Add<SpriteRenderer>("A", bar.gameObject);
        bar.B = Add<SpriteRenderer>("B", bar.gameObject);
        // There are two item kinds: 20 exp with 10 hp, and 100 exp with 40 hp. itemnum holds 10
        // and 4 alongside them in the same order.
        bg.item = new[] { Item(20, 10, bar.gameObject), Item(100, 40, bar.gameObject) };
        bg.itemnum = new[] { 10, 4 };

        // Only these four objects are passed to Engine.Load. The login menu is placed as a copy
        // made by Instantiate.
        foreach (GameObject g in new[] { control, cam, names.Parent, bg.gameObject }) Engine.Load(g);
        Object.Instantiate(login, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// The tag defaults to "Untagged", and the object has no parent unless one is given.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        return g;
    }
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();
    static GameObject Canvas(string name)
    {
        GameObject g = Obj(name);
        g.AddComponent<Canvas>();
        g.AddComponent<CanvasAutoLocate>();
        return g;
    }

    static GameObject Item(int exp, int hp, GameObject healthbar)
    {
        GameObject g = Obj("Item", null, "Item");
        // Items go on layer 8 with a kinematic body, so they are not pushed by physics.
        g.layer = 8;
        g.AddComponent<Collider2D>();
        Rigidbody2D body = g.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.drag = 1;
        Item_floating item = g.AddComponent<Item_floating>();
        item.exp = exp;
        item.Maxhp = hp;
        // Each item's strength is drawn from the range -50 to 50.
        item.StrengthMin = -50;
        item.StrengthMax = 50;
        item.Healthbar_pfb = healthbar;
        item.healthbar_position = new Vector3(0, -0.8f);
        return g;
    }

    // A player prefab: its laser has its own PhotonView; a shell's warning pictures are what hurts.
    static void Player(string name, bool shell, bool sword, bool ai)
    {
        GameObject p = Obj(name, null, "Player");
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Collider2D>();
        p.AddComponent<PhotonView>();
        p.AddComponent<SmoothSyncMovement>();
        Player_datacollect data = p.AddComponent<Player_datacollect>();
        // The plain "Player" prefab gets 0 for both change values, and every other prefab gets 1.
        data.FirstChange = data.SecondChange = name == "Player" ? 0 : 1;
        Player_movement move = p.AddComponent<Player_movement>();
        move.sword = sword;
        // AI prefabs keep Player_movement disabled and are driven by AI_movement instead.
        move.enabled = !ai;
        if (ai)
        {
            AI_movement brain = p.AddComponent<AI_movement>();
            brain.sword = sword;
            brain.shell = shell;
        }
        HealthBar hp = Add<HealthBar>("Health bar", p);
        hp.A = Add<SpriteRenderer>("A", hp.gameObject);
        hp.B = Add<SpriteRenderer>("B", hp.gameObject);
        GameObject l = Obj("Laser", p);
        l.AddComponent<PhotonView>();
        Player_Laser laser = l.AddComponent<Player_Laser>();
        laser.damage = 10;
        laser.Pdata = data;
        laser.PM = move;
        laser.Shell = shell;
        laser.Sword = sword;
        GameObject beam = Obj("Beam", l);
        // The beam sits 3 units ahead of the laser with a 2.5-unit hit radius. It stays inactive
        // until fired.
        beam.transform.localPosition = new Vector3(0, 3);
        beam.AddComponent<Collider2D>().radius = 2.5f;
        beam.AddComponent<Laser_detect>().PL = laser;
        beam.SetActive(false);
        GameObject warning = shell ? beam : Obj("Warning", l);
        if (!shell) warning.AddComponent<Warining_selfscale>();
        laser.Warning = new[] { warning };
        laser.Laser = shell ? new GameObject[0] : new[] { beam };
        laser.Claws = new[] { Add<Claws_random>("Claw", l) };
        // Each prefab is registered under the same name that Player_Oninit's lists use.
        PhotonNetwork.PrefabCache[name] = p;
    }
}
