// The start: a console host that plays the engine's part. It builds the scene, then turns each
// typed line into input and runs frames at 60 a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameLength = 1f / 60;

    // The scene's buttons, wired as their OnClick would be.
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>
    {
        ["Play"] = () => InGameVariables.current.Play(),
        ["Credits"] = () => TweenManager.current.SlideInCreditsCanvas(),
        ["CloseCredits"] = () => TweenManager.current.SlideOutCreditsCanvas(),
        ["HowToPlay"] = () => TweenManager.current.SlideInHowToPlayCanvas(),
        ["CloseHowToPlay"] = () => TweenManager.current.SlideOutHowToPlayCanvas(),
        ["WatchChartboost"] = () => AdNetworkManager.sharedAdNetworkManager.ShowChartboostRewardedVideoAtGameOver(),
        ["WatchAdColony"] = () => AdNetworkManager.sharedAdNetworkManager.ShowAdColonyVideoAtGameOver(),
        ["WatchVungle"] = () => AdNetworkManager.sharedAdNetworkManager.ShowVungleVideoAtGameOver(),
        ["NoThanks"] = () => GameOverHandler.current.NoThanks(),
        ["Continue"] = () => InGameVariables.current.Continue(),
        ["Retry"] = () => GameOverHandler.current.Retry(),
        ["Mute"] = () => SoundManager.sharedSoundManager.ToggleMute(),
        ["RemoveAds"] = () => InAppPurchasesHandler.sharedInAppPurchaseHandler.BuyRemoveAds(),
    };

    public static void Main(string[] args)
    {
        // Any argument equal to classic picks the classic bubble set; input ends when ReadLine
        // returns null at the end of the stream.
        Start(args.Contains("classic"));
        for (string line; (line = Console.ReadLine()) != null;)
            Execute(line);
    }

    /// <summary>
    /// Loads the scene and runs its first frame.
    /// </summary>
    public static void Start(bool classic)
    {
        // classic must be set before LoadScene, which calls GameScene.Build, and the builder must
        // be registered before it is loaded; the frame then gives the new components their Start
        // and first Update.
        GameScene.classic = classic;
        SceneManager.Register(GameScene.Name, GameScene.Build);
        SceneManager.LoadScene(GameScene.Name);
        Engine.RunFrame(FrameLength);
    }

    /// <summary>
    /// One typed line: tap NAME, tap, click BUTTON, wait SECONDS or show. A tap or a click
    /// arrives during a frame.
    /// </summary>
    public static void Execute(string line)
    {
        // Splitting into at most two parts keeps a name with spaces whole in the argument; a blank
        // line gives no words, so FirstOrDefault is null and no frame runs.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string argument = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "tap":
                // A name that no active object has gives null from Find, the same as a bare tap on
                // empty space.
                EasyTouch.TouchUp(argument == null ? null : GameObject.Find(argument));
                break;
            // A missing or unknown button name falls through to the default and is reported.
            case "click" when argument != null && buttons.ContainsKey(argument):
                buttons[argument]();
                break;
            // The invariant culture makes 0.5 read as half a second everywhere; the frame count is
            // rounded, so wait 0.5 runs 30 frames and wait 0.01 runs 1 (0.6 rounded). A wait
            // returns without the extra frame below.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int frame = 0; frame < Math.Round(seconds / FrameLength); frame++)
                    Engine.RunFrame(FrameLength);
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("Unknown command: " + line);
                return;
        }
        // Only tap and click get here, each followed by one frame so Update and due coroutines can
        // react before the next line.
        Engine.RunFrame(FrameLength);
    }

    static void Show()
    {
        // FindObjectsOfType skips inactive objects, so canvases waiting inactive are not listed.
        foreach (var transform in Object.FindObjectsOfType<Transform>())
            Console.WriteLine($"  {transform.gameObject.name} {transform.position}");
        foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>())
            Console.WriteLine($"  {text.gameObject.name}: {text.text}");
        var variables = InGameVariables.current;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "time bar {0:F2}; state {1}; score {2}, level {3}, time {4:F2} of {5}, difficulty {6:F4}; main menu {7}, game over {8}, free continue used {9}",
            Object.FindObjectOfType<Image>().fillAmount, BubbleStateTracker.current.currentBubbleState, variables.currentScore,
            variables.currentLevel, variables.currentTime, variables.maxTime, variables.timeReducerFactor,
            variables.isOnMainMenu, variables.isGameOver, variables.didUseFreeContinueAlready));
        // A key never saved prints as 0.
        Console.WriteLine("saved: " + string.Join(", ", new[] { "HighScore", "NoAds", "MutePreference" }.Select(key => key + " " + PlayerPrefs.GetInt(key))));
    }
}
