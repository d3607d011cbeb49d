/*
 * Drives the game end to end: each test rebuilds the scene, steps frames with Engine.Frame and
 * asserts on the scripts' state, and Dispose fails any test whose captured console output contains
 * an error. Join stands in for the login menu's buttons and returns the player the UpgradeUI
 * points at, while the other helpers place objects, fire lasers and set scores. Console, the
 * engine and PlayerPrefs are static and shared, so the assembly runs tests one at a time and the
 * constructor resets scene and preferences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    StringWriter log = new StringWriter();
    /// <summary>
    /// Console output goes into log before anything runs, so Dispose sees every Debug.LogError,
    /// which is prefixed with Error, including exceptions the engine catches from scripts.
    /// </summary>
    public GameTests() { Console.SetOut(log); PlayerPrefs.DeleteAll(); Scene.Build(); Run(0.04f); }
    public void Dispose() => Assert.DoesNotContain("Error", log.ToString()); // no script threw

    static T Find<T>() where T : class => Program.Find<T>();
    /// <summary>
    /// Each frame is 0.02 s, so Run(1) steps 50 frames.
    /// </summary>
    static void Run(float seconds) { for (int i = 0; i < seconds * 50; i++) Engine.Frame(); }
    static Player_datacollect Join(string name, bool online = false)
    {
        Find<LoginMenu>().Infield.text = name;
        if (online) Find<LoginMenu>().Jointhegame(); else Find<LoginMenu>().JointhegameOffline();
        // Five frames cover Photon's chain, where each callback waits a frame: online,
        // OnConnectedToMaster, the failed random join and OnJoinedRoom run in frames one to three.
        Run(0.1f);
        return Find<UpgradeUI>().Pdata;
    }
    static Player_datacollect[] AIs => Object.FindObjectsOfType<AI_movement>().Select(a => a.Pdata).ToArray();
    static Player_datacollect Still(Player_datacollect ai) { ai.GetComponent<AI_movement>().enabled = false; return ai; }
    /// <summary>
    /// Places c 3 units along p's local up axis: at rotation 0 that is straight above p, at 270 it
    /// is 3 units to the right.
    /// </summary>
    static void InFront(Player_datacollect p, Component c) => c.transform.position = p.transform.position + p.transform.rotation * new Vector3(0, 3);
    /// <summary>
    /// 2.3 s outlasts the 2.2 s cooldown measured for the default weapon, so the button is ready
    /// again.
    /// </summary>
    static void Fire() { Find<LaunchButton>().Launch(); Run(2.3f); }
    static Item_floating Item(int hp) => Object.FindObjectsOfType<Item_floating>().First(i => i.Maxhp == hp);
    static GameObject Beam(Component p) => p.gameObject.GetComponentInChildren<Laser_detect>().gameObject;
    static void Score(Player_datacollect p, int score) { p.PV.RPC("UpdateScore", PhotonTargets.All, score); p.expbar.UpdateExp(); }

    [Fact]
    public void OnlineJoinCutsTheNameAndSpawnsThePlayerWithItsUI()
    {
        Player_datacollect me = Join("LongerThanTen", true);
        Assert.True(PhotonNetwork.inRoom && !PhotonNetwork.offlineMode && me.PV.isMine && Find<LoginMenu>() == null);
        // The name is cut to its first ten characters.
        Assert.Equal("LongerThan", me.Name);
        Assert.Equal(me.GetComponent<Player_movement>(), Find<LaunchButton>().PM);
        Assert.Equal(Find<Camera>(), Find<UpgradeUI>().GetComponent<Canvas>().worldCamera);
    }

    [Fact]
    public void OfflineJoinAddsAIPlayersAsSceneObjects()
    {
        Player_datacollect me = Join("");
        Assert.True(PhotonNetwork.offlineMode && me.Name == "" && AIs.Length == 5);
        // AIs have owner 0, the scene, while the local player has owner 1, the actor set when the
        // room is created; all share the user's exp bar.
        Assert.All(AIs, a => Assert.True(a.PV.ownerId == 0 && me.PV.ownerId == 1 && a.expbar == me.expbar && a.Name.StartsWith("AI ")));
    }

    [Fact]
    public void AIPlayersMoveAndFireWithTheirCooldown()
    {
        Join("x");
        Player_datacollect[] ais = AIs;
        Vector3[] start = ais.Select(a => a.transform.position).ToArray();
        List<float>[] shots = ais.Select(a => new List<float>()).ToArray();
        bool[] was = new bool[ais.Length];
        for (int f = 0; f < 500; f++)
        {
            Run(0.02f);
            for (int i = 0; i < ais.Length; i++)
            {
                // A shot is counted on the frame the beam turns on, not on every frame while it
                // stays on.
                if (Beam(ais[i]).activeSelf && !was[i]) shots[i].Add(Time.time);
                was[i] = Beam(ais[i]).activeSelf;
            }
        }
        for (int i = 0; i < ais.Length; i++) // 10 s: a sword's cooldown is 7 s, the others' 2.2 s
            Assert.True(shots[i].Count >= 2 && shots[i].Skip(1).Zip(shots[i], (b, a) => b - a).Min() > (i == 2 ? 6.9f : 2.1f));
        Assert.All(ais.Select((a, i) => a.transform.position - start[i]), d => Assert.NotEqual(0, d.x));
    }

    [Fact]
    public void ChosenColourPreviewsAndColoursTheNextPlayer()
    {
        Find<LoginMenu>().Setcolor();
        Run(0.04f);
        Assert.Null(Find<LoginMenu>());
        ColorMenu menu = Find<ColorMenu>();
        menu.ChangeColor(3);
        menu.ChangeR(0.5f);
        Run(0.02f);
        // ChangeColor(3) then ChangeR(0.5) leaves the preview at red 0.5, green 0, blue 1, and the
        // blue slider at 1.
        Assert.Equal(new Color(0.5f, 0, 1), menu.player.GetComponent<SpriteRenderer>().color);
        Assert.Equal(1, menu.Bslider.value);
        menu.Return();
        Run(0.04f);
        Assert.Equal(new Color(0.5f, 0, 1), Join("c").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void LoginMenuShowsRatesAndSharesTheHighScore()
    {
        PlayerPrefs.SetInt("Hiscore", 42);
        Scene.Build();
        Run(0.04f);
        Assert.Equal("42", Find<HighScoreText>().GetComponent<Text>().text);
        Find<LoginMenu>().rateus();
        Find<LoginMenu>().SocialSharing();
        Assert.Contains("Like Laser.io? Please rate us to support future updates!", log.ToString());
        Assert.Contains("I reached 42 in Laser.io!", log.ToString());
    }

    [Fact]
    public void WorldTilesTheMapThenPlacesAndTopsUpItems()
    {
        SpriteRenderer[] tiles = Find<BGInit>().gameObject.GetComponentsInChildren<SpriteRenderer>();
        Assert.Equal((49, 24), (tiles.Length, tiles.Count(t => t.color.Equals(Color.gray))));
        Assert.Null(GameObject.FindWithTag("Item"));
        Join("w");
        Assert.Equal(14, GameObject.FindGameObjectsWithTag("Item").Length);
        // Items are counted just before and just after the 30 s mark, where one more item must
        // appear.
        Run(29.8f);
        int items = GameObject.FindGameObjectsWithTag("Item").Length;
        Run(0.2f);
        Assert.Equal(items + 1, GameObject.FindGameObjectsWithTag("Item").Length);
    }

    [Fact]
    public void PlayerMovesByTheAxesStandsWhileItsLaserFiresAndTheCameraFollows()
    {
        Player_datacollect me = Join("m");
        Input.axes["Vertical"] = 1;
        Run(1);
        // Holding Vertical for 1 s moves the player 3 units up, checked to one decimal place.
        Assert.Equal(3, me.transform.position.y, 1);
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = 0;
        Run(3);
        // Angle 270 turns local up (0, 1) into (1, 0), so the player faces the direction of the
        // Horizontal input.
        Assert.Equal(270, me.transform.rotation.eulerAngles.z, 0);
        Find<LaunchButton>().Launch();
        Run(1.02f);
        Vector3 at = me.transform.position;
        Run(0.1f);
        // Firing holds the player still while the beam is out, even with Horizontal still held.
        Assert.Equal(at, me.transform.position);
        Input.axes.Clear();
        Run(2);
        Vector3 d = Find<Camera>().transform.position - me.transform.position;
        Assert.True(Math.Abs(d.x) < 0.05 && Math.Abs(d.y) < 0.05);
    }

    [Theory]
    [InlineData(0, 1, 0.2f, 2.2f)]
    [InlineData(1, 0, 1, 2.2f)]
    [InlineData(2, 0, 6, 7)]
    public void LaunchFiresEachKindAndTheButtonRefillsOverTheCooldown(int code, float start, float length, float cooldown)
    {
        Join("f");
        if (code > 0) Find<Player_Oninit>().ChangePlayer(code);
        Player_datacollect me = Find<UpgradeUI>().Pdata;
        Find<LaunchButton>().Launch();
        float t0 = Time.time;
        var on = new List<float>();
        while (!Find<LaunchButton>().GetComponent<Button>().interactable)
        {
            Run(0.02f);
            if (Beam(me).activeSelf) on.Add(Time.time - t0);
            // Halfway through the 1 s before the default beam, the warning is scaled to 0.5.
            if (code == 0 && Math.Abs(Time.time - t0 - 0.5f) < 0.01f) Assert.Equal(0.5f, me.gameObject.GetComponentInChildren<Warining_selfscale>().transform.localScale.x, 1);
        }
        // Compared rounded to 0.1 s: when the beam first shows, how long it shows (frames times
        // 0.02 s) and how long the button stays disabled. For code 0 that is 1 s, 0.2 s and 2.2 s.
        Assert.Equal((start, length, cooldown), ((float)Math.Round(on[0], 1), (float)Math.Round(on.Count * 0.02f, 1), (float)Math.Round(Time.time - t0, 1)));
        Assert.Equal(1, Find<LaunchButton>().GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void LaserHitsItemsForScoreAndLevel()
    {
        Player_datacollect me = Join("i");
        Item_floating big = Item(40), small = Item(10);
        InFront(me, big);
        Fire();
        SpriteRenderer bar = big.gameObject.GetComponentInChildren<HealthbarItem>().B;
        // One hit takes 10 hp, leaving 30 of 40, so the health bar is 0.75 wide and still green.
        Assert.Equal((30, 0.75f, Color.green), (big.hp, bar.transform.localScale.x, bar.color));
        big.transform.position = new Vector3(99, 99);
        InFront(me, small);
        Fire();
        // The 10 hp item dies from one hit, and a destroyed object converts to false.
        Assert.False(small);
        Assert.Equal((20, 1, "Lv.1"), (me.Score, me.Level, me.expbar.texlv.text));
        Assert.StartsWith("#1  i\n", Find<LeaderBoard>().GetComponent<Text>().text);
    }

    [Fact]
    public void ExpBarLevelsByTheUpgradeSteps()
    {
        Player_datacollect me = Join("e");
        foreach (var (score, level) in new[] { (9, 0), (10, 1), (29, 1), (30, 2), (60, 3) })
        {
            // Levels step at 10, 30 and 60 points: 9 gives Lv.0 and 29 is still Lv.1.
            Score(me, score);
            Assert.Equal("Lv." + level, me.expbar.texlv.text);
        }
        Assert.Equal((3, 130f), (me.Level, me.MaxHp));
    }

    [Fact]
    public void KilledPlayerCreditsItsKillerAndTheUserGoesBackToLogin()
    {
        Player_datacollect me = Join("me"), ai = Still(AIs[0]);
        ai.PV.RPC("UpdateScore", PhotonTargets.All, 30);
        ai.hp = 10;
        InFront(me, ai);
        Fire();
        // The user started at 0, so its 30 points are the dead AI's score.
        Assert.True(!ai && me.Score == 30);
        Player_datacollect killer = Still(AIs[0]);
        int before = killer.Score;
        me.hp = 10;
        InFront(killer, me);
        // Launched directly rather than through the button; 1.3 s covers the 1 s before the beam
        // appears.
        killer.gameObject.GetComponentInChildren<Player_Laser>().LaunchLaser();
        Run(1.3f);
        Assert.True(!me && Find<UpgradeUI>() == null && Find<LoginMenu>() != null);
        // The killer gains the user's 30 points, and 30 becomes the saved high score.
        Assert.Equal((before + 30, 30), (killer.Score, PlayerPrefs.GetInt("Hiscore")));
        // The dead player's view id is dropped from Storage's ids.
        Assert.DoesNotContain(me.PV.viewID, Find<Storage>().Sid);
        Join("again");
        // After rejoining, the leaderboard shares Storage's score array rather than holding its
        // own.
        Assert.Same(Find<Storage>().Sscore, Find<LeaderBoard>().LBscore);
        Assert.StartsWith("#1  " + killer.Name, Find<LeaderBoard>().GetComponent<Text>().text);
    }

    [Fact]
    public void HurtRules()
    {
        Player_datacollect me = Join("h"), ai = Still(AIs[0]), other = Still(AIs[1]);
        InFront(ai, other);
        ai.gameObject.GetComponentInChildren<Player_Laser>().LaunchLaser();
        Run(1.3f);
        Assert.Equal(100, other.hp); // scene objects share their owner
        HealthBar bar = me.gameObject.GetComponentInChildren<HealthBar>();
        // An hp of 60, 30 and 10 out of 100 gives green, yellow and red, and the bar's width is hp
        // over 100.
        foreach (var (hp, color) in new[] { (60, Color.green), (30, Color.yellow), (10, Color.red) })
        {
            me.hp = hp;
            Run(0.02f);
            Assert.Equal((true, color, hp / 100f), (bar.B.enabled, bar.B.color, bar.B.transform.localScale.x));
        }
        me.Gethurt(10, ai);
        me.Gethurt(10, ai);
        Run(0.02f);
        Assert.Single(Object.FindObjectsOfType<LoginMenu>());
    }

    [Fact]
    public void LeaderBoardAddsMovesUpAndDrops()
    {
        Join("l");
        LeaderBoard board = Find<LeaderBoard>();
        string Top() => string.Join(",", board.LBname.Take(3)) + ":" + string.Join(",", board.LBscore.Take(3));
        board.UpdataLeaderboard(10, "a", 901);
        board.UpdataLeaderboard(20, "b", 902);
        // The third slot is empty with score 0, so fewer than three players leave blanks.
        Assert.Equal("b,a,:20,10,0", Top());
        board.UpdataLeaderboard(30, "a", 901);
        Assert.Equal("a,b,:30,20,0", Top());
        board.UpdataLeaderboard(40, "a", 901);
        board.UpdataLeaderboard(0, "b", 902);
        Assert.Equal("a,,:40,0,0", Top());
    }

    [Fact]
    public void Level10OffersAWeaponThatKeepsNameScoreColourAndLevels()
    {
        Player_datacollect me = Join("w");
        Item_floating item = Item(10);
        // 550 exp from one kill reaches level 10, which opens the weapon choice.
        item.exp = 550;
        InFront(me, item);
        Fire();
        Vector3 at = me.transform.position;
        Find<Canvas_changeweapon>().ChangeWeapon(2);
        Run(0.04f);
        Player_datacollect sword = Find<UpgradeUI>().Pdata;
        Assert.True(!me && Find<Canvas_changeweapon>() == null && sword.GetComponent<Player_movement>().sword);
        // The sword keeps the old name, score, level and position, and gets MaxHp 200.
        Assert.Equal(("w", 550, 10, 200f, at), (sword.Name, sword.Score, sword.Level, sword.MaxHp, sword.transform.position));
        Assert.Equal(sword.GetComponent<Player_movement>(), Find<LaunchButton>().PM);
        Assert.Equal(new[] { sword.PV.viewID }, Find<Storage>().Sid.Where(id => id == sword.PV.viewID || id == me.PV.viewID));
        Score(sword, 3250);
        Assert.NotNull(Find<Canvas_changeweapon>()); // Lv 25
    }

    [Fact]
    public void NameTagFollowsOtherPlayersInViewAndItemsWakeInView()
    {
        Join("v");
        Player_datacollect other = Still(AIs[0]);
        // With actor 1 and owner 2, isMine is false, so this avatar counts as another user's.
        other.PV.ownerId = 2; // a copy of another client's player
        Item_floating item = Item(10);
        other.transform.position = item.transform.position = new Vector3(99, 0);
        Run(0.04f);
        // Far outside the camera's view at x 99, the item sits on layer 8 and is kinematic; at x 3
        // it is back on layer 0 and moves.
        Assert.Equal((8, true), (item.gameObject.layer, item.GetComponent<Rigidbody2D>().isKinematic));
        other.transform.position = item.transform.position = new Vector3(3, 0);
        Run(0.04f);
        Assert.Equal((0, false), (item.gameObject.layer, item.GetComponent<Rigidbody2D>().isKinematic));
        Text_playername tag = Assert.Single(Object.FindObjectsOfType<Text_playername>());
        // The name tag shows the other player's name 0.8 units above it.
        Assert.Equal((other.Name, other.transform.position + new Vector3(0, 0.8f)), (tag.GetComponent<Text>().text, tag.transform.position));
        other.transform.position = new Vector3(99, 0);
        Run(0.04f);
        Assert.Null(Find<Text_playername>());
    }
}
