/*
 * Exercises the menu, help and game-over scenes by starting a scene with Program.Start, driving it
 * through Run commands or direct handler calls, and checking PlayerPrefs, Engine.Log,
 * Scenes.Current and which wired objects are active. Prefs written in one step are still there for
 * a later Program.Start in the same test, so a test can seed state before a scene starts and check
 * that a setting survives a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Sound_is_restored_from_isSound_and_the_sound_button_toggles_it()
    {
        Program.Start("scene_Menu");
        // With no isSound pref set, the menu starts muted and shows the muted button, so sound
        // defaults to off.
        Assert.True(((CS_Menu)Scenes.Script).audio_btn.mute);
        Assert.True(Wired("btnSound_muse").activeSelf);
        Assert.False(Wired("btnSound").activeSelf);

        // One click turns sound on and writes 1; restarting the scene below checks that the stored
        // pref, not leftover state, decides the mute flag and which button shows.
        Run("click OnClickSound");
        Assert.Equal(1, PlayerPrefs.GetInt("isSound"));

        Program.Start("scene_Menu");
        Assert.False(((CS_Menu)Scenes.Script).audio_btn.mute);
        Assert.True(Wired("btnSound").activeSelf);
        Assert.False(Wired("btnSound_muse").activeSelf);

        // A second click writes 0 and mutes again at once, without needing a restart.
        Run("click OnClickSound");
        Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
        Assert.True(((CS_Menu)Scenes.Script).audio_btn.mute);
        Assert.True(Wired("btnSound_muse").activeSelf);
    }

    [Theory]
    [InlineData("OnClickPlayA", "scene_original", 1)]
    [InlineData("OnClickPlayB", "scene_genius", 2)]
    [InlineData("OnClickPlayC", "scene_easy", 3)]
    public void Each_play_button_loads_its_scene_and_stores_its_GameType(string button, string scene, int gameType)
    {
        Program.Start("scene_Menu");
        // The play handler is invoked directly so GameType can be checked before the scene
        // changes; the new scene is only expected after Program.Frame advances one frame.
        typeof(CS_Menu).GetMethod(button).Invoke(Scenes.Script, null);
        Assert.Equal(gameType, PlayerPrefs.GetInt("GameType"));
        Program.Frame();
        Assert.Equal(scene, Scenes.Current);
    }

    [Theory]
    [InlineData("OnClickRank", "scene_rank")]
    [InlineData("OnClickHelp", "scene_Help")]
    public void Rank_and_help_load_their_scenes(string button, string scene)
    {
        Program.Start("scene_Menu");
        Run("click " + button);
        Assert.Equal(scene, Scenes.Current);
    }

    [Fact]
    public void Home_opens_its_page()
    {
        Program.Start("scene_Menu");
        Run("click OnClickHome");
        // The home button writes one OpenURL line to the engine log, and this exact line must be
        // present.
        Assert.Contains("Application.OpenURL https://www.facebook.com/ralrara", Engine.Log);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=com.ralrara.ThreeFriends")]
    [InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/us/app/3-friends-bebe-fofo-rara/id1013786353?l=ko&ls=1&mt=8")]
    [InlineData(RuntimePlatform.WindowsEditor, null)]
    public void No_ads_opens_the_store_page_of_the_phone_and_nothing_elsewhere(RuntimePlatform platform, string url)
    {
        // The platform is set before the scene starts; it decides which store page, if any, the
        // no-ads button opens.
        Application.platform = platform;
        Program.Start("scene_Menu");
        Run("click OnClickNoAD");
        // Comparing the filtered log to a one-element or empty array also proves a phone opens
        // exactly one page and the editor opens none.
        Assert.Equal(url == null ? new string[0] : new[] { "Application.OpenURL " + url },
            Engine.Log.Where(line => line.StartsWith("Application.OpenURL")));
    }

    [Fact]
    public void The_achievements_button_shows_the_achievements()
    {
        Program.Start("scene_Menu");
        Run("click OnClickAch");
        Assert.Contains(Engine.Log, line => line.StartsWith("Social.ShowAchievementsUI"));
    }

    [Fact]
    public void Clear_erases_the_prefs()
    {
        // Two prefs are seeded so an empty Prefs after the click shows that clear removed keys,
        // not that none existed.
        PlayerPrefs.SetInt("isSound", 1);
        PlayerPrefs.SetInt("ACH_ACUM", 40);
        Program.Start("scene_Menu");
        Run("click OnClickClear");
        Assert.Empty(Engine.Prefs);
    }

    [Fact]
    public void The_back_key_quits()
    {
        Program.Start("scene_Menu");
        // The back key maps to Escape here, and pressing it must request a quit.
        Run("key Escape");
        Assert.True(Engine.QuitRequested);
    }
}

public class HelpTests : GameTest
{
    static int[] Shown()
    {
        // Returns the ascending indexes of the active pages among the nine; a one-element result
        // means exactly one page shows.
        return Enumerable.Range(0, 9).Where(i => Wired("pages[" + i + "]").activeSelf).ToArray();
    }

    [Fact]
    public void One_page_of_nine_is_shown_next_and_back_wrap_and_exit_loads_level_1()
    {
        Program.Start("scene_Help");
        Assert.Equal(new[] { 0 }, Shown());
        // Back from page 0 wraps to 8 and Next from 8 wraps to 0, keeping the index within 0 to 8.
        Run("click OnClickBack");
        Assert.Equal(new[] { 8 }, Shown());
        Run("click OnClickNext");
        Assert.Equal(new[] { 0 }, Shown());
        Run("click OnClickNext");
        Assert.Equal(new[] { 1 }, Shown());

        Run("click OnClickExit");
        // Exit logs an async load of level index 1, and the menu scene is current afterwards.
        Assert.Contains("Application.LoadLevelAsync 1", Engine.Log);
        Assert.Equal("scene_Menu", Scenes.Current);
    }
}

public class GameoverTests : GameTest
{
    [Theory]
    [InlineData(0, "0")]
    [InlineData(1234567, "1,234,567")]
    public void The_score_is_shown_with_thousands_separators(int score, string shown)
    {
        // A score of 1234567 shows as 1,234,567, while 0 shows as plain 0.
        PlayerPrefs.SetInt("GameScore", score);
        Program.Start("scene_gameover");
        Assert.Equal(shown, Text("t_Score"));
    }

    [Theory]
    [InlineData("Kim", "Kim")]
    [InlineData("", "3Friends")]
    public void OK_stores_the_entry_and_loads_the_rank_scene(string typed, string stored)
    {
        PlayerPrefs.SetInt("GameScore", 1200);
        PlayerPrefs.SetInt("Set", 4);
        Program.Start("scene_gameover");
        // An empty entry stores the fallback name from the second case; Set and GameScore are
        // copied into the curValue prefs, and curExist 1 marks a stored entry.
        Run("type " + typed, "click OnClickOK");

        Assert.Equal("scene_rank", Scenes.Current);
        Assert.Equal(1, PlayerPrefs.GetInt("curExist"));
        Assert.Equal(stored, Engine.Prefs["curValue_name"]);
        Assert.Equal(4, PlayerPrefs.GetInt("curValue_set"));
        Assert.Equal(1200, PlayerPrefs.GetInt("curValue_score"));
    }

    [Fact]
    public void Cancel_loads_the_rank_scene_with_no_entry()
    {
        Program.Start("scene_gameover");
        Run("click OnClickCancel");
        Assert.Equal("scene_rank", Scenes.Current);
        // curExist 2 marks a cancelled entry, and no name key is written.
        Assert.Equal(2, PlayerPrefs.GetInt("curExist"));
        Assert.False(Engine.Prefs.ContainsKey("curValue_name"));
    }

    [Fact]
    public void The_all_clear_achievement_comes_once_all_three_modes_have_ended_and_only_once()
    {
        // Each mode ends through its quit button and a 1.1 second wait, landing in game over;
        // achievement 15 must stay unreported until the third mode ends.
        foreach (string scene in new[] { "scene_original", "scene_genius", "scene_easy" })
        {
            Assert.False(Reported(15));
            Program.Start(scene);
            Run("click OnClickQuit", "wait 1.1");
            Assert.Equal("scene_gameover", Scenes.Current);
        }
        Assert.True(Reported(15));

        // Clearing the log and entering game over again checks the achievement is not reported a
        // second time.
        Engine.Log.Clear();
        Program.Start("scene_gameover");
        Assert.False(Reported(15));
    }
}
