/*
 * Item that rests as kinematic on layer 8 until a player's trigger wakes it, and then drifts after
 * a random push. gethurt applies damage and creates the health bar on the first hit. When hp
 * reaches zero, the owning client awards exp, and every client destroys its copy.
 */
using UnityEngine;

public class Item_floating : MonoBehaviour {

    public float StrengthMin;
    public float StrengthMax;
    public int exp;
    public int hp;
    public int Maxhp;
    public GameObject Healthbar_pfb; 
    GameObject Healthbar;

    Rigidbody2D RB;
    bool evergethurt;
    public Vector3 healthbar_position;


    void Start()
    {
        RB = this.gameObject.GetComponent<Rigidbody2D>();
        // hp starts at Maxhp.
        hp = Maxhp;
    }

    public void LookslikeAwake()
    {
        this.gameObject.layer = 0;
        RB.isKinematic = false;
        // Each force component is drawn separately from StrengthMin to StrengthMax.
        RB.AddForce(new Vector2(Random.Range(StrengthMin,StrengthMax), Random.Range(StrengthMin,StrengthMax)));
    }
    public void Stoplooking()
    {
        this.gameObject.layer = 8;
        RB.isKinematic = true;
    }

    public void gethurt(int damage, Player_datacollect Pdata)
    {
        hp -= damage;

        if (!evergethurt)
        {
            evergethurt = true;
            Healthbar = Instantiate(Healthbar_pfb, this.transform.position + healthbar_position, Quaternion.identity);
            Healthbar.transform.parent = this.gameObject.transform;
            Healthbar.GetComponent<HealthbarItem>().Item = this.gameObject.transform;
            Healthbar.GetComponent<HealthbarItem>().Position = healthbar_position;
        }
        
        if (hp <= 0)
        {
            // Only the hitter's own client sends UpdateScore with Score plus exp to all clients
            // and refreshes its exp bar, so the reward is granted once.
            if (Pdata.GetComponent<PhotonView>().isMine)
            {
                Pdata.PV.RPC("UpdateScore", PhotonTargets.All, Pdata.Score + exp);
                Pdata.expbar.UpdateExp();
                Destroy(this.gameObject);
            }else{
                Destroy(this.gameObject);
            }
        }
        // Destroy takes effect at the end of the frame, so the bar still updates on the killing
        // hit.
        Healthbar.GetComponent<HealthbarItem>().UpdateHp(hp, Maxhp);
    }
}
