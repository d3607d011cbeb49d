/*
 * Colour picker for the player sprite. Preset buttons and RGB sliders write R, G and B, and Update
 * paints the sprite with them every frame, so changes show at once. Return hands the final colour
 * to Player_Oninit and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorMenu : MonoBehaviour {
    public Slider Rslider;
    public Slider Gslider;
    public Slider Bslider;
    public GameObject player;
    public float R = 1;
    public float G = 1;
    public float B = 1;

    void Start() {
        player.GetComponent<SpriteRenderer>().color=Color.white;
    }
    void Update () {
        player.GetComponent<SpriteRenderer>().color = new Color(R,G,B);
    }
    public void ChangeColor(int colorcode)
    {
        Color temp = Color.white;
        // A code outside 0 to 4 leaves temp white.
        switch (colorcode)
        {
            case 0:
                temp = Color.white;
                break;
            case 1:
                temp = Color.red;
                break;
            case 2:
                temp = Color.green;
                break;
            case 3:
                temp = Color.blue;
                break;
            case 4:
                temp = Color.yellow;
                break;
        }

        R = temp.r;
        G = temp.g;
        B = temp.b;
        // Moving the sliders to the preset keeps them in step with the colour shown.
        Rslider.value = R;
        Gslider.value = G;
        Bslider.value = B;
    }
    public void ChangeR(float r)
    {
        R = r;
    }
    public void ChangeG(float g)
    {
        G = g;
    }
    public void ChangeB(float b)
    {
        B = b;
    }
    public void Return()
    {
        GameObject.FindWithTag("Gamecontrol").GetComponent<Player_Oninit>().setColor(new Vector3(R, G, B));
        Destroy(this.gameObject);
    }
}
