/*
 * Sends the chosen weapon code to Player_Oninit on the Gamecontrol object, then closes this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_changeweapon : MonoBehaviour {
    public void ChangeWeapon(int code){
        GameObject.FindWithTag("Gamecontrol").GetComponent<Player_Oninit>().ChangePlayer(code);
        Destroy(this.gameObject);
    }
}
