using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    InGameVariables inGameVariables;
    void Start()
    {
        inGameVariables = InGameVariables.current;
    }

    void Update()
    {
        if(inGameVariables.isOnMainMenu == false)
        {
            // isReady turns true on the first correct tap, so the clock does not drain before the
            // player starts.
            if(inGameVariables.isReady == true)
            {
                if(inGameVariables.isGameOver == false)
                {
                    // The factor is an extra drain in seconds per second, scaled by deltaTime so
                    // the clock runs alike at any frame rate.
                    inGameVariables.currentTime -= Time.deltaTime * (1 + inGameVariables.timeReducerFactor);
                    if (inGameVariables.currentTime <= 0)
                    {
                        inGameVariables.currentTime = 0;
                        GameOverHandler.current.GoToGameOver();
                    }
                }
            }
        }
    }
}
