/*
 * Renders this canvas in camera space, using the camera tagged MainCamera.
 */
using UnityEngine;

public class CanvasAutoLocate : MonoBehaviour {
	void Start () {
        this.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        this.gameObject.GetComponent<Canvas>().worldCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
    }
}
