/*
 * Sends the player's attack to every client through the Launch RPC, and one of three modes runs
 * depending on flags. Sword opens lasers and claws for 8 − 2×warningTime seconds. Shell only shows
 * warning sprites for warningTime. The default grows the warning, halts movement and fires a
 * 0.2-second laser burst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Laser : MonoBehaviour {
    public int damage;
    public GameObject[] Laser;
    public GameObject[] Warning;
    public Claws_random[] Claws;

    public bool Shell;
    public bool Sword;

    public Player_datacollect Pdata;
    public Player_movement PM;

    public void LaunchLaser(){
        // PhotonTargets.All runs Launch on every client, the sender included.
        this.gameObject.GetComponent<PhotonView>().RPC("Launch",PhotonTargets.All);
    }

    [PunRPC]
    IEnumerator Launch()
    {
        // Sword is checked first, so it wins when both flags are set.
        if (Sword){
            foreach (GameObject TheLaser in Laser){
                TheLaser.SetActive(true);
            } 
            foreach (Claws_random claw in Claws){
                claw.open();
            }
            // For example, warningTime 1.5 keeps the sword out for 5 seconds.
            yield return new WaitForSeconds(8 - Pdata.warningTime*2);
            foreach (GameObject TheLaser in Laser)
            {
                TheLaser.SetActive(false);
            }
            foreach (Claws_random claw in Claws)
            {
                claw.returntonormal();
            }
        }
        else if (Shell)
        {
            foreach (GameObject WarningPic in Warning)
            {
                WarningPic.SetActive(true);
            }
            yield return new WaitForSeconds(Pdata.warningTime);
            foreach (GameObject WarningPic in Warning)
            {
                WarningPic.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject WarningPic in Warning){
                // Each warning sprite grows over warningTime while the claws move.
                WarningPic.GetComponent<Warining_selfscale>().cd = Pdata.warningTime;
                WarningPic.GetComponent<Warining_selfscale>().increase = true;
            }
            foreach (Claws_random claw in Claws)
            {
                claw.clawsmove = true;
            }
            yield return new WaitForSeconds(Pdata.warningTime);
            
            // Movement stops during the burst, and the SmoothSyncMovement flag is set until
            // movement resumes below.
            PM.moving = false;
            PM.GetComponent<SmoothSyncMovement>().act = true;
            
            foreach (GameObject WarningPic in Warning)
            {
                WarningPic.GetComponent<Warining_selfscale>().increase = false;
                WarningPic.GetComponent<Warining_selfscale>().rescale();
            }
            foreach (GameObject TheLaser in Laser)
            {
                TheLaser.SetActive(true);
            }
            foreach (Claws_random claw in Claws)
            {
                claw.clawsmove0 = true;
            }
            // The lasers stay active for 0.2 seconds, and then claws and movement are restored.
            yield return new WaitForSeconds(0.2f);
            foreach (GameObject TheLaser in Laser)
            {
                TheLaser.SetActive(false);
            }
            foreach (Claws_random claw in Claws)
            {
                claw.clawsmove = false;
                claw.clawsmove0 = false;
                claw.returntonormal();
            }

            PM.moving = true;
            PM.GetComponent<SmoothSyncMovement>().act = false;
        }
    }
}
