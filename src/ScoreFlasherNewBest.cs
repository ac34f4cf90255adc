/*
 * Plays a sound and shows a NEW HIGHSCORE flash when the run's flag is set, then clears the flag
 * so it shows once.
 */
using UnityEngine;

public class ScoreFlasherNewBest : MonoBehaviour {

	public static ScoreFlasherNewBest current;

	public Transform bestScoreTransform;

	// Use this for initialization
	void Awake () 
	{
		current = this;
	}
	
	public void DisplayNewBestScoreFlash()
	{
		if (InGameVariables.current.shouldDisplayNewBestScore) 
		{
			SoundManager.sharedSoundManager.PlayNewBestSound ();
			// The flash is placed at x=0, one unit above the best-score display.
			ScoreFlashManager.Get ("HighscoreFlash").PushWorld (new Vector3 (0, bestScoreTransform.position.y + 1, 0), Vector2.zero, "NEW HIGHSCORE");
			InGameVariables.current.shouldDisplayNewBestScore = false;
		}
	}
}
