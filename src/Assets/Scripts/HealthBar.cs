/*
 * Keeps a player's health bar upright beneath its parent and shows it only while hp differs from
 * MaxHp. The fill is scaled to the health fraction and coloured by it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
    private Player_datacollect Pdata;
    private float Hp;
    private float MHp;
    public SpriteRenderer A;
    public SpriteRenderer B;

    void Start () {
        Pdata = this.gameObject.GetComponentInParent<Player_datacollect>();
	}
	
	void Update () {
        this.gameObject.transform.rotation = Quaternion.identity;
        // Rotation is reset and the bar sits 0.65 below the parent, so it does not spin with the
        // player.
        this.gameObject.transform.position = this.gameObject.transform.parent.position + new Vector3(0, -0.65f, 0);
        localUpdatahp();
	}

    void localUpdatahp()
    {
        Hp = Pdata.hp;
        MHp = Pdata.MaxHp;
        if (Hp != MHp) {
            A.enabled = true;
            B.enabled = true;

            float per = Hp / MHp;
            B.transform.localScale = new Vector3(per,1,1);

            // 50% or more shows green, 25–50% yellow, and less red; for example 30 of 100 is
            // yellow.
            if (per >= 0.5f)
            {
                B.color = Color.green;
            }else if (per >= 0.25f){
                B.color = Color.yellow;
            }else{
                B.color = Color.red;
            }
        }else{
            A.enabled = false;
            B.enabled = false;
        }
    }
}
