/*
 * xUnit tests that load each game scene through Program and drive it with host commands, frames
 * and waits, then check the score, clock, board, wired UI objects, saved prefs and the engine log.
 * Each test starts from cleared prefs and log through GameTest's constructor. Theories run one
 * check across original, genius and easy, and several tests deal again in a bounded loop until the
 * board has the number of sets they need. HintManager is a static singleton that the constructor
 * does not reset, so the hint tests read the current count before they act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Timings are in seconds of game time, run as frames of 1/50 s by Program.
/// </summary>
public class ModeTests : GameTest
{
    [Theory]
    [InlineData("scene_original", 12)]
    [InlineData("scene_genius", 9)]
    [InlineData("scene_easy", 9)]
    public void The_deal_is_distinct_cards_revealed_one_by_one_and_the_goals_are_the_boards_sets(string scene, int cards)
    {
        // Start already runs one frame, so the cards are dealt but none is shown yet.
        Program.Start(scene);
        Assert.Equal(cards, Board().Distinct().Count());
        int shown = 0;
        // Each frame may show at most one more piece, checked against the count before it; 100
        // frames bound the loop.
        for (int frame = 0; frame < 100 && shown < cards; frame++)
        {
            Assert.Equal(shown, Scenes.Pieces.Count(p => p.activeSelf));
            Program.Frame();
            int now = Scenes.Pieces.Count(p => p.activeSelf);
            Assert.InRange(now - shown, 0, 1);
            shown = now;
        }
        Assert.Equal(cards, shown);

        // Accepts a log line that is either "Goal :" followed by three numbers or the three
        // numbers alone, and keeps the numbers, so "Goal :1 5 9" gives "1 5 9", the same form as a
        // joined Sets() triple.
        IEnumerable<string> goals = Engine.Log.Select(line => Regex.Match(line, @"^(Goal :)?(\d+ \d+ \d+)$"))
            .Where(m => m.Success).Select(m => m.Groups[2].Value);
        Assert.Equal(Sets().Select(t => string.Join(" ", t)).OrderBy(s => s), goals.OrderBy(s => s));
    }

    [Fact]
    public void A_set_in_original_scores_adds_5_seconds_and_refills_its_three_slots()
    {
        StartGame("scene_original");
        string[] before = Board();
        int[] set = Sets()[0];
        // Waiting for a fresh tick puts the taps at the start of a second, so the ticks counted
        // below do not depend on where the clock stood.
        SyncClock();
        // Cleared so the "no Goals" check below sees only lines from this find.
        Engine.Log.Clear();
        Tap(set);
        // Read after the taps, before the game's check of the pick has run.
        int clock = Clock;
        // A tap during the feedback is ignored.
        Run("wait 0.6", "tap " + Enumerable.Range(1, 12).First(n => !set.Contains(n)), "wait 1");

        Assert.Equal(300, Score);
        Assert.Equal(clock - 1 + 5, Clock); // one tick passes while the pick is checked
        Assert.Equal(1, PlayerPrefs.GetInt("ACH_ACUM"));
        string[] after = Board();
        Assert.Equal(12, after.Distinct().Count());
        if (!Engine.Log.Contains("no Goals")) // else the board is dealt anew
        {
            // Each of the three refilled slots holds a card that was nowhere on the old board.
            Assert.All(set, n => Assert.DoesNotContain(after[n - 1], before));
            // The nine other slots keep their cards in place.
            Assert.Equal(before.Where((card, i) => !set.Contains(i + 1)), after.Where((card, i) => !set.Contains(i + 1)));
        }
    }

    [Fact]
    public void A_set_in_genius_scores_adds_5_seconds_and_is_listed_on_the_same_board()
    {
        StartGame("scene_genius");
        string[] before = Board();
        int[] set = Sets()[0];
        SyncClock();
        Tap(set);
        int clock = Clock;
        Run("wait 1.6");

        Assert.Equal(300, Score);
        Assert.Equal(clock - 1 + 5, Clock);
        // The found set is listed as its piece numbers run together, so pieces 1, 5 and 9 give
        // "159".
        Assert.Equal(string.Concat(set), Text("t_correct[0]"));
        // Genius keeps the same cards after a find.
        Assert.Equal(before, Board());
        Assert.False(Selected(set[0]));
    }

    [Fact]
    public void A_set_in_easy_scores_and_deals_anew()
    {
        StartGame("scene_easy");
        string[] before = Board();
        SyncClock();
        Tap(Sets()[0]);
        int clock = Clock;
        // Picks during the feedback are ignored.
        Run("wait 0.6", "tap 1", "tap 2", "tap 3", "wait 1");

        Assert.Equal(300, Score);
        // Easy gives no time bonus: only the one tick during the check.
        Assert.Equal(clock - 1, Clock);
        Assert.NotEqual(before, Board());
        Assert.All(Enumerable.Range(1, 9), n => Assert.False(Selected(n)));
        // The taps made during the feedback do not score later either.
        Run("wait 1");
        Assert.Equal(300, Score);
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_genius")]
    [InlineData("scene_easy")]
    public void A_wrong_pick_costs_150_but_never_goes_below_0(string scene)
    {
        StartGame(scene);
        // From 0 a wrong pick stays at 0; after a find at 300, the next wrong pick leaves 150.
        PickWrong();
        Assert.Equal(0, Score);
        FindSet();
        PickWrong();
        Assert.Equal(150, Score);
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_genius")]
    [InlineData("scene_easy")]
    public void Tapping_a_selected_piece_deselects_it(string scene)
    {
        StartGame(scene);
        int[] set = Sets()[0];
        int other = Enumerable.Range(1, Scenes.Pieces.Length).First(n => !set.Contains(n));
        // Tapping other twice selects and then clears it, and set[0] stays selected throughout.
        Run("tap " + set[0], "tap " + other, "tap " + other);
        Assert.True(Selected(set[0]));
        Assert.False(Selected(other));

        // The first piece kept its selection, so the two more taps complete the set and it scores.
        Run("tap " + set[1], "tap " + set[2], "wait 1.6");
        Assert.Equal(300, Score);
    }

    [Fact]
    public void Complete_in_genius_is_right_once_every_set_is_found()
    {
        // Up to 100 deals until the board has at least two sets, so the first claim below comes
        // with a set still unfound.
        for (int i = 0; i < 100 && (i == 0 || Sets().Count < 2); i++)
            StartGame("scene_genius");
        FindSet();
        Run("click OnClickComplete", "wait 1.1");
        // The early claim costs 200: the find's 300 drops to 100.
        Assert.Equal(100, Score);

        while (SetsLeft().Count > 0)
            FindSet();
        string[] board = Board();
        int score = Score;
        SyncClock();
        // Clicked twice before the wait; the clock is read after both clicks.
        Run("click OnClickComplete", "click OnClickComplete");
        int clock = Clock;
        Run("wait 1.1");
        Assert.Equal(score + 1000, Score);
        // One tick passes during the check and the claim adds 5 seconds.
        Assert.Equal(clock - 1 + 5, Clock);
        Assert.NotEqual(board, Board());
        // The new deal clears the list of found sets.
        Assert.Equal("", Text("t_correct[0]"));
        Run("wait 1"); // the second claim pays nothing more
        Assert.Equal(score + 1000, Score);
    }

    [Fact]
    public void Complete_in_easy_is_right_only_between_finding_a_deals_one_set_and_the_new_deal()
    {
        // Up to 500 deals until the board holds exactly one set.
        for (int i = 0; i < 500 && (i == 0 || Sets().Count != 1); i++)
            StartGame("scene_easy");
        // Claimed twice right after the find's check, before its new deal.
        Tap(Sets()[0]);
        Run("wait 0.6", "click OnClickComplete", "click OnClickComplete", "wait 1.5");
        // Only one of the two claims pays: 300 for the find plus 1000.
        Assert.Equal(1000 + 300, Score);

        // A claim outside that window costs 200, taking 1300 down to 1100.
        Run("click OnClickComplete", "wait 1.1");
        Assert.Equal(1100, Score);
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_easy")]
    public void Shuffle_costs_100_and_deals_anew_but_not_while_a_pick_is_checked_or_the_tiles_appear(string scene)
    {
        StartGame(scene);
        Tap(Sets()[0]);
        // A shuffle while the pick is checked leaves the pieces shown and the find still scores
        // 300.
        Run("click OnClickShuffle");
        Assert.All(Scenes.Pieces, p => Assert.True(p.activeSelf));
        Run("wait 2");
        Assert.Equal(300, Score);

        string[] board = Board();
        Run("click OnClickShuffle");
        // The shuffle costs 100 and hides every piece until the new deal is revealed.
        Assert.Equal(200, Score);
        Assert.NotEqual(board, Board());
        Assert.All(Scenes.Pieces, p => Assert.False(p.activeSelf));
        // A shuffle during the reveal is ignored and costs nothing.
        Run("click OnClickShuffle");
        Assert.Equal(200, Score);
        Run("wait 0.5");
        Assert.All(Scenes.Pieces, p => Assert.True(p.activeSelf));
    }

    [Fact]
    public void A_shuffle_in_original_never_deals_a_found_set_again()
    {
        // Up to 100 deals until some set lies wholly in pieces 4 to 12.
        for (int i = 0; i < 100 && (i == 0 || !Sets().Any(t => t.Min() > 3)); i++)
            StartGame("scene_original");
        int[] set = Sets().First(t => t.Min() > 3);
        string[] found = set.Select(n => Board()[n - 1]).ToArray();
        Tap(set);
        Run("wait 1.6");
        for (int shuffle = 0; shuffle < 20; shuffle++)
        {
            Run("click OnClickShuffle", "wait 0.6");
            // None of the found cards may come back in any of the 20 shuffles.
            Assert.Empty(Board().Intersect(found));
        }
    }

    [Theory]
    [InlineData("scene_original", 0)]
    [InlineData("scene_genius", 1)]
    [InlineData("scene_easy", 2)]
    public void A_hint_after_the_reveal_uses_one_of_the_modes_hints_and_scores_a_set(string scene, int mode)
    {
        int hints = HintManager.Instance.getHint(mode);
        Program.Start(scene);
        // A hint before the reveal, one frame after the load, is refused and uses nothing.
        Run("click OnClickHint");
        Assert.Equal(hints, HintManager.Instance.getHint(mode));

        // A non-set piece is selected before the hint, yet the hint still scores a set worth 300.
        Run("wait 0.6", "tap " + NonSet()[0], "click OnClickHint", "wait 1.6");
        Assert.Equal(hints - 1, HintManager.Instance.getHint(mode));
        // The button at the new count stays shown and the one at the old count hides, so a count
        // going from 5 to 4 keeps btn_hint[4] and hides btn_hint[5].
        Assert.True(Wired("btn_hint[" + (hints - 1) + "]").activeSelf);
        Assert.False(Wired("btn_hint[" + hints + "]").activeSelf);
        Assert.Equal(300, Score);
    }

    [Theory]
    [InlineData("scene_original", 0)]
    [InlineData("scene_genius", 1)]
    [InlineData("scene_easy", 2)]
    public void A_hint_is_refused_while_a_pick_is_checked(string scene, int mode)
    {
        int hints = HintManager.Instance.getHint(mode);
        StartGame(scene);
        Tap(Sets()[0]);
        // The hint comes while the tapped set is checked, so the count stays and only the set
        // scores.
        Run("click OnClickHint", "wait 1.6");
        Assert.Equal(hints, HintManager.Instance.getHint(mode));
        Assert.Equal(300, Score);
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_genius")]
    [InlineData("scene_easy")]
    public void Pause_stops_the_clock_hides_the_board_and_holds_a_pending_check_or_deal(string scene)
    {
        // At least two sets, so one is still left for the second find below.
        for (int i = 0; i < 100 && (i == 0 || Sets().Count < 2); i++)
            StartGame(scene);
        int clock = Clock;
        Tap(Sets()[0]);
        Run("click OnClickPause", "wait 3");
        // Three seconds paused cost no time, and the board and the last hint button are hidden.
        Assert.Equal(clock, Clock);
        Assert.All(Scenes.Pieces, p => Assert.False(p.activeSelf));
        Assert.True(Wired("img_pause").activeSelf);
        Assert.False(Wired("btn_hint[5]").activeSelf);

        Run("click OnClickPause");
        Assert.All(Scenes.Pieces, p => Assert.True(p.activeSelf));
        Assert.False(Wired("img_pause").activeSelf);
        Assert.True(Wired("btn_Pause").activeSelf);
        Run("wait 0.6");
        // After resuming, the first tick comes within 0.6 s and the pending check then scores the
        // set.
        Assert.Equal(clock - 1, Clock);
        Run("wait 0.5");
        Assert.Equal(300, Score);

        // Paused during the feedback, the set's new cards come once the game resumes.
        Run("wait 0.5");
        // SetsLeft, since genius keeps a found set on the board.
        Tap(SetsLeft()[0]);
        Run("wait 0.6", "click OnClickPause", "wait 2", "click OnClickPause", "wait 1");
        Assert.Equal(600, Score);
        // Engine.Call prints a script's exception by its type name, so no line may contain
        // "Exception".
        Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
    }

    [Theory]
    [InlineData("scene_original", "ACH_Clear_0", false)]
    [InlineData("scene_genius", "ACH_Clear_1", false)]
    [InlineData("scene_easy", "ACH_Clear_2", false)]
    [InlineData("scene_original", "ACH_Clear_0", true)]
    [InlineData("scene_genius", "ACH_Clear_1", true)]
    [InlineData("scene_easy", "ACH_Clear_2", true)]
    public void Quit_and_the_clock_running_out_end_the_game_with_its_results(string scene, string clearFlag, bool quit)
    {
        StartGame(scene);
        FindSet();
        // 150 s runs past the clock; either way the scene has not changed yet when this command's
        // frames end.
        Run(quit ? "click OnClickQuit" : "wait 150");
        Assert.Equal(scene, Scenes.Current);
        // Quit ends the game after 1.1 s; the clock running out needs up to 40 s more.
        Run("wait " + (quit ? 1.1 : 40));

        Assert.Equal("scene_gameover", Scenes.Current);
        // The results saved for the game-over scene: 300 from one find and one set.
        Assert.Equal(300, PlayerPrefs.GetInt("GameScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Set"));
        Assert.Equal(1, PlayerPrefs.GetInt(clearFlag));
        Assert.Equal("300", Text("t_Score"));
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_genius")]
    [InlineData("scene_easy")]
    public void The_back_key_returns_to_the_menu_with_no_finger_on_the_screen(string scene)
    {
        StartGame(scene);
        // The back key alone, with no touch in that frame, leaves for the menu.
        Run("key Escape");
        Assert.Equal("scene_Menu", Scenes.Current);
    }

    [Theory]
    [InlineData("scene_original", 0)]
    [InlineData("scene_genius", 3)]
    [InlineData("scene_easy", 6)]
    public void Score_total_and_combo_achievements_are_reported_once_each(string scene, int scoreAchievement)
    {
        // Preset to 9 so the next find brings the total to 10 and reports achievement 12.
        PlayerPrefs.SetInt("ACH_ACUM", 9);
        StartGame(scene);
        FindSet();
        Assert.True(Reported(12));
        Assert.Equal(10, PlayerPrefs.GetInt("ACH_ACUM"));

        // After two finds and a miss, the second find in a row does not report achievement 9 and
        // the third does.
        FindSet();
        PickWrong();
        FindSet();
        FindSet();
        Assert.False(Reported(9));
        FindSet();
        Assert.True(Reported(9));

        // Each find adds 300, so the score achievement must stay unreported until the score
        // reaches 2000.
        while (Score < 2000)
        {
            Assert.False(Reported(scoreAchievement));
            FindSet();
        }
        // Assert.Single: each achievement was reported exactly once in the whole run.
        Assert.All(new[] { 9, 12, scoreAchievement }, id => Assert.Single(Engine.Log, "Social.ReportProgress " + id + " 100"));
    }

    [Fact]
    public void Original_deals_the_whole_deck_anew_with_5000_on_the_find_after_23()
    {
        StartGame("scene_original");
        for (int find = 0; find < 23; find++)
            FindSet();
        // 23 finds at 300 each, 6900.
        Assert.Equal(23 * 300, Score);

        string[] board = Board();
        FindSet();
        Assert.Equal(23 * 300 + 5000, Score);
        // A plain find changes three slots, so more than three changed cards means the whole board
        // was dealt anew.
        Assert.True(board.Zip(Board(), (a, b) => a != b).Count(changed => changed) > 3);
        Assert.True(Reported(1));
    }

    [Theory]
    [InlineData("scene_original")]
    [InlineData("scene_genius")]
    public void The_clock_carries_into_the_minute_1_58_plus_5_is_2_03(string scene)
    {
        StartGame(scene);
        // Runs frames until the clock reads 01:59; one tick during the check makes 01:58, and the
        // 5 seconds added carry it to 02:03.
        SyncClock("01:59");
        Tap(Sets()[0]);
        Run("wait 1.6");
        Assert.Equal("02:03", Text("t_Time"));
    }

    [Fact]
    public void A_set_found_again_in_genius_counts_as_a_miss()
    {
        StartGame("scene_genius");
        int[] set = Sets()[0];
        Tap(set);
        Run("wait 1.6");
        Tap(set);
        Run("wait 1.6");
        // The repeat is a miss: 300 less 150, and nothing is added to t_correct[1].
        Assert.Equal(150, Score);
        Assert.Equal("", Text("t_correct[1]"));
    }

    [Fact]
    public void A_hint_in_genius_with_every_set_found_claims_completion()
    {
        StartGame("scene_genius");
        while (SetsLeft().Count > 0)
            FindSet();
        int score = Score;
        string[] board = Board();
        // Paused during its feedback, the claim deals anew once the game resumes.
        Run("click OnClickHint", "click OnClickPause", "wait 1.1", "click OnClickPause");
        Assert.Equal(score + 1000, Score);
        Assert.NotEqual(board, Board());
    }
}
