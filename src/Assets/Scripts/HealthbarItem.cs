/*
 * Health bar that floats over an item. Update keeps it upright at Item.position plus Position, and
 * UpdateHp scales and colours the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarItem : MonoBehaviour {
    public Transform Item;
    public Vector3 Position;
    public SpriteRenderer A;
    public SpriteRenderer B;

    void Start () {
		
	}
	
	
	void Update () {
        this.gameObject.transform.rotation = Quaternion.identity;
        this.gameObject.transform.position = Item.position + Position;
    }
    public void UpdateHp(int Hp,int MHp){

        // Casting to float first means 3 of 10 gives 0.3 instead of the integer 0.
        float per = (float)Hp / MHp;
        B.transform.localScale = new Vector3(per, 1, 1);

        if (per >= 0.5f)
        {
            B.color = Color.green;
        }
        else if (per >= 0.25f)
        {
            B.color = Color.yellow;
        }
        else
        {
            B.color = Color.red;
        }
    }
}
