/*
 * Ends a run through the static current that Awake sets: GoToGameOver marks InGameVariables as
 * over, saves a score that beats HighScore and slides in the free-continue canvas or, once that is
 * used, the game-over canvas with a Chartboost interstitial; NoThanks leads from the first to the
 * second and Retry reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverHandler : MonoBehaviour {

	public static GameOverHandler current;

	void Awake()
	{
		current = this;
	}

	public void GoToGameOver()
	{
		InGameVariables inGameVariables = InGameVariables.current;

		inGameVariables.isGameOver = true;
		SoundManager.sharedSoundManager.PlayWrongSound ();
		TimeBarAnimator.current.FlashTime ();
		TweenManager.current.SlideOutInGameCanvas ();

		// Strictly greater: tying the saved score is no new best.
		if (inGameVariables.currentScore > PlayerPrefs.GetInt ("HighScore")) 
		{
			PlayerPrefs.SetInt ("HighScore", inGameVariables.currentScore);
			inGameVariables.shouldDisplayNewBestScore = true;
		}

		// The free continue is offered once a run.
		if (inGameVariables.didUseFreeContinueAlready == false) 
		{
			TweenManager.current.SlideInFreeContinueCanvas ();
		} 
		else 
		{
			ShowGameOverCanvas ();
		}
	}

	// NoThanks button, on the free-continue canvas
	public void NoThanks()
	{
		TweenManager.current.SlideOutFreeContinueCanvas ();
		ShowGameOverCanvas ();
	}

	// Retry button, on the game-over canvas
	public void Retry()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	void ShowGameOverCanvas()
	{
		TweenManager.current.SlideInGameOverCanvas ();
		AdNetworkManager.sharedAdNetworkManager.ShowChartboostInterstitialAtGameOver ();
	}
}
