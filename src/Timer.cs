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
                    // The factor is taken every frame without deltaTime scaling. At 60 fps a
                    // factor of 0.01 drains an extra 0.6 s per second.
                    inGameVariables.currentTime -= Time.deltaTime + inGameVariables.timeReducerFactor;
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
