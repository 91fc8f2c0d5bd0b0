/*
 * Drives the main menu through the Game harness: each test plays commands from a fresh install and
 * checks the panels, garage car, buttons, PlayerPrefs and printed output left by the last Play.
 * Most scripts begin with the Menu prefix, because on a first start only the privacy panel is
 * shown. Garage tests browse cars with RightBtn and LeftBtn; the browsed index decides the price,
 * and the stored ownership decides whether Select or Buy appears. PlayerPrefs set before a Play,
 * or written by one, are read by the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Accepts the privacy notice, which otherwise keeps the menu panel hidden.
    /// </summary>
    const string Menu = "click MenuScript.Accept\n";

    [Fact]
    public void FirstStartShowsPrivacyNoticeUntilAccepted()
    {
        // The output is split at the first click: the earlier show must list privacyPanel but not
        // MenuPanel, and the later show must list MenuPanel. Lines listed by show are indented by
        // two spaces. Gameload 1 records acceptance, so the following empty Play opens the menu
        // directly.
        string output = Play("show\nclick MenuScript.Accept\nshow");
        string first = output.Substring(0, output.IndexOf("> click"));
        Assert.Contains("  privacyPanel", first);
        Assert.DoesNotContain("  MenuPanel", first);
        Assert.Contains("  MenuPanel", output.Substring(output.IndexOf("> click")));
        Assert.Equal(1, PlayerPrefs.GetInt("Gameload"));

        Play("");
        Assert.NotNull(Active("MenuPanel"));
        Assert.NotNull(Active("TopBar"));
        Assert.Null(Active("privacyPanel"));
    }

    [Fact]
    public void GarageShowsFirstCarOwnedAndTurnsCameraAroundIt()
    {
        // The garage spawns Car0, which costs 0 and is owned, so Select shows and the background
        // panel hides. After 30 frames the enabled CameraBehaviour has turned the camera to about
        // 10 degrees, compared to two decimal places.
        Play(Menu + "click MenuScript.GarageFunction\nframes 30");
        MenuScript menu = Script<MenuScript>();
        Assert.NotNull(Active("Car0(Clone)"));
        Assert.Equal("0", menu.priceText.text);
        Assert.True(menu.selectCarBtn.gameObject.activeSelf);
        Assert.Null(Active("BgPanel"));
        Assert.True(menu.mainCam.GetComponent<CameraBehaviour>().enabled);
        Assert.Equal(10f, menu.mainCam.transform.eulerAngles.y, 2);

        // Going to car 1, leaving and re-entering shows car 0 again with Select and without Buy or
        // lock, so browsing restarts at car 0. One more RightBtn then shows car 1's price of 1500.
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.back_OR_exit\nclick MenuScript.GarageFunction");
        menu = Script<MenuScript>();
        Assert.Equal("0", menu.priceText.text);
        Assert.True(menu.selectCarBtn.gameObject.activeSelf);
        Assert.False(menu.buyCarBtn.gameObject.activeSelf);
        Assert.False(menu.Lockimage.activeSelf);
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.back_OR_exit\nclick MenuScript.GarageFunction\nclick MenuScript.RightBtn");
        Assert.Equal("1500", Script<MenuScript>().priceText.text);
    }

    [Fact]
    public void BrowsingSetsPriceFromCounterAndButtonsFromOwnership()
    {
        // Ownership is read from the Car prefs: Car2 set to 1 shows Select and hides Buy. Unowned
        // Car1 shows Buy and the lock image.
        PlayerPrefs.SetInt("Car2", 1);
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.RightBtn");
        MenuScript menu = Script<MenuScript>();
        Assert.NotNull(Active("Car2(Clone)"));
        Assert.Null(Active("Car0(Clone)"));
        Assert.Equal("2000", menu.priceText.text);
        Assert.True(menu.selectCarBtn.gameObject.activeSelf);
        Assert.False(menu.buyCarBtn.gameObject.activeSelf);

        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn");
        menu = Script<MenuScript>();
        Assert.Equal("1500", menu.priceText.text);
        Assert.False(menu.selectCarBtn.gameObject.activeSelf);
        Assert.True(menu.buyCarBtn.gameObject.activeSelf);
        Assert.True(menu.Lockimage.activeSelf);
        // CarSelected follows the browsed index even for a car not owned.
        Assert.Equal(1, PlayerPrefs.GetInt("CarSelected"));
    }

    [Fact]
    public void BrowsingStopsAtEitherEnd()
    {
        // Twelve RightBtn presses stop at Car9, the last car, priced 12500, with CarSelected 9.
        Play(Menu + "click MenuScript.GarageFunction\n" + string.Concat(System.Linq.Enumerable.Repeat("click MenuScript.RightBtn\n", 12)));
        Assert.NotNull(Active("Car9(Clone)"));
        Assert.Equal("12500", Script<MenuScript>().priceText.text);
        Assert.Equal(9, PlayerPrefs.GetInt("CarSelected"));

        // LeftBtn at car 0 does nothing, so one RightBtn afterwards reaches car 1.
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.LeftBtn\nclick MenuScript.RightBtn");
        Assert.NotNull(Active("Car1(Clone)"));
        Assert.Equal("1500", Script<MenuScript>().priceText.text);
    }

    [Fact]
    public void BuyingNeedsAtLeastThePrice()
    {
        // Cash 1499 is one short of car 1's 1500. The purchase prints Not Enough Amount and
        // changes neither Cash nor Car1.
        PlayerPrefs.SetInt("Cash", 1499);
        string output = Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.BuyCarFunction");
        Assert.Contains("Not Enough Amount", output);
        Assert.Equal(1499, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car1"));

        PlayerPrefs.SetInt("Cash", 1500);
        // With exactly 1500 the purchase succeeds: Cash drops to 0, Car1 becomes 1 and Select
        // appears. The cash text reads 0 after the extra frame.
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.BuyCarFunction\nframes 1");
        MenuScript menu = Script<MenuScript>();
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.True(menu.selectCarBtn.gameObject.activeSelf);
        Assert.Equal("0", menu.cashText.text);
    }

    [Fact]
    public void SelectingStoresCarAndBringsBackgroundBackHalfASecondLater()
    {
        // Selecting writes the browsed index to SetCar, stops the camera orbit, removes the garage
        // car and shows the menu. The background panel is still absent at 20 frames.
        PlayerPrefs.SetInt("Car1", 1);
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.RightBtn\nclick MenuScript.SelectCarFunction\nframes 20");
        MenuScript menu = Script<MenuScript>();
        Assert.Equal(1, PlayerPrefs.GetInt("SetCar"));
        Assert.False(menu.mainCam.GetComponent<CameraBehaviour>().enabled);
        Assert.Null(Active("Car1(Clone)"));
        Assert.NotNull(Active("MenuPanel"));
        Assert.Null(Active("BgPanel"));

        // Here the background panel is back after 31 frames.
        Play(Menu + "click MenuScript.GarageFunction\nclick MenuScript.SelectCarFunction\nframes 31");
        Assert.NotNull(Active("BgPanel"));
    }

    [Fact]
    public void LevelPagesClampAtBothEnds()
    {
        // Three right presses from the first page stop at Levels11_15Panel.
        Play(Menu + "click MenuScript.Play_Game\nclick MenuScript.right_for_levels\nclick MenuScript.right_for_levels\nclick MenuScript.right_for_levels");
        Assert.NotNull(Active("Levels11_15Panel"));
        Assert.Null(Active("Levels6_10Panel"));

        // Left on the first page does nothing.
        Play(Menu + "click MenuScript.Play_Game\nclick MenuScript.left_for_levels\nclick MenuScript.right_for_levels");
        Assert.NotNull(Active("Levels6_10Panel"));
        Assert.Null(Active("Levels1_5Panel"));

        // Leaving and reopening Play restarts at the first page, so one right press shows the 6_10
        // page.
        Play(Menu + "click MenuScript.Play_Game\nclick MenuScript.right_for_levels\nclick MenuScript.right_for_levels\nclick MenuScript.back_OR_exit\nclick MenuScript.Play_Game\nclick MenuScript.right_for_levels");
        Assert.NotNull(Active("Levels6_10Panel"));
        Assert.Null(Active("Levels1_5Panel"));
    }

    [Fact]
    public void LevelButtonsOpenOnlyForClearedLevels()
    {
        // Fresh prefs leave only the first level button open, with its lock image shown.
        Play("");
        MenuScript menu = Script<MenuScript>();
        Assert.True(menu.LevelsBtns[0].GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(menu.LevelsBtns[1].GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(menu.LockedImg[0].activeSelf);

        // locked0 set to 2 opens button 1 and hides LockedImg 0; locked5 set to 1 does not open
        // button 6.
        PlayerPrefs.SetInt("locked0", 2);
        PlayerPrefs.SetInt("locked5", 1);
        Play("");
        menu = Script<MenuScript>();
        Assert.True(menu.LevelsBtns[1].GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(menu.LockedImg[0].activeSelf);
        Assert.False(menu.LevelsBtns[6].GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void ChoosingALevelHidesBannerAndLoadsTheLevel()
    {
        // level_15 hides the banner, stores the zero-based LevelNumber 14 and loads the level
        // scene with Levels14 active.
        string output = Play(Menu + "click MenuScript.level_15");
        Assert.Contains("Banner hidden", output);
        Assert.Equal(14, PlayerPrefs.GetInt("LevelNumber"));
        Assert.NotNull(Script<GameScript>());
        Assert.NotNull(Active("Levels14"));
    }

    [Fact]
    public void QualityButtonGreysOutOnlyItself()
    {
        // MediumQuality prints quality level 2 and disables only its own button.
        string output = Play(Menu + "click MenuScript.MediumQuality");
        MenuScript menu = Script<MenuScript>();
        Assert.Contains("Quality level 2", output);
        Assert.False(menu.MediumQualityBtn.interactable);
        Assert.True(menu.LowQualityBtn.interactable);
        Assert.True(menu.HighQualityBtn.interactable);
    }

    [Fact]
    public void ControlButtonPassesItsNumberAndGreysOutOnlyItself()
    {
        // The number after the command name is passed as the click's argument, here 1 into
        // RCC_MobileButtons.mobileController.
        Play(Menu + "click MenuScript.TiltButtonFunction 1");
        MenuScript menu = Script<MenuScript>();
        Assert.Equal(1, RCC_MobileButtons.mobileController);
        Assert.False(menu.TiltBtn.interactable);
        Assert.True(menu.NaviBtn.interactable);
        Assert.True(menu.SteerBtn.interactable);
    }

    [Fact]
    public void MusicAndSoundToggleBackAndForth()
    {
        // One press of each button turns the background music off and pauses audio, and both
        // sprites switch to their on images.
        Play(Menu + "click MenuScript.MusicOnOff\nclick MenuScript.SoundOnOff");
        MenuScript menu = Script<MenuScript>();
        Assert.False(menu.bgMusic.gameObject.activeSelf);
        Assert.Equal("musicOn", menu.MusicBtn.image.sprite.name);
        Assert.True(AudioListener.pause);
        Assert.Equal("soundOn", menu.SoundBtn.image.sprite.name);

        // AudioListener.pause is global state left set by the first Play, so it is cleared by hand
        // before the second.
        AudioListener.pause = false;
        // Two presses of each restore the music, the musicOff sprite and unpaused audio.
        Play(Menu + "click MenuScript.MusicOnOff\nclick MenuScript.MusicOnOff\nclick MenuScript.SoundOnOff\nclick MenuScript.SoundOnOff");
        menu = Script<MenuScript>();
        Assert.True(menu.bgMusic.gameObject.activeSelf);
        Assert.Equal("musicOff", menu.MusicBtn.image.sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void RatingOpensStoreOnlyOnce()
    {
        // Two rateNow presses open the store details page only once and store Rated 1, after which
        // the already-rated text shows. MoreApps opens the developer page, and the rate panel
        // stays open.
        string output = Play(Menu + "click MenuScript.RateUs\nclick MenuScript.rateNow\nclick MenuScript.rateNow\nclick MenuScript.MoreApps");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "OpenURL .*details"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", output);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal("You have already rated this app. Enjoy your time", Script<MenuScript>().alreadyRatedText.text);
        Assert.NotNull(Active("rateUsPanel"));

        // backFromRate closes the rate panel.
        Play(Menu + "click MenuScript.RateUs\nclick MenuScript.backFromRate");
        Assert.Null(Active("rateUsPanel"));
    }

    [Fact]
    public void BackClosesOpenPageElseAsksToExit()
    {
        // Back first closes an open page such as OptionsPanel and returns to MenuPanel.
        Play(Menu + "click MenuScript.SettingsFunction\nclick MenuScript.back_OR_exit");
        Assert.Null(Active("OptionsPanel"));
        Assert.NotNull(Active("MenuPanel"));

        // From the menu itself, back opens exitPanel. An ad shows after the following frame,
        // PauseAdCallDB reads 0, and exitNo closes the panel again.
        string output = Play(Menu + "click MenuScript.back_OR_exit\nshow\nframes 1\nclick MenuScript.exitNo");
        Assert.Contains("  exitPanel", output);
        Assert.Contains("Ad video shown", output.Substring(output.IndexOf("> frames 1")));
        Assert.Equal(0, PlayerPrefs.GetInt("PauseAdCallDB"));
        Assert.Null(Active("exitPanel"));
        Assert.NotNull(Active("MenuPanel"));

        // exitYes prints Quit and ends the run, so the show after it is never echoed.
        output = Play(Menu + "click MenuScript.back_OR_exit\nclick MenuScript.exitYes\nshow");
        Assert.Contains("Quit", output);
        Assert.DoesNotContain("> show", output);
    }

    [Fact]
    public void VideoPaysOnlyWhenFinished()
    {
        // A finished ad pays 500, and the cash text shows it after one frame.
        Play(Menu + "click MenuScript.AddCoinsFunction\nframes 1");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("500", Script<MenuScript>().cashText.text);

        // Skipped, failed and missing results each pay nothing, so Cash stays at the 500 carried
        // over from the first Play.
        Play(Menu + "ad skipped\nclick MenuScript.WatchVideoAddCash\nad failed\nclick MenuScript.WatchVideoAddCash\nad none\nclick MenuScript.WatchVideoAddCash");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void MenuLoadShowsBannerAndInterstitial()
    {
        // Loading the menu alone shows a banner and an ad video and leaves LoadAdCallDB at 0.
        string output = Play("");
        Assert.Contains("Banner banner shown", output);
        Assert.Contains("Ad video shown", output);
        Assert.Equal(0, PlayerPrefs.GetInt("LoadAdCallDB"));
    }
}
