using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world with the host's scene, driven by the host's typed commands.
/// </summary>
static class Game
{
    static StringWriter output;

    public static InGameVariables Variables => InGameVariables.current;

    public static void Start(bool classic = false)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        NPBinding.Billing.answersPaid = false;
        Console.SetOut(output = new StringWriter());
        Program.Start(classic);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Execute(line);
    }

    // A tap scores when the bubble's tag differs from the round's state.
    public static void Tap(bool correct, int times = 1)
    {
        string blue = GameObject.Find("BlueBubble") != null ? "BlueBubble" : "BlueBubble1";
        for (int i = 0; i < times; i++)
            Run("tap " + ((BubbleStateTracker.current.currentBubbleState == BubbleState.Red) == correct ? blue : "RedBubble"));
    }

    public static void LoseRun(int score = 0)
    {
        Run("click Play");
        Tap(true, score);
        Tap(false);
        Run("click NoThanks", "click Retry");
    }

    public static void BuyRemoveAds()
    {
        NPBinding.Billing.answersPaid = true;
        Run("click RemoveAds");
    }

    // What was printed since the last call.
    public static string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;
}
