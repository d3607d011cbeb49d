/*
 * Applies laser damage on trigger contact. The damage is the laser's own plus the shooter's
 * LazerPower. Items are always hit; players are hit only if their Photon owner differs from the
 * shooter's.
 */
using UnityEngine;

public class Laser_detect : Photon.MonoBehaviour {
    public Player_Laser PL;
    Player_datacollect Pdata;
    // Use this for initialization
    void Start () {
        Pdata = this.gameObject.GetComponentInParent<Player_datacollect>();
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Item")
        {
            other.GetComponent<Item_floating>().gethurt(PL.damage+Pdata.LazerPower, Pdata);
        }
        else if (other.tag == "Player" && other.GetComponent<PhotonView>().ownerId != Pdata.PV.ownerId)
        {
            other.GetComponent<Player_datacollect>().Gethurt(PL.damage + Pdata.LazerPower, Pdata);
        }
    }
}
