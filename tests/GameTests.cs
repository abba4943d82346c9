/*
 * Plays the game end to end through Program.Run's typed lines and checks each returned state line,
 * while Console output is captured so ad, sound, link and quit messages can be checked too.
 * Parallel runs are off because Program, SceneManager, PlayerPrefs and Time are static and shared
 * by all tests. The constructor resets only the capture and timeScale; saved PlayerPrefs carry
 * over, so each test loads its own scene and sets the values it relies on.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example's typed lines, as a user would.
public class GameTests
{
    const string StorePage = "OpenURL \"https://play.google.com/store/apps/details?id=com.example.citydriver\"";
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The stubs write through Console, so after this every message of the test lands in
        // output.
        Console.SetOut(output);
        // A pause or fail left by an earlier test leaves timeScale at 0, and SceneManager.Frame
        // multiplies seconds by it, so without this reset every wait would pass no game time.
        Time.timeScale = 1;
    }

    // Starts level index levelup with "Level" saved, as scene 1 would.
    static string Level(int levelup, int level)
    {
        // Levelup picks the per-level objects: for Levelup 3 the spawn markers built by Program
        // sit at (3, 1, 0) and (3, 2, 0).
        PlayerPrefs.SetInt("Levelup", levelup);
        PlayerPrefs.SetInt("Level", level);
        return Program.Run("load 2");
    }

    static string[] On(string state)
    {
        // Object names built by Program contain no spaces, so this yields the active names in the
        // order they were created, which Assert.Equal relies on.
        return state.Split(" on: ")[1].Split(' ');
    }

    [Fact]
    public void MainMenuShowsAdsAndSeedsLevelOnce()
    {
        PlayerPrefs.SetInt("Level", 0);
        // A saved Level of 0 is expected to become 2, while the load after setting 5 keeps 5.
        Assert.Contains("Level 2 ", Program.Run("load 0"));
        Assert.Contains("ConsoliAds interstitial 0\nConsoliAds banner 0", output.ToString());
        PlayerPrefs.SetInt("Level", 5);
        Assert.Contains("Level 5 ", Program.Run("load 0"));
    }

    [Fact]
    public void MainMenuButtons()
    {
        Program.Run("load 0");
        Program.Run("Btn_Controll Review");
        Program.Run("Btn_Controll More");
        Program.Run("Btn_Controll exit");
        Assert.Contains(StorePage, output.ToString());
        Assert.Contains("OpenURL \"\"", output.ToString());
        Assert.Contains("Quit", output.ToString());
        Assert.StartsWith("scene 1 ", Program.Run("Btn_Controll Play"));
    }

    [Fact]
    public void LevelStartsAtItsSpawnPointsWithItsBriefing()
    {
        string state = Level(3, 5);
        Assert.Contains("label \"4:39 : 96\" player (3, 1, 0) worker (3, 2, 0)", state);
        Assert.Equal(new[] { "gameManger3", "LableText", "playerObject", "information_panel_2[3]", "Levels[3]", "Destination_1[3]" }, On(state));
        // Each wait runs round(seconds * 30) frames: 2.9 gives 87 frames and 0.1 gives 3 more, so
        // the panel is expected exactly at 90 frames, three seconds.
        Assert.DoesNotContain("information_panel_1[3]", On(Program.Run("wait 2.9")));
        Assert.Contains("information_panel_1[3]", On(Program.Run("wait 0.1")));
    }

    [Fact]
    public void CountdownStopsUnderPauseAndFailsPastZero()
    {
        Level(9, 11);
        Assert.Contains("label \"6:39 : 97\"", Program.Run("wait 20"));
        Program.Run("Btn_Pause");
        // With timeScale 0 deltaTime is 0, so the label and the scaled clock stand still for these
        // five seconds.
        Assert.Contains("label \"6:39 : 97\"", Program.Run("wait 5"));
        Program.Run("Btn_control Resume");
        Assert.DoesNotContain("Menus[1]", On(Program.Run("wait 399.8")));
        // The fail menu is expected only after 20 + 399.8 + 0.2 = 420 unpaused seconds.
        string state = Program.Run("wait 0.2");
        Assert.StartsWith("scene 2 timeScale 0 ", state);
        Assert.Contains("Menus[1]", On(state));
        Assert.Contains("label \"0:00 : 00\"", Program.Run("wait 1"));
        // Splitting into two parts means the interstitial was shown exactly once.
        Assert.Equal(2, output.ToString().Split("ConsoliAds interstitial 3").Length);
    }

    [Fact]
    public void OkHandsControlToTheCar()
    {
        Level(0, 2);
        Program.Run("wait 3");
        Assert.Equal(new[] { "gameManger3", "LableText", "playerObject", "Rcc_Car_Control", "Hud_Pause", "Player1", "Levels[0]", "Destination_1[0]" }, On(Program.Run("Btn_control ok")));
    }

    [Fact]
    public void PauseResumeAndStartingGame()
    {
        Level(0, 2);
        string state = Program.Run("Btn_Pause");
        Assert.StartsWith("scene 2 timeScale 0 ", state);
        Assert.Contains("Menus[0]", On(state));
        Assert.Contains("ConsoliAds interstitial 2", output.ToString());
        state = Program.Run("Btn_control Resume");
        Assert.StartsWith("scene 2 timeScale 1 ", state);
        Assert.DoesNotContain("Menus[0]", On(state));
        Program.Run("Btn_Pause");
        // startinggame is expected to restore timeScale 1 even from a pause.
        Assert.StartsWith("scene 2 timeScale 1 ", Program.Run("startinggame"));
    }

    [Fact]
    public void DropOffSwitchesToTheWorker()
    {
        Level(4, 6);
        Program.Run("Btn_control ok");
        string state = Program.Run("Points_active");
        Assert.Equal(new[] { "gameManger3", "LableText", "playerObject", "Hud_Pause", "Player2", "Player_2_Controls", "Levels[4]", "Destinaltion_2[4]" }, On(state));
        Assert.Contains("Construction_worker", On(Program.Run("wait 2")));
        Assert.DoesNotContain("Destinaltion_2[4]", On(Program.Run("Destroy_Destination2")));
        state = Program.Run("de_activatePassenger");
        Assert.Contains("Level_Vechiles[4]", On(state));
        Assert.DoesNotContain("playerObject", On(state));
    }

    [Fact]
    public void DeliveredWorkerCompletesTheLevel()
    {
        Level(0, 2);
        Program.Run("Points_active");
        Program.Run("wait 2");
        Assert.DoesNotContain("Construction_worker", On(Program.Run("Active_Dancing_Character")));
        // The Level bump is expected after the 1.9 seconds plus the call's own frame, not before.
        Assert.Contains("Level 2 ", Program.Run("wait 1.9"));
        Assert.Contains("Level 3 ", Program.Run("wait 0.1"));
        Assert.DoesNotContain("Menus[2]", On(Program.Run("wait 2.9")));
        string state = Program.Run("wait 0.1");
        Assert.StartsWith("scene 2 timeScale 0 ", state);
        Assert.Contains("Menus[2]", On(state));
        Assert.Contains("ConsoliAds interstitial 3", output.ToString());
    }

    [Fact]
    public void KillsCompleteTheLevelAtItsTarget()
    {
        Level(2, 4);
        Program.Run("enemy_");
        Assert.Contains("PlayOneShot Death_sound", output.ToString());
        // After one kill the complete menu must not appear even 3.5 seconds later; the second kill
        // reaches the target.
        Assert.DoesNotContain("Menus[2]", On(Program.Run("wait 3.5")));
        Assert.Contains("Level 5 ", Program.Run("enemy_"));
        Assert.DoesNotContain("Menus[2]", On(Program.Run("wait 2.9")));
        Assert.Contains("Menus[2]", On(Program.Run("wait 0.1")));
    }

    [Fact]
    public void LevelTenNeverCompletesByKills()
    {
        Level(10, 12);
        Program.Run("enemy_");
        Program.Run("enemy_");
        Program.Run("enemy_");
        // Three kills and four seconds at level index 10 leave Level and the menus unchanged.
        string state = Program.Run("wait 4");
        Assert.Contains("Level 12 ", state);
        Assert.DoesNotContain("Menus[2]", On(state));
    }

    [Fact]
    public void FinishingAnOlderLevelKeepsLevel()
    {
        Level(1, 5);
        // Finishing index 1 while Level is already 5 keeps Level at 5.
        Assert.Contains("Level 5 ", Program.Run("enemy_"));
    }

    [Fact]
    public void CompleteMenuWaitsOutAPause()
    {
        Level(0, 2);
        Program.Run("enemy_");
        Program.Run("Btn_Pause");
        // Under the pause the complete menu's wait does not run out; after Resume it does within
        // three seconds.
        Assert.DoesNotContain("Menus[2]", On(Program.Run("wait 5")));
        Program.Run("Btn_control Resume");
        Assert.Contains("Menus[2]", On(Program.Run("wait 3")));
    }

    [Fact]
    public void PlayerDeadShowsTheFailMenu()
    {
        Level(0, 2);
        string state = Program.Run("game_end_onplayerDead");
        Assert.StartsWith("scene 2 timeScale 0 ", state);
        Assert.Contains("Menus[1]", On(state));
        Assert.Contains("ConsoliAds interstitial 2", output.ToString());
        // The fail leaves timeScale at 0, so 251 seconds pass no game time and no later
        // interstitial may appear.
        Program.Run("wait 251");
        Assert.DoesNotContain("ConsoliAds interstitial 3", output.ToString());
    }

    [Fact]
    public void CompleteMenuButtons()
    {
        Level(0, 3);
        // Next from Levelup 0 is expected to start index 1 at its spawn point; Retry then restarts
        // that same index.
        Assert.Contains("Levelup 1 label \"4:39 : 96\" player (1, 1, 0)", Program.Run("Btn_control Next"));
        Program.Run("wait 5");
        Assert.Contains("Levelup 1 label \"4:39 : 96\" player (1, 1, 0)", Program.Run("Btn_control Retry"));
        Assert.StartsWith("scene 0 ", Program.Run("Btn_control Main"));
        Level(0, 3);
        Program.Run("Btn_control Rate");
        Program.Run("Btn_control More");
        Assert.Contains(StorePage + "\nOpenURL \"\"", output.ToString());
    }
}
