/*
 * Drives the level scene through the shared Game harness: each test plays a command script from a
 * fresh install, then inspects the scene, PlayerPrefs and console output that the latest Play left
 * behind. Most scripts start from the Driving or Failed prefixes, so the car is already on the
 * track, or already on the failed screen after a checkpoint, before the part under test. Tests
 * that play more than once repeat the prefix, because only PlayerPrefs carry over from one Play to
 * the next within a test.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
    /// <summary>
    /// Picks level 1 from the menu and presses Lets_Go, so the car is driving with the controls up;
    /// tests append their own commands after it.
    /// </summary>
    const string Driving = "click MenuScript.level_1\nclick GameScript.Lets_Go\n";
    /// <summary>
    /// Passes a checkpoint before failing and then waits 61 frames, so the failed panel is up and
    /// this run counts as having a checkpoint.
    /// </summary>
    const string Failed = Driving + "trigger Checkpoint\ntrigger Failed\nframes 61\n";

    /// <summary>
    /// Re-fetched after every Play rather than cached, because the scene inspected is the one the
    /// latest Play left.
    /// </summary>
    static GameScript Level()
    {
        return Script<GameScript>();
    }

    [Fact]
    public void LevelStartPutsChosenCarAtThatLevelsSpawnPoint()
    {
        // Stored car index 3 picks the Car3 prefab. Level buttons are one-based and level objects
        // zero-based, so level_5 activates Levels4, with spawn x 400 and rotation 80.
        PlayerPrefs.SetInt("SetCar", 3);
        string output = Play("click MenuScript.level_5");
        GameScript game = Level();
        Assert.StartsWith("Welcome to the new stage", game.infoText.text);
        Assert.NotNull(Active("Levels4"));
        Assert.Null(Active("Levels0"));
        Assert.Equal("Car3(Clone)", game.Player.name);
        Assert.Equal(400f, game.Player.transform.position.x);
        Assert.Equal(80f, game.Player.transform.eulerAngles.y);
        // Only output after the level_5 command is searched, so the menu's own load-time ad cannot
        // satisfy the check.
        Assert.Contains("Ad video shown", output.Substring(output.IndexOf("level_5")));
        Assert.Equal(0, PlayerPrefs.GetInt("LoadAdCallDB"));
    }

    [Fact]
    public void LetsGoHandsOverCameraAndCountsDownMinutesAndSeconds()
    {
        // Cash set beforehand shows up unchanged in the level HUD.
        PlayerPrefs.SetInt("Cash", 42);
        Play(Driving + "frames 1");
        GameScript game = Level();
        // After 1, 61 and 330 frames the timer reads 2:5, 2:4 and 1:59. Seconds are not
        // zero-padded and wrap to 59 as the minute drops.
        Assert.Equal("2:5", game.timerText.text);
        Assert.Equal("42", game.cashText.text);
        Assert.Equal(1f, game.ControllsPanel.GetComponent<CanvasGroup>().alpha);
        Assert.True(game.ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts);
        // Lets_Go swaps cameras and closes the information panel.
        Assert.Null(Active("Cinematic Camera"));
        Assert.True(Active("Follow Camera").GetComponent<Camera>().enabled);
        Assert.Null(Active("InformationPanel"));

        Play(Driving + "frames 61");
        Assert.Equal("2:4", Level().timerText.text);
        Play(Driving + "frames 330");
        Assert.Equal("1:59", Level().timerText.text);
    }

    [Fact]
    public void PauseNearlyStopsTimeAndResumeUndoesIt()
    {
        // Pause sets Time.timeScale to 0.0001 rather than 0 and pauses all audio; the second run
        // checks that resume restores both.
        Play(Driving + "click GameScript.Pause_Function");
        Assert.NotNull(Active("PausePanel"));
        Assert.Null(Active("ControllsPanel"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0.0001f, Time.timeScale);

        Play(Driving + "click GameScript.Pause_Function\nclick GameScript.resume_function");
        Assert.Null(Active("PausePanel"));
        Assert.NotNull(Active("ControllsPanel"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsSameLevelAndHomeLoadsMenu()
    {
        // Restart is pressed from the pause panel before Lets_Go, so it must also undo the pause.
        // The reloaded level 3 (Levels2) shows its information panel again.
        Play("click MenuScript.level_3\nclick GameScript.Pause_Function\nclick GameScript.Restart_Function");
        Assert.NotNull(Active("Levels2"));
        Assert.NotNull(Active("InformationPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);

        // Home leaves the level scene entirely, so only the menu's script remains.
        Play(Driving + "click GameScript.Home_Function");
        Assert.NotNull(Script<MenuScript>());
        Assert.Null(Script<GameScript>());
    }

    [Fact]
    public void ContactFailsOnlyAfterOneAndAHalfUnbrokenSeconds()
    {
        // Two touches of 80 plus 60 frames do not fail the run. A touch of 95 removes the controls
        // at once, but the failed panel appears only after 61 more frames.
        Play(Driving + "touch Ramp 80\ntouch Ramp 80\nframes 60");
        Assert.NotNull(Active("ControllsPanel"));
        Assert.Null(Active("FailedPanel"));

        Play(Driving + "touch Ramp 95");
        Assert.Null(Active("ControllsPanel"));
        Assert.Null(Active("FailedPanel"));
        string output = Play(Driving + "touch Ramp 95\nframes 61");
        Assert.NotNull(Active("FailedPanel"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0.0001f, Time.timeScale);
        // The failure ad must come after the waiting frames. With no checkpoint passed in this
        // run, respawn stays disabled.
        Assert.Contains("Ad video shown", output.Substring(output.IndexOf("> frames 61")));
        Assert.False(Level().RespawnBtn.interactable);
    }

    [Fact]
    public void RespawnIsOfferedOnlyAfterACheckpointInThisRun()
    {
        Play(Failed);
        Assert.NotNull(Active("FailedPanel"));
        Assert.True(Level().RespawnBtn.interactable);

        // Restart forgets the checkpoint, so a second failure in the restarted run leaves respawn
        // disabled.
        Play(Failed + "click GameScript.Restart_Function\ntrigger Failed");
        Assert.False(Level().RespawnBtn.interactable);
    }

    [Fact]
    public void FinishedVideoRespawnsAtCheckpointHeldForTwoSeconds()
    {
        // With the default finished result, ShowAd moves the car to the checkpoint at (0, 1, 200),
        // facing 90 degrees and kinematic. It also clears the failed panel, resumes time and
        // audio, and leaves RewardWacthed at 1.
        Play(Failed + "click GameScript.ShowAd\nframes 110");
        GameScript game = Level();
        Assert.Equal(new Vector3(0, 1, 200), game.Player.transform.position);
        Assert.Equal(90f, game.Player.transform.eulerAngles.y);
        Assert.True(game.Player.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Active("FailedPanel"));
        Assert.NotNull(Active("ControllsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("RewardWacthed"));

        // The car is still kinematic at 110 frames and released by 130. Pressing Respawn resets
        // RewardWacthed to 0.
        Play(Failed + "click GameScript.ShowAd\nframes 130");
        Assert.False(Level().Player.GetComponent<Rigidbody>().isKinematic);
        Play(Failed + "click GameScript.ShowAd\nclick GameScript.Respawn");
        Assert.Equal(0, PlayerPrefs.GetInt("RewardWacthed"));
    }

    [Fact]
    public void VideoNotWatchedLeavesCarWhereItFailed()
    {
        // A skipped or missing ad records RewardWacthed 2 and leaves the car at the origin where
        // it failed, with the failed panel still up.
        Play(Failed + "ad skipped\nclick GameScript.ShowAd");
        Assert.Equal(2, PlayerPrefs.GetInt("RewardWacthed"));
        Assert.Equal(new Vector3(0, 0, 0), Level().Player.transform.position);
        Assert.NotNull(Active("FailedPanel"));

        Play(Failed + "ad none\nclick GameScript.ShowAd");
        Assert.Equal(2, PlayerPrefs.GetInt("RewardWacthed"));
        Play(Failed + "ad none\nclick GameScript.ShowAd\nclick GameScript.Respawn");
        Assert.Equal(0, PlayerPrefs.GetInt("RewardWacthed"));

        // A failed ad also records 2 and opens AdNotAvailPanel, which Ok closes.
        Play(Failed + "ad failed\nclick GameScript.ShowAd");
        Assert.NotNull(Active("AdNotAvailPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("RewardWacthed"));
        Play(Failed + "ad failed\nclick GameScript.ShowAd\nclick GameScript.Ok");
        Assert.Null(Active("AdNotAvailPanel"));
    }

    [Fact]
    public void FinishPlaysFireworksThenShowsClearPanel()
    {
        // Finishing freezes the car, enables the cinematic camera with fireworks and fills the
        // total-cash text from stored Cash. The clear panel is absent at once and present after
        // 310 frames, with time slowed to 0.0001.
        PlayerPrefs.SetInt("Cash", 900);
        Play(Driving + "trigger Finish");
        GameScript game = Level();
        Assert.True(game.Player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Active("Cinematic Camera").GetComponent<Camera>().enabled);
        Assert.NotNull(Active("FireWork3"));
        Assert.Null(Active("ControllsPanel"));
        Assert.Equal("Total cash in your account is 900", game.TotalCashtext.text);
        Assert.Null(Active("ClearPanel"));

        Play(Driving + "trigger Finish\nframes 310");
        Assert.NotNull(Active("ClearPanel"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void NextLevelPaysMoreFromTheTenthLevelOnAndStartsIt()
    {
        // Level 9 pays 175 and sets locked8 to 2, the value that opens the next level button.
        // Level 10 then adds 300 for 475 in total, stores LevelNumber 10 and starts Levels10 at x
        // 1000.
        Play("click MenuScript.level_9\nclick GameScript.Next_Level_Function");
        Assert.Equal(175, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("locked8"));

        Play("click MenuScript.level_10\nclick GameScript.Next_Level_Function");
        Assert.Equal(475, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("locked9"));
        Assert.Equal(10, PlayerPrefs.GetInt("LevelNumber"));
        Assert.NotNull(Active("Levels10"));
        Assert.Equal(1000f, Level().Player.transform.position.x);

        // The empty script only loads the menu, whose buttons are rebuilt from the stored locked9,
        // so button 10 opens.
        Play("");
        Assert.True(Script<MenuScript>().LevelsBtns[10].GetComponent<UnityEngine.UI.Button>().interactable);
    }
}
