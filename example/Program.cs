// The start: Laser.io from its login menu, played as a user would through the scripts' own handlers.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        Scene.Build();
        // Frames are advanced between user actions so the scripts' per-frame code runs before the
        // next step reads the scene.
        Run(2);
        Say("Login menu, high score: " + Find<HighScoreText>().GetComponent<Text>().text);
        Find<LoginMenu>().Setcolor();
        Run(2);
        Find<ColorMenu>().ChangeColor(1);
        Find<ColorMenu>().Return();
        Run(2);
        Find<LoginMenu>().Infield.text = "LaserFan";
        Find<LoginMenu>().JointhegameOffline();
        Run(5);
        // The game UI's Pdata is taken as the user's own player.
        Player_datacollect me = Find<UpgradeUI>().Pdata;
        Say("In the room as " + me.Name + " in red " + me.GetComponent<SpriteRenderer>().color.r + ": " + GameObject.FindGameObjectsWithTag("Player").Length + " players, " + GameObject.FindGameObjectsWithTag("Item").Length + " items");
        // The loop stops after 25 shots, when the player object is gone, or when no item is left.
        for (int shot = 1; shot <= 25 && me && GameObject.FindWithTag("Item"); shot++)
        {
            Transform item = GameObject.FindGameObjectsWithTag("Item").OrderBy(i => Distance(i.transform, me.transform)).First().transform;
            // The player steers toward the nearest item for at most 900 frames. The axes hold the
            // unit direction: an item 3 right and 4 up at distance 5 gives Horizontal 0.6 and
            // Vertical 0.8.
            for (int f = 0; f < 900 && !InReach(me.transform, item); f++)
            {
                Vector3 d = item.position - me.transform.position;
                Input.axes["Horizontal"] = d.x / Distance(item, me.transform);
                Input.axes["Vertical"] = d.y / Distance(item, me.transform);
                Run(1);
            }
            // Clearing the axes stops the player before firing.
            Input.axes.Clear();
            Find<LaunchButton>().Launch();
            Run(5);
            Button button = Find<LaunchButton>().GetComponent<Button>();
            Say("Fire " + shot + ", launch button interactable: " + button.interactable);
            while (!button.interactable) Run(1);
            Say("  score " + Find<ExpBar>().tex.text + ", " + Find<ExpBar>().texlv.text);
            // Find returns null when no weapon-change canvas exists. The player's data is read
            // again after the change.
            if (Find<Canvas_changeweapon>() != null)
            {
                Say("  weapon change offered: the user takes the sword");
                Find<Canvas_changeweapon>().ChangeWeapon(2);
                Run(1);
                me = Find<UpgradeUI>().Pdata;
            }
        }
        Say("Leader board:\n" + Find<LeaderBoard>().GetComponent<Text>().text + "Scores:\n" + Find<LeaderBoard>().tex_score.text);
    }

    public static T Find<T>() where T : class => Object.FindObjectsOfType<T>().FirstOrDefault();
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }
    /// <summary>
    /// In reach means closer than 4.5 units and facing the item. The dot product of the facing with
    /// the offset must exceed 0.9 times the distance, which is within about 26 degrees.
    /// </summary>
    static bool InReach(Transform me, Transform item)
    {
        Vector3 ahead = me.rotation * new Vector3(0, 1), d = item.position - me.position;
        return Distance(item, me) < 4.5f && (ahead.x * d.x + ahead.y * d.y) > 0.9f * Distance(item, me);
    }
    /// <summary>
    /// Only x and y count, and z is ignored.
    /// </summary>
    static float Distance(Transform a, Transform b)
    {
        Vector3 d = a.position - b.position;
        return Mathf.Sqrt(d.x * d.x + d.y * d.y);
    }
    static void Say(string line) => System.Console.WriteLine(line);
}
