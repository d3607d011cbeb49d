/*
 * Points its arrays at the leaderboard's scores, names and view ids each frame while LB is set.
 * Once LB is gone, the last arrays stay.
 */
using UnityEngine;

public class Storage : MonoBehaviour {
    public LeaderBoard LB;
    public int[] Sscore = new int[15];
    public string[] Sname = new string[15];
    public int[] Sid = new int[15];

    void Update () {
        if (!LB)
        {
            return;
        }
        Sscore = LB.LBscore;
        Sname = LB.LBname;
        Sid = LB.viewID;
    }
}
