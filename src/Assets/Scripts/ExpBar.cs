/*
 * Turns the player's total score into a level and applies any levels just gained. It spawns the
 * class-change prefabs at levels 10, 25 and 45, then sets the bar and the labels. UpdateExp is
 * called from outside, for example after an item kill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpBar : MonoBehaviour
{
    private Player_datacollect Pdata;
    public GameObject Bar;
    public Text tex;
    public Text texlv;
    private int expleft;
    public GameObject[] Prefabs;
    private bool firstchange;
    private bool secondchange;
    private bool thirdchange;

    private int LV=0;






    public void UpdateExp()
    {
        Pdata = this.gameObject.GetComponentInParent<UpgradeUI>().Pdata;
        tex.text = Pdata.Score.ToString();
        expleft = Pdata.Score;
        int i = 0;
        // Takes away each level's threshold in turn. Score 250 with thresholds 100, 120, 140
        // leaves 150, then 30, and stops at level 2 with 30 left over.
        while (expleft - Pdata.UpgradeScore[i] >= 0)
        {
            expleft = expleft - Pdata.UpgradeScore[i];
            i++;
            // At 100 levels it returns without touching LV, the bar or the labels.
            if (i == 100)
            {
                return;
            }
        }
        // LV only ever rises, and Upgrade receives the number of levels just gained.
        if(i>LV){
            int newupgrade = i - LV;
            LV=i;
            Pdata.Upgrade(newupgrade);
            if (!firstchange && i >= 10){
                firstchange=true;
                Instantiate(Prefabs[0], Vector3.zero, Quaternion.identity);
            }
            // Later changes need the earlier one and a nonzero choice, and that choice is used as
            // the index into Prefabs.
            if(firstchange &&!secondchange && i>=25 && Pdata.FirstChange != 0){
                secondchange=true;
                Instantiate(Prefabs[Pdata.FirstChange], Vector3.zero, Quaternion.identity);
            }
            if (secondchange && !thirdchange && i >= 45 && Pdata.SecondChange != 0)
            {
                thirdchange=true;
                Instantiate(Prefabs[Pdata.SecondChange], Vector3.zero, Quaternion.identity);
            }
        }
        float exppercentage = (float)expleft/Pdata.UpgradeScore[LV];
        // Maps the 0–1 fraction onto x from -190 to -9.
        Bar.GetComponent<RectTransform>().anchoredPosition = new Vector3(-190 + 181 * exppercentage, 0, 0);





        texlv.text = "Lv." + LV.ToString();
    }
}
