/*
 * Each frame while play is running, sets the bar's fill to currentTime / maxTime; for example, 5
 * of 10 seconds shows it half full.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBarHandler : MonoBehaviour
{
    InGameVariables inGameVariables;
    public Image imageUsedForFill;
    void Start()
    {
        inGameVariables = InGameVariables.current;
    }

    void Update()
    {
        if(inGameVariables.isGameOver == false && inGameVariables.isOnMainMenu == false)
        {
            imageUsedForFill.fillAmount = (inGameVariables.currentTime / inGameVariables.maxTime);
        }
    }
}
