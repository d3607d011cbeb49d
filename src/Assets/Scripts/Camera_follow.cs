/*
 * Smoothly moves the camera so the target is at the viewport centre, but only when the target's
 * PhotonView belongs to this client.
 */
using UnityEngine;
public class Camera_follow : Photon.MonoBehaviour {

    public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

	void Update () {
        if (!target)
        {
            return;
        }
        if (!target.GetComponent<PhotonView>().isMine)
        {
            return;
        }
        Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
        // World offset between the target and the viewport centre taken at the target's depth.
        Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z)); 
        Vector3 destination = transform.position + delta;
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
    }
}
