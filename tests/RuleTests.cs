/*
 * Each test takes one rule to its edge: taps outside play, the time cap, the difficulty cap, a
 * clock that has not started, a missing video, the NoAds path, a billing error, muting, an
 * unbeaten high score and where the bubbles sit. Some tests go past the typed commands to change
 * GlobalVariables, call the billing stub or call SoundManager directly.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void Taps_score_only_in_play_and_time_is_capped_at_max()
    {
        Game.Start();
        // On the main menu a correct tap must not score.
        Game.Tap(true);
        Assert.Equal(0, Game.Variables.currentScore);
        // A "tap" with no target must neither score nor end the run.
        Game.Run("click Play", "tap");
        Assert.Equal(0, Game.Variables.currentScore);
        Assert.False(Game.Variables.isGameOver);
        Game.Tap(true, 4);
        // Four more correct taps would make 10 + 4 × 2 = 18, so this expects the clock held at the
        // cap of 15.
        Assert.InRange(Game.Variables.currentTime, 14.9f, 15f);
        Game.Tap(false);
        Game.Tap(true);
        // The wrong tap ended the run, so the next correct tap leaves the score at 4.
        Assert.Equal(4, Game.Variables.currentScore);
    }

    [Fact]
    public void Difficulty_stops_growing_once_it_reaches_max()
    {
        Game.Start();
        Game.Run("click Play");
        while (Game.Variables.timeReducerFactor < Game.Variables.maxDifficulty)
            Game.Tap(true);
        float factor = Game.Variables.timeReducerFactor;
        Game.Tap(true, 10);
        Assert.Equal(factor, Game.Variables.timeReducerFactor);
        // The loop stops on a level rise, which comes every tenth point, so the score is a
        // multiple of 10.
        Assert.Equal(0, Game.Variables.currentScore % 10);
    }

    [Fact]
    public void Clock_waits_for_the_first_point()
    {
        Game.Start();
        Game.Run("click Play", "wait 2");
        // With no point scored, two seconds leave the clock at exactly 10.
        Assert.Equal(10, Game.Variables.currentTime);
        Assert.False(Game.Variables.isGameOver);
    }

    [Fact]
    public void No_video_at_hand_shows_a_dialog_and_gives_no_continue()
    {
        Game.Start();
        // The zone id is set to one other than the configured zone, and the test expects that no
        // video is at hand.
        GlobalVariables.sharedGlobalVariables.androidAdColonyZoneID = "another-zone";
        Game.Run("click Play");
        Game.Tap(false);
        Game.Run("click WatchAdColony");
        Assert.Contains("No video ads available at the moment", Game.Printed());
        Assert.Null(GameObject.Find("ContinueCanvas"));
        // The clock stays at 10 to one decimal place.
        Assert.Equal(10, Game.Variables.currentTime, 1);
    }

    [Fact]
    public void With_NoAds_each_watch_button_continues_without_a_video_and_no_interstitial_shows()
    {
        Game.Start();
        Game.BuyRemoveAds();
        Game.Run("click Play");
        Game.Tap(false);
        Game.Printed();
        Game.Run("click WatchChartboost", "click WatchAdColony", "click WatchVungle");
        string printed = Game.Printed();
        // Splitting on a phrase gives one more part than it has occurrences, so 4 parts means 3
        // successes.
        Assert.Equal(3, printed.Split("Successfully watched video ad").Length - 1);
        Assert.DoesNotContain("video plays", printed);
        Assert.NotNull(GameObject.Find("ContinueCanvas"));
        for (int run = 0; run < 5; run++)
            Game.LoseRun();
        Assert.DoesNotContain("interstitial shown", Game.Printed());
        Assert.Equal(0, GlobalVariables.sharedGlobalVariables.currentTry);
    }

    [Fact]
    public void Billing_error_shows_its_dialog_and_another_paid_product_does_not_unlock_NoAds()
    {
        Game.Start();
        // The stub did not request this id, so its transaction error reads "Unknown product
        // unlisted".
        GlobalVariables.sharedGlobalVariables.androidRemoveAdsIAP = "unlisted";
        Game.Run("click RemoveAds");
        Assert.Contains("Transaction Error Description = Unknown product unlisted", Game.Printed());
        // A request for "coins" alone makes that product known, so the paid purchase below carries
        // no error.
        NPBinding.Billing.RequestForBillingProducts(new[] { new BillingProduct { ProductIdentifier = "coins" } });
        NPBinding.Billing.answersPaid = true;
        NPBinding.Billing.BuyProduct("coins");
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        // The dialog stub prints "[dialog]", so no dialog must have opened.
        Assert.DoesNotContain("dialog", Game.Printed());
    }

    [Fact]
    public void While_muted_effects_and_music_starts_are_skipped_but_stopping_is_not()
    {
        Game.Start();
        // Mute is set straight in the preferences after start, without the Mute button.
        PlayerPrefs.SetInt("MutePreference", 1);
        Game.Printed();
        Game.Run("click Play");
        Game.Tap(true, 10);
        SoundManager.sharedSoundManager.PlayBackgroundMusic();
        SoundManager.sharedSoundManager.UnPauseBackgroundMusic();
        Game.Tap(false);
        Game.Run("click NoThanks");
        SoundManager.sharedSoundManager.StopBackgroundMusic();
        // Single fails on zero or several matches, so "stop music" must be the only audio line
        // printed.
        Assert.Equal("[audio] stop music", Game.Printed().Split('\n').Single(line => line.StartsWith("[audio]")).TrimEnd());
    }

    [Fact]
    public void High_score_is_saved_and_flashed_only_when_beaten()
    {
        Game.Start();
        Game.LoseRun(score: 2);
        Game.Printed();
        Game.LoseRun(score: 1);
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
        // A score of 1 does not beat the saved 2, so nothing is saved or flashed.
        Assert.DoesNotContain("NEW HIGHSCORE", Game.Printed());
    }

    [Fact]
    public void Bubble_sets_place_the_bubbles_on_their_positions()
    {
        Game.Start(classic: true);
        Game.Run("click Play");
        // Each round checks the layout and then taps to move on to the next round.
        for (int round = 0; round < 5; round++, Game.Tap(true))
        {
            float red = Game.Position("RedBubble").x;
            // In the classic set the red bubble sits at one of -2, 0 and 2, and the two blue
            // bubbles take the other two in order.
            Assert.Equal(new[] { -2f, 0, 2 }.Where(x => x != red), new[] { Game.Position("BlueBubble1").x, Game.Position("BlueBubble2").x });
        }
        // A second Game.Start resets the world and builds the default bubble set.
        Game.Start();
        Game.Run("click Play");
        for (int round = 0; round < 5; round++, Game.Tap(true))
        {
            Vector3 red = Game.Position("RedBubble"), blue = Game.Position("BlueBubble");
            // Red sits at x -1.5 and blue at x 1.5, with blue's y mirroring red's.
            Assert.Equal((-1.5f, 1.5f, -red.y), (red.x, blue.x, blue.y));
            Assert.Equal(1, System.Math.Abs(red.y));
        }
    }
}
