using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour {
	void Start () {
        Text myhighscoretext = this.gameObject.GetComponent<Text>();
        myhighscoretext.text=PlayerPrefs.GetInt("Hiscore").ToString();
	}
}
