/*
 * Blinks the time bar by switching its fill alpha between 0 and 1 flashTimes times, keeping the
 * RGB captured at Start. FlashTime starts the blink, and the static current points at the most
 * recently woken instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeBarAnimator : MonoBehaviour 
{
    public static TimeBarAnimator current;

    public int flashTimes;

    public Image timeBarFill;
    Color timeBarFillColor;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        timeBarFillColor = timeBarFill.color;
    }

    /// <summary>
    /// Each cycle takes 0.2 s, so a flashTimes of 3 lasts 0.6 s and ends fully opaque.
    /// </summary>
    IEnumerator CoFlashTimeBar()
    {
        for (int i = 0; i < flashTimes; i++)
        {
            timeBarFill.color = new Color(timeBarFillColor.r, timeBarFillColor.g, 
            timeBarFillColor.b, 0f);

            yield return new WaitForSeconds(0.1f);

            timeBarFill.color = new Color(timeBarFillColor.r, timeBarFillColor.g, 
            timeBarFillColor.b, 1f);

            yield return new WaitForSeconds(0.1f);

        }
    }

    public void FlashTime()
    {
        StartCoroutine(CoFlashTimeBar());
    }
}
