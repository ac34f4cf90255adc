/*
 * Handles each finger release that EasyTouch reports during play. A release on an object whose tag
 * differs from the current bubble state's name counts as correct, and anything else ends the game.
 * A correct tap plays the pop sound, scores a point, spawns particles, adds time up to maxTime,
 * advances level progress and then restarts the bubble set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchListener : MonoBehaviour
{
    InGameVariables inGameVariables;

    public ScoreTracker scoreTracker;
    void Start()
    {
        inGameVariables = InGameVariables.current;
    }

    void OnEnable()
    {
        // Paired with removal in OnDisable and OnDestroy, so a disabled listener gets no taps.
        // Removing a handler that is not attached does nothing, so calling it twice is harmless.
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchUp -= On_TouchUp; 
    }

    void On_TouchUp(Gesture gesture)
    {
        if(inGameVariables.isGameOver == true || inGameVariables.isOnMainMenu == true)
        {
            return;
        }
        // A release over empty space has no picked object and is ignored rather than counted as a
        // mistake.
        if (gesture.pickedObject == null)
        {
            Debug.Log("NULL, no picked object");
            return;
        }

        bool success = false;
        // Correct means the tag does not match the current state's name.
        if (gesture.pickedObject.tag != BubbleStateTracker.current.currentBubbleState.ToString())
        {
            success = true;
        }
        else
        {
            success = false;
        }

        if (success == true)
        {

            SoundManager.sharedSoundManager.PlayPopSound();

            inGameVariables.currentScore++;
            scoreTracker.UpdateScoreText();
            ParticleManager.current.SpawnCorrectParticlesAt(gesture.pickedObject.transform.position);

            // For example, a currentTime of 9 with a maxTime of 10 becomes 11 and is clamped back
            // to 10.
            inGameVariables.currentTime += 2f;
            if (inGameVariables.currentTime >= inGameVariables.maxTime)
            {
                inGameVariables.currentTime = inGameVariables.maxTime;
            }

            // The first correct tap sets isReady, which Timer waits on, so the clock does not
            // drain before the player starts.
            if (inGameVariables.currentScore == 1)
            {
                inGameVariables.isReady = true;
            }

            inGameVariables.levelCounter++;
            // With correctsBeforeIncreaseLevel at 5, every fifth correct tap resets the counter
            // and raises the level. The factor only grows while it is below maxDifficulty, so it
            // can end up to one increment above it.
            if (inGameVariables.levelCounter >= inGameVariables.correctsBeforeIncreaseLevel)
            {
                inGameVariables.levelCounter = 0;
                inGameVariables.currentLevel++;

                if (inGameVariables.timeReducerFactor < inGameVariables.maxDifficulty )
                {
                    inGameVariables.timeReducerFactor += inGameVariables.timeIncrements;
                }
                
                ScoreFlashManager.Get("LevelFlash").PushLocal("Level " + inGameVariables.currentLevel);
                SoundManager.sharedSoundManager.PlayLevelUpSound();
                Debug.Log("New difficulty: " + inGameVariables.timeReducerFactor);

            }

            // Turning the set off and on again within the same call fires the disable and enable
            // callbacks of its components again.
            inGameVariables.bubbleSet.SetActive(false);
            inGameVariables.bubbleSet.SetActive(true);
        }
        else
        {
            ParticleManager.current.SpawnMistakeParticlesAt(gesture.pickedObject.transform.position);
            GameOverHandler.current.GoToGameOver();
        }
    }
}
