/*
 * Launch button with a radial cooldown display. reloadbutton disables it and empties the fill,
 * Update refills it over CD seconds, and activebutton re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchButton : MonoBehaviour {
    
    private Button Mybutton;
    public Text Mytext;
    private Image Myimage;
    public float CD=2.0f;
    private bool reload;
    public Player_movement PM;

    void Update () {
        if (!reload)
        {
            return;
        }
        // With CD 2 the fill goes from 0 to 1 in two seconds. A full fill only stops the refill;
        // the button stays disabled until activebutton runs.
        Myimage.fillAmount += 1.0f/CD * Time.deltaTime;
        if (Myimage.fillAmount >= 1.0f)
        {
            reload = false;
        }
    }

    public void Start()
    {
        Mybutton = this.gameObject.GetComponent<Button>();
        Myimage = this.gameObject.GetComponent<Image>();
    }

    public void Launch() {
        PM.Launch();
    }





    public void activebutton()
    {
        Mybutton.interactable = true;
        Mytext.color = Color.white;
        Myimage.fillAmount = 1;
        reload = false;
    }
    public void reloadbutton()
    {
        Mybutton.interactable = false;
        Myimage.fillAmount = 0;
        reload = true;
        Mytext.color = Color.black;
    }
}
