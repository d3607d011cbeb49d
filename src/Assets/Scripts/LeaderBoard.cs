/*
 * Keeps a 15-slot leaderboard in three parallel arrays (score, name, view ID), sorted from highest
 * score down, and shows the top 10. Start registers the board with Storage and restores saved
 * arrays when the first saved score is nonzero. UpdataLeaderboard adds a new ID or moves an
 * existing one upward, and DeletefromLB removes an ID by shifting the entries below it up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour {

    private Text tex;
    public Text tex_score;
    public int[] LBscore=new int[15];
    public string[] LBname=new string[15];
    public int[] viewID=new int[15];

    void Start () {
        tex = this.gameObject.GetComponent<Text>();
        Storage STG = GameObject.FindWithTag("Gamecontrol").GetComponent<Storage>();
        STG.LB = this;
        if (STG.Sscore[0] == 0)
        {
            return;
        }
        // Arrays are reference types, so from here on the board and Storage share the same arrays.
        LBscore = STG.Sscore;
        LBname = STG.Sname;
        viewID = STG.Sid;
        updateLeaderBoard();
	}

    public void UpdataLeaderboard(int Score, string Playername, int ID){
        // A score of 0 for a listed ID removes that entry first.
        if(Score == 0 && viewID.Contains(ID)){
            DeletefromLB(ID);
        }
        // Scores below the last slot are ignored. A score equal to it passes neither test and
        // changes nothing.
        if (Score < LBscore[14])
        {
            return;
        }

        if (Score > LBscore[14])
        {
            
            // A new ID takes slot 14 and rises while its score is at least the one above. For
            // example, 35 into 50, 40, 30 passes 30 and stops under 40.
            if (!viewID.Contains(ID))
            {
                LBscore[14] = Score;
                LBname[14] = Playername;
                viewID[14] = ID;
                for (int i = 13; i >= 0; i--)
                {
                    if (Score >= LBscore[i])
                    {
                        LBscore[i + 1] = LBscore[i];
                        LBname[i + 1] = LBname[i];
                        viewID[i + 1] = viewID[i];
                        LBscore[i] = Score;
                        LBname[i] = Playername;
                        viewID[i] = ID;
                    }
                    else
                    {
                        updateLeaderBoard();
                        return;
                    }
                }
            }
            else
            {
                // A listed ID rises from its own slot. With 50, 40, 30 above, a new 45 at slot 3
                // shifts 30 and 40 down and settles at slot 1.
                int index = System.Array.IndexOf(viewID, ID);
                // The top slot is simply updated in place.
                if(index == 0)
                {
                    LBscore[0] = Score;
                    LBname[0] = Playername;
                    viewID[0] = ID;
                    updateLeaderBoard();
                    return;
                }
                for (int i = (index-1); i >= 0; i--)
                {
                    if (Score >= LBscore[i])
                    {
                        LBscore[i + 1] = LBscore[i];
                        LBname[i + 1] = LBname[i];
                        viewID[i + 1] = viewID[i];
                        LBscore[i] = Score;
                        LBname[i] = Playername;
                        viewID[i] = ID;
                    }
                    else
                    {
                        LBscore[i + 1] = Score;
                        LBname[i + 1] = Playername;
                        viewID[i + 1] = ID;
                        updateLeaderBoard();
                        return;
                    }
                }
            }

            updateLeaderBoard();
            return;
        }
    }

    void updateLeaderBoard()
    {
        // Both columns are rebuilt from scratch: ranks #1 to #10 with names in tex, and scores in
        // tex_score.
        tex.text = null;
        tex_score.text = null;
        for (int i = 1;i<=10;i++){
            tex.text+="#"+i+"  "+LBname[i-1]+"\n";
            tex_score.text += LBscore[i - 1].ToString() + "\n";
        }
    }
    void DeletefromLB(int vid)
    {
        if (!viewID.Contains(vid))
        {
            return;
        }
        int i = System.Array.IndexOf(viewID, vid);
        // The last slot is cleared to 0 and "null", because there is nothing below it to shift up.
        if(i == 14)
        {
            viewID[i] = 0;
            LBscore[i] = 0;
            LBname[i] = "null";
            updateLeaderBoard();
            return;
        }
        // Every entry below the removed one moves up a slot.
        for (int temp = i; temp < 14; temp++)
        {
            LBscore[temp] = LBscore[temp + 1];
            LBname[temp] = LBname[temp + 1];
            viewID[temp] = viewID[temp + 1];
        }
        updateLeaderBoard();
        return;
    }
}
