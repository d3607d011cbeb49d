/*
 * Drives the locally owned player from the input axes each frame. It turns the object toward the
 * stick direction and moves it forward by how far the stick is pushed. Launch starts a cooldown,
 * hands its length to the launch button and fires every Player_Laser under the player. The
 * coroutine then clears the cooldown and re-enables the button. launchbutton must be set before
 * Launch is called.
 */
using System.Collections;
using UnityEngine;

public class Player_movement : Photon.MonoBehaviour {
    public bool moving = true;
    public bool sword;
    public LaunchButton launchbutton;
    private Player_datacollect Pdata;
    private bool CDing;
    private float CDtime;

    void Awake () {
        Pdata = this.gameObject.GetComponent<Player_datacollect>();
    }

    void Update () {
        if (!photonView.isMine || !moving)
        {
            return;
        }
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        if (x != 0 || y != 0)
        {
            // The angle points the object's up axis along the stick. For example, (0,1) gives 0
            // degrees and (1,0) gives -90 degrees.
            float angle = Mathf.Atan2(-x, y) * Mathf.Rad2Deg;
            Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
            float slerpspeed = 3;
            if (sword)
            {
                // Sword players turn at 8 - 2 × warningTime, which is 6 with the default
                // warningTime of 1.
                slerpspeed = 8 - Pdata.warningTime * 2;
            }
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * slerpspeed);
        }
        // The forward step scales with stick length, so a full diagonal (1,1) moves about 1.41
        // times as fast as a straight push.
        transform.Translate(new Vector3(0f, Mathf.Sqrt(x * x + y * y), 0) * Time.deltaTime * (Pdata.speed + Pdata.BaseSpeed));
    }

    IEnumerator WaitForCD()
    {
        yield return new WaitForSeconds(CDtime);
        CDing = false;
        launchbutton.activebutton();
    }

    public void Launch()
    {
        if (CDing)
        {
            return;
        }
        if (sword)
        {
            // With the defaults (cd 1, warningTime 1), a sword waits 8 - 2 + 1 = 7 seconds and
            // other weapons wait 1 + 1 + 0.2 = 2.2 seconds.
            CDtime = 8 - Pdata.warningTime * 2 + Pdata.cd;
        }
        else
        {
            CDtime = Pdata.cd + Pdata.warningTime + 0.2f;
        }
        CDing = true;
        launchbutton.CD = CDtime;
        launchbutton.reloadbutton();
        StartCoroutine(WaitForCD());
        foreach (Player_Laser Laseritem in this.gameObject.GetComponentsInChildren<Player_Laser>())
        {
            Laseritem.LaunchLaser();
        }
    }
}
