/*
 * Drives the main menu, its screens, pausing and the death screen through the host's commands, and
 * checks what the screen then prints and what state the game keeps. Each test begins from the new
 * start that the GameTest constructor makes, on an emptied PlayerPrefs file. So a result that
 * outlives NewStart must have been written to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu's and the screens' jobs, played through the host's commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void The_main_menu_shows_its_buttons_logo_and_links_and_a_link_opens_its_address()
    {
        var shown = Shown();
        foreach (var label in new[] { "Start game", "Highscores", "Options", "Exit", "Credits" }) Assert.Contains($"button \"{label}\"", shown);
        foreach (var name in new[] { "Logo", "Play link", "Twitter link", "Facebook link" }) Assert.Contains("texture " + name, shown);
        Run("click Facebook link");
        Assert.Contains("[open] http://www.facebook.com/tellevan", Printed());
    }

    [Fact]
    public void Highscores_and_credits_show_their_screen_and_go_back_by_button_or_by_escape()
    {
        // Each screen is left once by its button and once by escape, which makes four round trips.
        // On an empty prefs file the board's names begin with NAM.
        foreach (var (screen, shows) in new[] { ("Highscores", "text Highscore Names \"NAM NAM"), ("Credits", "text Credits") })
            foreach (var back in new[] { "click Back To Main Menu", "key escape" })
            {
                Run("click " + screen);
                Assert.Contains(shows, Shown());
                Run(back);
                var shown = Shown();
                Assert.Contains("button \"Start game\"", shown);
                Assert.DoesNotContain(shows, shown);
            }
    }

    [Fact]
    public void Options_flip_music_and_SFX_and_set_the_sensitivity_and_Back_keeps_them_but_escape_does_not()
    {
        Run("click Options", "click MUSIC", "click SFX");
        // Splitting on the marker gives one more piece than it has matches, so 2 means both
        // toggles are off.
        Assert.Equal(2, Shown().Split("toggle \"off\"").Length - 1);
        Assert.True(Controller.music.mute);
        Run("click 589 320");
        Assert.Equal(10, GameController.sensivity, 0);
        Printed();
        Run("click Back To Main Menu");
        // SFX is now off, so Back plays no button sound.
        Assert.DoesNotContain("[sound] button", Printed());
        NewStart();
        // The values come back after a new start only because Back stored them. The sensitivity is
        // rounded because it comes back as a float.
        Assert.Equal((false, false, 10.0), (GameController.playMusic, GameController.playSFX, System.Math.Round(GameController.sensivity)));
        // MUSIC, which was off, is turned on here, but escape leaves without storing, so music is
        // still off after the next start.
        Run("click Options", "click MUSIC", "key escape");
        NewStart();
        Assert.False(GameController.playMusic);
    }

    [Fact]
    public void Exit_quits()
    {
        Run("click Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void Start_game_begins_the_run_and_the_spawners_and_the_HUD_counts_the_distance_in_seven_digits()
    {
        Run("click Start game", "wait 2");
        var shown = Shown();
        // The distance is zero-padded to seven digits, and after about 2 s it lies between 10 and
        // 29.
        Assert.Matches("text Distance \"00000[12][0-9]\"", shown);
        Assert.Contains("(Clone) at", shown);
    }

    [Fact]
    public void Escape_or_Resume_Game_pause_and_resume_the_run_and_Main_Menu_leaves_it()
    {
        Play();
        var player = Player;
        Run("key escape");
        var distance = player.playerCurrentDistance;
        Run("wait 1");
        Assert.Equal(distance, player.playerCurrentDistance);
        Run("click Resume Game", "wait 1");
        Assert.True(player.playerCurrentDistance > distance);
        // The second escape resumes the run, which restores a time scale of 1.
        Run("key escape", "key escape");
        Assert.Equal((false, 1f), (Controller.gameIsPaused, Time.timeScale));
        Run("key escape", "click Main Menu?");
        Assert.True(Controller.gameNotStarted);
        Assert.Contains("button \"Start game\"", Shown());
    }

    [Fact]
    public void After_death_a_tap_opens_the_keyboard_and_the_name_is_stored_by_Restart_or_Main_Menu_but_not_by_escape()
    {
        // Each round dies at a known distance and leaves in its own way. Only Restart and Main
        // Menu store the name, so the board reads XY (60), then ABC (50; "abcd" is cut to three
        // letters and stands in upper case), then NAM, and qq (70) is absent.
        foreach (var (input, leave, distance) in new[] { ("type abcd", "click Restart?", 50), ("type XY", "click Main Menu?", 60), ("type qq", "key escape", 70) })
        {
            Play();
            (Player.playerHealth, Player.playerCurrentDistance) = (1, distance);
            Meet(Obstacles.obstaclePrefabs[0]);
            if (leave == "click Main Menu?") Run("click NAME:");
            Run(input, leave);
            // Only Restart begins a new run at once. The other two ways of leaving return to the
            // menu.
            Assert.Equal(leave != "click Restart?", Controller.gameNotStarted);
        }
        Assert.Contains("[keyboard] open", Printed());
        NewStart();
        Run("click Highscores");
        Assert.Contains("text Highscore Names \"XY ABC NAM", Shown());
    }

    [Fact]
    public void A_400x240_screen_halves_the_menu_the_board_and_the_HUD()
    {
        NewStart(400, 240);
        var shown = Shown();
        // On a 400x240 screen these positions and sizes are half of those the game lays out for
        // 800x480.
        Assert.Contains("button \"Start game\" at (120, 60, 160, 25)", shown);
        Assert.Contains("texture Score Shell at (150, 210, 100, 25)", shown);
        Assert.Contains("text Distance \"0000000\" size 16", shown);
        Run("click Highscores");
        Assert.Contains("text Highscore Names \"NAM NAM NAM NAM NAM NAM NAM NAM NAM NAM\" size 12", Shown());
    }
}
