/*
 * Drives a computer-controlled player while active is false by looping through two phases: fire
 * all child Player_Laser components once the cooldown has cleared, then turn and move toward a
 * random offset for a random time. Launch sets CDing and starts WaitForCD, which clears it after
 * CDtime, so shooting waits for the cooldown even when randomShooting is already back on. Pdata
 * supplies speed, cooldown and warning values. The active branch currently does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AI_movement : MonoBehaviour
{
    public Player_datacollect Pdata;
    public bool moving;
    private float x, y;
    private float range = 50.0f;
    private bool CDing;
    private float CDtime;
    public bool sword;
    public bool shell;

    private bool randomMove;
    private bool randomShooting;
    private float movingtime;

    public bool active;
    public bool witness;
    private GameObject[] Enemy;

    // Start is called before the first frame update
    void Start()
    {
        Pdata = this.gameObject.GetComponent<Player_datacollect>();
        moving = true;
        randomShooting = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!active) {
            if (randomShooting && !CDing)
            {
                randomShooting = false;
                Launch();
                setXY();
                randomMove = true;
            }
            if (randomMove && moving)
            {

                // The timer is checked before it is decremented, so the frame that ends the move
                // still translates once more.
                if (movingtime <= 0)
                {
                    randomMove = false;
                    randomShooting = true;
                }
                movingtime -= Time.deltaTime;

                // Rotation is skipped when either offset is exactly zero, so the character keeps
                // its heading but still moves.
                if (x != 0 && y != 0)
                {//「 inverse tangent (arctan)」
                    // Atan2(-x, y) gives the z angle that turns local up toward (x, y), which is
                    // the axis Translate moves along below.
                    float angle = Mathf.Atan2(-x, y) * Mathf.Rad2Deg;
                    Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
                    
                    float slerpspeed = 3;
                    if (sword)
                    {
                        // With sword, a warningTime of 1 gives a turn rate of 6 instead of 3.
                        slerpspeed = 8 - Pdata.warningTime*2;
                    }
                    transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * slerpspeed);
                }
                // Speed scales with the offset length divided by 50: for x=30 and y=40 the factor
                // is 1, and it reaches about 1.41 at the corners of the range.
                transform.Translate(new Vector3(0f, Mathf.Sqrt(x*x+y*y)/50, 0) * Time.deltaTime * (Pdata.speed + Pdata.BaseSpeed));
            }
        }
        if (active)
        {
            if (witness)
            {

            }
            if (!witness)
            {

            }
        }
    }

   IEnumerator WaitForCD()
    {
        yield return new WaitForSeconds(CDtime);
        CDing = false;
    }

    public void Launch()
    {
        if (sword)
        {
            // For a sword with warningTime 1 and cd 2, the cooldown is 8 seconds.
            CDtime = 8 - Pdata.warningTime * 2 + Pdata.cd;
        }
        else
        {
            CDtime = Pdata.cd + Pdata.warningTime + 0.2f;
        }
        // While the cooldown is running the call fires nothing.
        if (!CDing)
        {
            CDing = true;
            StartCoroutine(WaitForCD());
            Player_Laser[] Laserlist = this.gameObject.GetComponentsInChildren<Player_Laser>();
            foreach (Player_Laser Laseritem in Laserlist)
            {
                Laseritem.LaunchLaser();
            }
        }
    }

    private void setXY()
    {
        x = Random.Range(-range, range);
        y = Random.Range(-range, range);
        movingtime = Random.Range(0.5f, 5.0f);
    }
}
