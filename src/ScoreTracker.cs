/*
 * Copies the current run's score into a text label at start and on each UpdateScoreText call.
 */
using UnityEngine;
using TMPro;

public class ScoreTracker : MonoBehaviour {

	public TextMeshProUGUI scoreText;

	// Use this for initialization
	void Start () {
		UpdateScoreText ();
	}

	public void UpdateScoreText()
	{
		scoreText.text = InGameVariables.current.currentScore.ToString ();
	}
}
