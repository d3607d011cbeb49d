/*
 * Grows a warning from zero to its starting scale over cd seconds while increase is on, and
 * rescale sets it back to zero. For example, with cd 2 it is half size after 1 second and full
 * size from 2 seconds on.
 */
using UnityEngine;

public class Warining_selfscale : MonoBehaviour {
    public float cd;
    public bool increase;
    private Vector3 fullsize;
    private float time;

    void Awake () {
        fullsize = transform.localScale;
        rescale();
    }

    void Update () {
        if (!increase)
        {
            return;
        }
        time += Time.deltaTime;
        transform.localScale = fullsize * Mathf.Min(time / cd, 1);
    }

    public void rescale()
    {
        time = 0;
        transform.localScale = Vector3.zero;
    }
}
