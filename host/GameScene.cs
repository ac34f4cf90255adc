// The scene: its objects and components, the values an inspector would set and the plugins'
// settings, in an order in which each Awake and OnEnable finds what it needs.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// Build is registered with SceneManager under Name, so every load of this scene, a reload by
/// GameOverHandler.Retry included, runs it again from the top.
/// </summary>
public static class GameScene
{
    public const string Name = "Game";

    // Builds the classic bubble set (BubbleSetScript) instead of NewBubbleSetScript's.
    public static bool classic;

    public static void Build()
    {
        // GlobalVariables comes first because the billing list just below reads its shared
        // instance; on a reload the new copy destroys itself in Awake and the kept instance
        // answers.
        Add<GlobalVariables>("GlobalVariables", globals =>
        {
            globals.androidAdColonyAppID = "adcolony-app-id";
            globals.androidAdColonyZoneID = "adcolony-zone-id";
            globals.androidAppID = "vungle-app-id";
            globals.androidRemoveAdsIAP = "remove-ads";
        });
        NPSettings.Billing.Products = new[]
        {
            new BillingProduct { ProductIdentifier = GlobalVariables.sharedGlobalVariables.androidRemoveAdsIAP },
        };
        Add<SoundManager>("SoundManager", sound =>
        {
            // The AudioSources go on the SoundManager's object while it is inactive, so they exist
            // when SoundManager wakes; the stub AudioSource prints these clip names.
            sound.BGMAudioSource = sound.gameObject.AddComponent<AudioSource>();
            sound.BGMAudioSource.clip = new AudioClip { name = "music" };
            sound.SFXAudioSource = sound.gameObject.AddComponent<AudioSource>();
            sound.SFXAudioSource.clip = new AudioClip { name = "effects" };
            sound.buttonSound = new AudioClip { name = "button" };
            sound.wrongSound = new AudioClip { name = "wrong" };
            sound.levelUpSound = new AudioClip { name = "level up" };
            sound.newBestSound = new AudioClip { name = "new best" };
            sound.popSound = new AudioClip { name = "pop" };
        });
        Add<AdNetworkManager>("AdNetworkManager", ads => ads.chartboostPrefab = Place("Chartboost"));
        Add<GooglePlayHandler>("GooglePlayHandler");
        Add<InAppPurchasesHandler>("InAppPurchasesHandler");

        // The set waits inactive at x 10, matching offScreenPosition below, and gets its script
        // only at the end, after every other component here exists.
        GameObject bubbleSet = Place("BubbleSet", 10);
        Add<InGameVariables>("InGameVariables", variables =>
        {
            variables.timeIncrements = 0.12f;
            variables.maxDifficulty = 0.36f;
            variables.bubbleSet = bubbleSet;
        });
        Add<BubbleStateTracker>("BubbleStateTracker");
        Add<TweenManager>("TweenManager", tweens =>
        {
            // Only the main menu and the title start active; the other canvases wait inactive at
            // 10 or -10 on one axis, away from the origin.
            tweens.mainMenuCanvas = Place("MainMenuCanvas", active: true).transform;
            tweens.gameTitle = Place("GameTitle", 0, 3, true).transform;
            tweens.inGameCanvas = Place("InGameCanvas", 0, 10).transform;
            tweens.freeContinueCanvas = Place("FreeContinueCanvas", 0, 10).transform;
            tweens.gameOverCanvas = Place("GameOverCanvas", 0, 10).transform;
            tweens.continueCanvas = Place("ContinueCanvas", 0, 10).transform;
            tweens.creditsCanvas = Place("CreditsCanvas", -10).transform;
            tweens.howToPlayCanvas = Place("HowToPlayCanvas", 0, -10).transform;
            tweens.bubbleSet = bubbleSet.transform;
        });
        // The Image and TimeBarHandler are added while TimeBar is still inactive, so
        // imageUsedForFill and timeBarFill name the same Image before either component wakes.
        Add<TimeBarAnimator>("TimeBar", animator =>
        {
            animator.flashTimes = 3;
            animator.timeBarFill = animator.gameObject.AddComponent<Image>();
            animator.timeBarFill.color = new Color(0, 1, 0, 1);
            animator.gameObject.AddComponent<TimeBarHandler>().imageUsedForFill = animator.timeBarFill;
        }, 0, 4);
        Add<Timer>("Timer");
        // ScoreTracker is kept in a local so that TouchListener, added next, can be handed the
        // same instance.
        var scoreTracker = Add<ScoreTracker>("ScoreText", score => score.scoreText = score.gameObject.AddComponent<TextMeshProUGUI>(), 0, 3);
        Add<TouchListener>("TouchListener", touch => touch.scoreTracker = scoreTracker);
        Add<HighScoreLoader>("HighScoreText", loader => loader.highscoreText = loader.gameObject.AddComponent<TextMeshProUGUI>(), 0, -3);
        Add<ScoreFlasherNewBest>("ScoreFlasherNewBest", flasher => flasher.bestScoreTransform = Place("BestScore", 0, -3, true).transform);
        Add<ParticleManager>("ParticleManager", particles =>
        {
            particles.particleForCorrect = Place("CorrectParticles");
            particles.particleForMistake = Place("MistakeParticles");
        });
        Add<GameOverHandler>("GameOverHandler");
        Add<BackgroundScroller>("Background", background =>
        {
            background.scrollSpeed = 0.5f;
            background.gameObject.AddComponent<SpriteRenderer>().bounds = new Bounds { size = new Vector3(20, 12, 0) };
        });

        GameObject redBubble = Place("RedBubble", active: true, tag: "Red");
        // classic is set by Program.Start before the scene loads; false builds NewBubbleSetScript.
        if (classic)
        {
            var set = bubbleSet.AddComponent<BubbleSetScript>();
            set.redBubble = redBubble;
            set.blueBubbles = new[] { Place("BlueBubble1", active: true, tag: "Blue"), Place("BlueBubble2", active: true, tag: "Blue") };
            // Positions reads pairs, so these six values make three points: (-2, 0), (0, 0) and
            // (2, 0), as many as the one red and two blue bubbles.
            set.positions = Positions(-2, 0, 0, 0, 2, 0);
            set.offScreenPosition = 10;
            set.tempPosList = new List<Transform>();
        }
        else
        {
            var set = bubbleSet.AddComponent<NewBubbleSetScript>();
            set.redBubble = redBubble;
            set.blueBubble = Place("BlueBubble", active: true, tag: "Blue");
            set.positions = Positions(-1.5f, 1, 1.5f, 1, -1.5f, -1, 1.5f, -1);
            set.offScreenPosition = 10;
        }
        bubbleSet.SetActive(true);
    }

    // An object that waits inactive unless asked otherwise, so that values are set before Awake.
    static GameObject Place(string name, float x = 0, float y = 0, bool active = false, string tag = "Untagged")
    {
        // A new GameObject starts active, so it is switched off first; unless active is true,
        // components the caller adds later stay asleep until the caller activates it.
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// set runs while the new object is still inactive; the SetActive(true) after it is what calls
    /// T's Awake and OnEnable. With no set, T is just added and woken.
    /// </summary>
    static T Add<T>(string name, Action<T> set = null, float x = 0, float y = 0) where T : Component, new()
    {
        var component = Place(name, x, y).AddComponent<T>();
        set?.Invoke(component);
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// xy holds x, y pairs, each made into an inactive object named Position1, Position2 and so on;
    /// an odd last value is dropped by the integer halving.
    /// </summary>
    static Transform[] Positions(params float[] xy) =>
        Enumerable.Range(0, xy.Length / 2).Select(i => Place("Position" + (i + 1), xy[2 * i], xy[2 * i + 1]).transform).ToArray();
}
