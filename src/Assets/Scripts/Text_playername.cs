/*
 * Keeps a name tag 0.8 units above its follower every frame, so follower must be set.
 */
using UnityEngine;

public class Text_playername : MonoBehaviour {
    public Transform follower;
    public int ViewID;

    void Update () {
        this.gameObject.transform.position = follower.position + new Vector3(0, 0.8f, 0);
    }
}
