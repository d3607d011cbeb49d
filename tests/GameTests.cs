using System;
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
    public GameTests() { Console.SetOut(log); PlayerPrefs.DeleteAll(); Scene.Build(); Run(2); }
    public void Dispose() => Assert.DoesNotContain("Error", log.ToString()); // no script threw

    static T Find<T>() where T : class => Program.Find<T>();
    static void Run(float seconds) { for (int i = 0; i < seconds * 50; i++) Engine.Frame(); }
    static Player_datacollect Join(string name, bool online = false)
    {
        Find<LoginMenu>().Infield.text = name;
        if (online) Find<LoginMenu>().Jointhegame(); else Find<LoginMenu>().JointhegameOffline();
        Run(0.1f);
        return Find<UpgradeUI>().Pdata;
    }
    static Player_datacollect[] AIs => Object.FindObjectsOfType<AI_movement>().Select(a => a.Pdata).ToArray();
    static GameObject InFront(Player_datacollect p, GameObject g) { g.transform.position = p.transform.position + p.transform.rotation * new Vector3(0, 3); return g; }
    static Item_floating Item(int hp) => Object.FindObjectsOfType<Item_floating>().First(i => i.Maxhp == hp);

    [Fact]
    public void OnlineJoinCutsTheNameAndSpawnsThePlayerWithItsUI()
    {
        Player_datacollect me = Join("LongerThanTen", true);
        Assert.True(PhotonNetwork.inRoom && !PhotonNetwork.offlineMode);
        Assert.Equal("LongerThan", me.Name);
        Assert.True(me.PV.isMine && me.GetComponent<Player_movement>().enabled);
        Assert.Null(Find<LoginMenu>());
        Assert.Equal(me.GetComponent<Player_movement>(), Find<LaunchButton>().PM);
        Assert.Equal(me.transform, Find<Camera_follow>().target);
        Assert.Equal(Find<Camera>(), Find<UpgradeUI>().GetComponent<Canvas>().worldCamera);
    }

    [Fact]
    public void OfflineJoinAddsAIPlayersAsSceneObjects()
    {
        Player_datacollect me = Join("");
        Assert.True(PhotonNetwork.offlineMode);
        Assert.Equal("", me.Name);
        Assert.Equal(5, AIs.Length);
        Assert.All(AIs, a => Assert.True(a.PV.ownerId == 0 && a.PV.ownerId != me.PV.ownerId && a.expbar == me.expbar && a.Name.StartsWith("AI ")));
    }

    [Fact]
    public void AIPlayersMoveAndFireWithTheirCooldown()
    {
        Join("x");
        Player_datacollect[] ais = AIs;
        Vector3[] start = ais.Select(a => a.transform.position).ToArray();
        var shots = ais.Select(a => new System.Collections.Generic.List<float>()).ToArray();
        bool[] was = new bool[ais.Length];
        for (int f = 0; f < 500; f++)
        {
            Run(0.02f);
            for (int i = 0; i < ais.Length; i++)
            {
                bool on = ais[i].gameObject.GetComponentInChildren<Laser_detect>().gameObject.activeSelf;
                if (on && !was[i]) shots[i].Add(Time.time);
                was[i] = on;
            }
        }
        for (int i = 0; i < ais.Length; i++) // 10 s: a sword's cooldown is 7 s, the others' 2.2 s
        {
            Assert.True(shots[i].Count >= 2);
            Assert.All(shots[i].Skip(1).Zip(shots[i], (b, a) => b - a), d => Assert.True(d > (i == 2 ? 6.9f : 2.1f)));
        }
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
        Assert.Equal(1, menu.Bslider.value);
        menu.ChangeR(0.5f);
        Run(0.02f);
        Assert.Equal(new Color(0.5f, 0, 1), menu.player.GetComponent<SpriteRenderer>().color);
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
}
