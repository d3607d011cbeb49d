/*
 * Shows the saved Hiscore preference in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour {
	void Start () {
        this.gameObject.GetComponent<Text>().text=PlayerPrefs.GetInt("Hiscore").ToString();
	}
}
