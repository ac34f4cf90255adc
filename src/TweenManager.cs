/*
 * Moves the game's canvases with DOTween. Each slide-in activates its canvas and tweens it to 0 on
 * one axis, over 0.8 s, or 0.4 s for how-to-play. Each slide-out tweens its canvas 10 units away
 * but leaves it active. The title bobs in an endless loop tagged with an id, so that
 * SlideOutMainMenu can pause it; the free-continue slide-in is tagged the same way for its
 * slide-out. Showing the game-over canvas also triggers the new-best score flash.
 */
using UnityEngine;
using DG.Tweening;

public class TweenManager : MonoBehaviour
{
    public static TweenManager current;

    public Transform mainMenuCanvas;
    public Transform gameTitle;
    public Transform inGameCanvas;
    public Transform freeContinueCanvas;
    public Transform gameOverCanvas;
    public Transform creditsCanvas;
    public Transform continueCanvas;
    public Transform howToPlayCanvas;
    public Transform bubbleSet;
    
    void Awake()
    {
        current = this;   
        // Initialised in Awake so DOTween is ready before Start begins the title loop.
        DOTween.Init();
    }

    // Start is called before the first frame update
    void Start()
    {
        AnimateMainMenu();
    }

    public void AnimateMainMenu()
    {
        Sequence mainMenuSequence = DOTween.Sequence();

        // These are relative moves: down 0.2 over 3 s, then up 0.2, so each 6 s loop returns the
        // title to its starting height. SetLoops(-1) repeats it forever.
        mainMenuSequence.Append(gameTitle.DOMoveY(-0.2f, 3f, false).SetRelative());
        mainMenuSequence.Append(gameTitle.DOMoveY(0.2f, 3f, false).SetRelative());
        mainMenuSequence.SetLoops(-1).SetId("MainMenuAnimations");
    }

    public void SlideOutMainMenu()
    {
        // Pausing by id freezes the bobbing sequence without killing it.
        DOTween.Pause("MainMenuAnimations");
        mainMenuCanvas.DOMoveY(10f, 0.8f, false);
    }

    public void SlideInInGameCanvas()
    {
        inGameCanvas.gameObject.SetActive(true);
        inGameCanvas.DOMoveY(0, 0.8f, false).SetEase(Ease.OutBack);
    }

    public void SlideOutInGameCanvas()
    {
        inGameCanvas.DOMoveY(10f, 0.8f, false);
    }

    public void SlideInFreeContinueCanvas()
    {
        freeContinueCanvas.gameObject.SetActive(true);
        freeContinueCanvas.DOMoveY(0, 0.8f, false).SetId("SlideInFreeContinueCanvas");
    }

    public void SlideOutFreeContinueCanvas()
    {
        // Stops a slide-in that is still running from competing with the slide-out on the same
        // axis.
        DOTween.Pause("SlideInFreeContinueCanvas");
        freeContinueCanvas.DOMoveY(10f, 0.8f, false);
    }

    public void SlideInGameOverCanvas()
    {
        gameOverCanvas.gameObject.SetActive(true);
        gameOverCanvas.DOMoveY(0, 0.8f, false).SetEase(Ease.OutQuad);

        ScoreFlasherNewBest.current.DisplayNewBestScoreFlash();
    }

    public void SlideOutGameOverCanvas()
    {
        gameOverCanvas.DOMoveY(10f, 0.8f, false);
    }

    public void SlideInCreditsCanvas()
    {
        creditsCanvas.gameObject.SetActive(true);
        // Credits move on X, unlike the other canvases, and leave to the left at -10.
        creditsCanvas.DOMoveX(0, 0.8f, false);
    }

    public void SlideOutCreditsCanvas()
    {
        creditsCanvas.DOMoveX(-10f, 0.8f, false);
    }

    public void SlideInContinueCanvas()
    {
        continueCanvas.gameObject.SetActive(true);
        continueCanvas.DOMoveY(0, 0.8f, false).SetEase(Ease.OutBack);
    }

    public void SlideOutContinueCanvas()
    {
        continueCanvas.DOMoveY(10f, 0.8f, false);
    }

    public void SlideInHowToPlayCanvas()
    {
        howToPlayCanvas.gameObject.SetActive(true);
        howToPlayCanvas.DOMoveY(0, 0.4f, false);
    }

    public void SlideOutHowToPlayCanvas()
    {
        // How-to-play leaves downward to -10, while most canvases exit upward to 10.
        howToPlayCanvas.DOMoveY(-10f, 0.4f, false);
    }

    public void MoveBubbleSetToCenter()
    {
        bubbleSet.DOMoveX(0f, 0.3f, false);
    }
}
