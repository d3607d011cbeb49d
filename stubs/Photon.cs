// Stand-in for Photon PUN 1 (classic) in one process: the game server is not rebuilt. This client is the
// only one, so it is its room's master; no other client has a room open, so JoinRandomRoom fails online
// (offline mode joins its own room). PUN's callbacks come on the next frame, as over a network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PunRPC : Attribute { }
public enum PhotonTargets { All }

// PUN's utility script; it syncs nothing with no other client. `act` is this game's own switch.
public class SmoothSyncMovement : Photon.MonoBehaviour { public bool act; }

public class PhotonView : Photon.MonoBehaviour
{
    public int ownerId, viewID; // ownerId 0: a scene object, the master client's
    public bool isMine => ownerId == PhotonNetwork.actor || ownerId == 0 && PhotonNetwork.isMasterClient;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom) { Debug.LogError("RPC " + methodName + " needs a room"); return; }
        foreach (UnityEngine.MonoBehaviour m in gameObject.comps.OfType<UnityEngine.MonoBehaviour>())
        {
            MethodInfo f = Engine.Method(m, methodName);
            if (f != null && f.IsDefined(typeof(PunRPC))) Engine.Call(m, f, parameters);
        }
    }
}

public static class PhotonNetwork
{
    internal static int actor = -1;
    static bool offline;
    static int lastViewID;
    public static bool inRoom;
    public static bool isMasterClient => inRoom;
    public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>(); // Resources' player prefabs

    public static bool offlineMode
    {
        get => offline;
        set { offline = value; if (value) Later("OnConnectedToMaster"); }
    }
    /// <summary>
    /// The version is ignored here; PUN only matches clients with the same game version.
    /// </summary>
    public static void ConnectUsingSettings(string gameVersion) => Later("OnConnectedToMaster");
    public static void JoinRandomRoom() { if (offline) CreateRoom(null); else Later("OnPhotonRandomJoinFailed"); }
    public static void CreateRoom(string roomName) => Engine.next.Add(() => { inRoom = true; actor = 1; Broadcast("OnJoinedRoom"); });
    public static void Disconnect() { inRoom = offline = false; actor = -1; }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) => Spawn(prefabName, position, rotation, actor);
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data) => Spawn(prefabName, position, rotation, 0);
    /// <summary>
    /// Destroys locally with no ownership check, unlike PUN, which refuses objects this client does
    /// not control.
    /// </summary>
    public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int owner)
    {
        if (!inRoom) { Debug.LogError("Instantiate " + prefabName + " needs a room"); return null; }
        var g = UnityEngine.Object.Instantiate(PrefabCache[prefabName], position, rotation);
        foreach (PhotonView v in g.GetComponentsInChildren<PhotonView>()) { v.ownerId = owner; v.viewID = ++lastViewID; }
        return g;
    }
    static void Later(string callback) => Engine.next.Add(() => Broadcast(callback));
    static void Broadcast(string callback) { foreach (UnityEngine.MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>()) Engine.Send(m, callback); }
}
