/*
 * Each test starts a fresh world with Game.Start, which resets the engine, clears PlayerPrefs,
 * sets the billing stub to answer unpaid and captures the console, and then drives it with typed
 * commands through Game.Run, Tap and LoseRun. Checks read InGameVariables, object positions,
 * PlayerPrefs and the printed text. Game.Printed empties its buffer on each call, so a check sees
 * only what was printed since the previous call. The tests share static state such as NPBinding
 * and GlobalVariables, which is why parallel runs are disabled for the assembly.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of DESIGN.md.
public class JobTests
{
    [Fact]
    public void Start_sets_up_ads_and_billing_plays_music_shows_interstitial_and_bobs_title()
    {
        Game.Start();
        string printed = Game.Printed();
        Assert.Contains("AdNetworkManager initialized!", printed);
        // The count is the length of the array handed to the billing stub, which raises its
        // finished event at once with that same array.
        Assert.Contains("Received Billing Products Request Event: 1", printed);
        Assert.Contains("[audio] play music", printed);
        Assert.Contains("[Chartboost] interstitial shown at HomeScreen", printed);
        Game.Run("wait 1.5");
        // After 1.5 simulated seconds the title must have moved below 2.95 on y.
        Assert.True(Game.Position("GameTitle").y < 2.95f);
    }

    [Fact]
    public void Play_round_correct_tap_scores_pops_and_reshuffles()
    {
        Game.Start();
        Game.Run("click Play");
        Assert.False(Game.Variables.isOnMainMenu);
        Assert.Contains("[audio] one shot button", Game.Printed());
        Game.Tap(true);
        Assert.Equal(1, Game.Variables.currentScore);
        Assert.Equal("1", Object.FindObjectOfType<ScoreTracker>().scoreText.text);
        // The clock starts at 10, as Clock_waits_for_the_first_point shows, so this range expects
        // about 2 added by one correct tap.
        Assert.InRange(Game.Variables.currentTime, 11.9f, 12f);
        Assert.True(Game.Variables.isReady);
        Assert.Contains("[audio] one shot pop", Game.Printed());
        Assert.NotNull(GameObject.Find("CorrectParticles(Clone)"));
        // A reshuffle must have moved the set more than 5 units sideways.
        Assert.True(System.Math.Abs(Game.Position("BubbleSet").x) > 5);
    }

    [Fact]
    public void Levels_rise_every_tenth_correct_tap()
    {
        Game.Start();
        Game.Run("click Play");
        Game.Tap(true, 10);
        Assert.Equal(2, Game.Variables.currentLevel);
        // This is an exact float comparison, so the level-2 factor must come out as exactly this
        // float.
        Assert.Equal(0.12f, Game.Variables.timeReducerFactor);
        string printed = Game.Printed();
        Assert.Contains("[LevelFlash] Level 2", printed);
        Assert.Contains("[audio] one shot level up", printed);
    }

    [Fact]
    public void Clock_drains_the_bar_shows_the_ratio_and_zero_ends_the_run()
    {
        Game.Start();
        Game.Run("click Play");
        Game.Tap(true);
        Game.Run("wait 2");
        // Two waited seconds take the clock from about 12 down to about 10.
        Assert.InRange(Game.Variables.currentTime, 9.9f, 10f);
        // The fill is checked against the clock over 15, the cap seen in the capped-time and
        // video-continue tests, to 2 decimal places.
        Assert.Equal(Game.Variables.currentTime / 15, Object.FindObjectOfType<Image>().fillAmount, 2);
        Game.Run("wait 10");
        Assert.True(Game.Variables.isGameOver);
        // The clock stops at exactly 0 instead of going negative.
        Assert.Equal(0, Game.Variables.currentTime);
    }

    [Fact]
    public void Clock_drains_alike_at_any_frame_rate()
    {
        Game.Start();
        Game.Run("click Play");
        // Ten taps reach level 2, so the drain measured here includes the level's factor.
        Game.Tap(true, 10);
        float start = Game.Variables.currentTime;
        Game.Run("wait 1");
        float drainAt60 = start - Game.Variables.currentTime;
        for (int frame = 0; frame < 30; frame++)
            Engine.RunFrame(1f / 30);
        // The 30 frames of 1/30 s also add up to one second. The drain over that second, start
        // minus the first drain minus the current time, must match the first second's drain to 3
        // decimals.
        Assert.Equal(drainAt60, start - drainAt60 - Game.Variables.currentTime, 3);
    }

    [Fact]
    public void Game_over_saves_and_flashes_a_beaten_high_score()
    {
        Game.Start();
        Game.Run("click Play");
        Game.Tap(true, 2);
        Game.Tap(false);
        Assert.True(Game.Variables.isGameOver);
        Assert.Equal(0, Object.FindObjectOfType<Image>().color.a);
        // Two correct taps, then a wrong one, save a high score of 2.
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
        // The free-continue offer must show before NoThanks is clicked.
        Assert.NotNull(GameObject.Find("FreeContinueCanvas"));
        Game.Run("click NoThanks", "wait 1");
        Assert.Equal(0, Game.Position("GameOverCanvas").y);
        string printed = Game.Printed();
        Assert.Contains("[audio] one shot wrong", printed);
        Assert.Contains("[HighscoreFlash] NEW HIGHSCORE", printed);
    }

    [Fact]
    public void Free_continue_after_a_video_resumes_play_once_a_run()
    {
        Game.Start();
        Game.Run("click Play");
        Game.Tap(true);
        Game.Tap(false);
        Game.Run("click WatchVungle");
        // A watched video refills the clock to the cap of 15.
        Assert.Equal(15, Game.Variables.currentTime);
        Assert.NotNull(GameObject.Find("ContinueCanvas"));
        Game.Run("click Continue");
        Assert.False(Game.Variables.isGameOver);
        // A second wrong tap in the same run ends it and shows GameOverCanvas, not another
        // free-continue offer.
        Game.Tap(false);
        Assert.True(Game.Variables.isGameOver);
        Assert.NotNull(GameObject.Find("GameOverCanvas"));
    }

    [Fact]
    public void Retry_reloads_a_fresh_round_showing_the_high_score_with_single_managers()
    {
        Game.Start();
        // This run scores 2 and then clicks NoThanks and Retry.
        Game.LoseRun(score: 2);
        Assert.True(Game.Variables.isOnMainMenu);
        Assert.Equal(0, Game.Variables.currentScore);
        Assert.Equal("2", Object.FindObjectOfType<HighScoreLoader>().highscoreText.text);
        // Each manager must exist exactly once after the reload, so reloading the scene must not
        // add copies.
        Assert.Single(Object.FindObjectsOfType<GlobalVariables>());
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Single(Object.FindObjectsOfType<AdNetworkManager>());
        Assert.Single(Object.FindObjectsOfType<GooglePlayHandler>());
        Assert.Single(Object.FindObjectsOfType<InAppPurchasesHandler>());
    }

    [Fact]
    public void Interstitial_shows_on_every_fourth_game_over_across_retries()
    {
        Game.Start();
        for (int run = 0; run < 3; run++)
            Game.LoseRun();
        // Three lost runs must not yet show the game-over interstitial.
        Assert.DoesNotContain("interstitial shown at GameOver", Game.Printed());
        Game.LoseRun();
        Assert.Contains("interstitial shown at GameOver", Game.Printed());
        // After the fourth game over, the try counter is back at 0.
        Assert.Equal(0, GlobalVariables.sharedGlobalVariables.currentTry);
    }

    [Fact]
    public void Remove_ads_unpaid_fails_and_paid_unlocks_NoAds()
    {
        Game.Start();
        Game.Run("click RemoveAds");
        // Game.Start left the stub unpaid, so its transaction comes back FAILED.
        Assert.Contains("Transaction failed", Game.Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        // The remove-ads product was requested at start, so the paid transaction carries no error.
        Game.BuyRemoveAds();
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Contains("Successfully unlocked NO ADS DLC", Game.Printed());
    }

    [Fact]
    public void Mute_flips_the_preference_and_stops_or_restarts_music()
    {
        Game.Start();
        // This clears the start-up output, which already contains "play music", so the later check
        // sees only the unmute.
        Game.Printed();
        Game.Run("click Mute");
        Assert.Equal(1, PlayerPrefs.GetInt("MutePreference"));
        Assert.Contains("[audio] stop music", Game.Printed());
        Game.Run("click Mute");
        Assert.Equal(0, PlayerPrefs.GetInt("MutePreference"));
        Assert.Contains("[audio] play music", Game.Printed());
    }

    [Fact]
    public void Credits_and_how_to_play_slide_in_and_out()
    {
        Game.Start();
        Game.Run("click Credits", "wait 1");
        Assert.Equal(0, Game.Position("CreditsCanvas").x);
        Game.Run("click CloseCredits", "wait 1");
        Assert.Equal(-10, Game.Position("CreditsCanvas").x);
        Game.Run("click HowToPlay", "wait 0.5");
        Assert.Equal(0, Game.Position("HowToPlayCanvas").y);
        Game.Run("click CloseHowToPlay", "wait 0.5");
        Assert.Equal(-10, Game.Position("HowToPlayCanvas").y);
    }

    [Fact]
    public void Background_scrolls_and_wraps_at_its_tile_size()
    {
        Game.Start();
        Game.Run("wait 41");
        Assert.InRange(Game.Position("Background").x, 0.45f, 0.55f);
    }

    [Fact]
    public void Sign_in_at_start_then_loads_the_achievements()
    {
        Game.Start();
        // The sign-in stub marks the user as signed in and reports success at once.
        Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
        string printed = Game.Printed();
        Assert.Contains("Sign-In Successfully", printed);
        // The count is 0 because the stub's achievement array stays empty unless a caller sets
        // one.
        Assert.Contains("Successfully loaded achievement list. Count= 0.", printed);
    }

    [Fact]
    public void Classic_argument_builds_the_classic_bubble_set()
    {
        Game.Start(classic: true);
        Assert.NotNull(Object.FindObjectOfType<BubbleSetScript>());
        Assert.Null(Object.FindObjectOfType<NewBubbleSetScript>());
        Game.Run("click Play");
        Game.Tap(true);
        Assert.Equal(1, Game.Variables.currentScore);
    }
}
