/*
 * Holds the mutable state of a run, such as score, level, timer and game-over and continue flags,
 * in a static current instance that other scripts read and write. It also has the Play and
 * Continue button handlers, which set those flags and trigger the canvas slide transitions.
 */
using UnityEngine;

public class InGameVariables : MonoBehaviour {
	public static InGameVariables current;

	public int currentScore = 0;
	public int currentLevel = 1;
	public int levelCounter = 0;
	public int correctsBeforeIncreaseLevel = 10;
	public float currentTime = 10;
	public float timeReducerFactor;
	public float maxDifficulty;
	public float maxTime = 15;
	public float timeIncrements;
	public bool isOnMainMenu = true;
	public bool isReady = false;
	public bool isGameOver = false;
	public bool didUseFreeContinueAlready = false;
	public bool shouldDisplayNewBestScore;

	public GameObject bubbleSet;

	void Awake()
	{
		// Each Awake overwrites current, so every other script reads the most recently woken
		// instance.
		current = this;
	}

	// Play button, on the main menu
	public void Play()
	{
		isOnMainMenu = false;
		SoundManager.sharedSoundManager.PlayButtonSound ();
		TweenManager.current.SlideOutMainMenu ();
		TweenManager.current.SlideInInGameCanvas ();
	}

	// Continue button, on the continue canvas after a rewarded video
	public void Continue()
	{
		isGameOver = false;
		// Continue never clears this flag again.
		didUseFreeContinueAlready = true;
		TweenManager.current.SlideOutContinueCanvas ();
		TweenManager.current.SlideInInGameCanvas ();
	}

}
