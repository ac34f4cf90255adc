/*
 * Shows the saved high score, or 0 when none is stored.
 */
using UnityEngine;
using TMPro;

public class HighScoreLoader : MonoBehaviour {

	public TextMeshProUGUI highscoreText;

	// Use this for initialization
	void Start () {
		highscoreText.text = PlayerPrefs.GetInt ("HighScore").ToString ();
	}
}
