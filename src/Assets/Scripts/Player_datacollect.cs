/*
 * Holds one player's stats, name and score, and handles damage and death. Awake fills the upgrade
 * thresholds, and Upgrade raises the stats by a number of levels. On a killing hit, Gethurt has
 * the attacker's owning client add the victim's score to the attacker's. The victim's owner then
 * saves the high score if this was the local player, swaps the game UI for the login menu, zeroes
 * the score and destroys the object over the network. UpdateScore and SetPlayer are RPCs that set
 * the same fields on every copy.
 */
using UnityEngine;

public class Player_datacollect : Photon.MonoBehaviour {
    public string Name;
    public int Score;
    public float hp = 100;
    public float MaxHp = 100;
    public float speed;
    public float BaseSpeed = 3;
    public float cd = 1;
    public float warningTime = 1;
    public int LazerPower;
    public int Level;
    public int[] UpgradeScore = new int[100];
    public int FirstChange;
    public int SecondChange;
    public PhotonView PV;
    public ExpBar expbar;

    void Awake () {
        PV = this.gameObject.GetComponent<PhotonView>();
        // The thresholds rise by 10 per level: 10, 20, 30, up to 1000 for the last of the 100
        // entries.
        for (int i = 0; i < UpgradeScore.Length; i++)
        {
            UpgradeScore[i] = 10 * (i + 1);
        }
    }

    /// <summary>
    /// Every stat scales with n. For example, Upgrade(2) adds 2 levels, 20 MaxHp, 20 hp, 2
    /// LazerPower and 0.2 speed.
    /// </summary>
    public void Upgrade(int n)
    {
        Level += n;
        MaxHp += 10 * n;
        hp += 10 * n;
        LazerPower += n;
        speed += 0.1f * n;
    }

    public void Gethurt(int damage, Player_datacollect attacker)
    {
        // Hits on a player already at zero or below are ignored, so one death cannot be scored
        // twice.
        if (hp <= 0)
        {
            return;
        }
        hp -= damage;
        if (hp > 0)
        {
            return;
        }
        // Only the attacker's own client sends the new total, which is its score plus the
        // victim's. For example, 30 plus 50 sends 80 to all clients.
        if (attacker.PV.isMine)
        {
            attacker.PV.RPC("UpdateScore", PhotonTargets.All, attacker.Score + Score);
            attacker.expbar.UpdateExp();
        }
        // From here on, only the client that owns the dying player acts, so the UI swap and the
        // network destroy happen once.
        if (!PV.isMine)
        {
            return;
        }
        UpgradeUI UI = expbar.gameObject.GetComponentInParent<UpgradeUI>();
        if (UI.Pdata == this)
        {
            if (Score > PlayerPrefs.GetInt("Hiscore"))
            {
                PlayerPrefs.SetInt("Hiscore", Score);
            }
            Destroy(UI.gameObject);
            Instantiate(GameObject.FindWithTag("Gamecontrol").GetComponent<Player_Oninit>().Loginmenu, Vector3.zero, Quaternion.identity);
        }
        // The score goes to 0 on every client before the object is destroyed.
        PV.RPC("UpdateScore", PhotonTargets.All, 0);
        PhotonNetwork.Destroy(this.gameObject);
    }

    [PunRPC]
    void UpdateScore(int score)
    {
        Score = score;
        // LB is null until a leaderboard has set itself on Storage, and the leaderboard update is
        // skipped then.
        LeaderBoard LB = GameObject.FindWithTag("Gamecontrol").GetComponent<Storage>().LB;
        if (LB)
        {
            LB.UpdataLeaderboard(Score, Name, PV.viewID);
        }
    }

    [PunRPC]
    void SetPlayer(string name, Vector3 color)
    {
        Name = name;
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(color.x, color.y, color.z);
    }
}
