/*
 * Spawns the local player's networked avatar, ties it to the game UI and camera, and can swap it
 * for another prefab in place. StartGame spawns at once when already in a room. Otherwise it
 * connects online or turns on offline mode, and the Photon callbacks then lead to a room, where
 * the master client first adds AInum AI scene objects and then spawns the player. Spawn always
 * overwrites Pdata with the newest avatar, so ChangePlayer must read the old one before calling
 * it.
 */
using UnityEngine;

public class Player_Oninit : MonoBehaviour {
    public string[] Players;
    public string[] AIs;
    public int AInum;
    public GameObject GameUI;
    public GameObject Loginmenu;
    private string Pname;
    private Vector3 color = new Vector3(1, 1, 1);
    private Player_datacollect Pdata;
    private UpgradeUI UI;

    public void StartGame(string name, bool online)
    {
        // Kept for Spawn, which may run several callbacks later and sends it in the SetPlayer RPC.
        Pname = name;
        if (PhotonNetwork.inRoom)
        {
            Spawn(0, Vector3.zero);
        }
        else if (online)
        {
            PhotonNetwork.ConnectUsingSettings("1.0");
        }
        else
        {
            PhotonNetwork.offlineMode = true;
        }
    }

    void OnConnectedToMaster () {
        PhotonNetwork.JoinRandomRoom();
    }

    void OnPhotonRandomJoinFailed () {
        PhotonNetwork.CreateRoom(null);
    }

    void OnJoinedRoom () {
        if (PhotonNetwork.isMasterClient)
        {
            for (int i = 0; i < AInum; i++)
            {
                Vector3 temp = new Vector3(Random.Range(-20f, 20f), Random.Range(-20f, 20f), 0);
                // Prefabs cycle by index: with AInum 5 and two prefabs, AIs 1 to 5 use prefabs 0,
                // 1, 0, 1, 0.
                GameObject AI = PhotonNetwork.InstantiateSceneObject(AIs[i % AIs.Length], temp, Quaternion.identity, 0, null);
                AI.GetComponent<PhotonView>().RPC("SetPlayer", PhotonTargets.All, "AI " + (i + 1), new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f)));
            }
        }
        Spawn(0, Vector3.zero);
    }

    public void setColor(Vector3 newcolor)
    {
        color = newcolor;
        Instantiate(Loginmenu, Vector3.zero, Quaternion.identity);
    }

    public void ChangePlayer(int code)
    {
        Player_datacollect old = Pdata;
        int score = old.Score;
        // Spawn replaces Pdata, so from here on Pdata is the new avatar and old is the one being
        // replaced.
        Spawn(code, old.transform.position);
        Pdata.transform.rotation = old.transform.rotation;
        Pdata.Upgrade(old.Level);
        Pdata.GetComponent<Player_movement>().launchbutton.activebutton();
        old.PV.RPC("UpdateScore", PhotonTargets.All, 0);
        Pdata.PV.RPC("UpdateScore", PhotonTargets.All, score);
        PhotonNetwork.Destroy(old.gameObject);
    }

    void Spawn(int code, Vector3 position)
    {
        GameObject player = PhotonNetwork.Instantiate(Players[code], position, Quaternion.identity, 0);
        Pdata = player.GetComponent<Player_datacollect>();
        Pdata.PV.RPC("SetPlayer", PhotonTargets.All, Pname, color);
        if (!UI)
        {
            UI = Instantiate(GameUI, Vector3.zero, Quaternion.identity).GetComponent<UpgradeUI>();
        }
        UI.Pdata = Pdata;
        ExpBar expbar = UI.gameObject.GetComponentInChildren<ExpBar>();
        foreach (GameObject P in GameObject.FindGameObjectsWithTag("Player"))
        {
            P.GetComponent<Player_datacollect>().expbar = expbar;
        }
        LaunchButton button = UI.gameObject.GetComponentInChildren<LaunchButton>();
        button.PM = player.GetComponent<Player_movement>();
        button.PM.launchbutton = button;
        GameObject.FindWithTag("MainCamera").GetComponent<Camera_follow>().target = player.transform;
    }
}
