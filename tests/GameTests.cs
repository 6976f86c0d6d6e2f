/*
 * Drives the example game end to end through xUnit: each test starts it from space-separated
 * PlayerPrefs settings with Play.Begin, then feeds text commands such as wait, push, send, spawn
 * and click to Play.Command. Assertions then read the scene through EngineHost.Objects, the static
 * Constants, the saved PlayerPrefs and what was written to the console. The static output writer
 * and the statics in Constants outlive a single Play call, so later commands in the same test, and
 * a second Play within one test, still see them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Heyzap;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game through the example's scene, as a player would drive it.</summary>
public class GameTests
{
    /// <summary>
    /// Kept outside Play so a test can read everything logged after Play has returned, including
    /// lines from later Play.Command calls.
    /// </summary>
    static StringWriter output;

    /// <summary>Starts the example with those PlayerPrefs, runs the commands and gives what was logged.</summary>
    static string Play(string args, params string[] commands)
    {
        // A fresh writer on each Play means each returned log holds only that run, while Constants
        // and other statics are not reset.
        output = new StringWriter();
        Console.SetOut(output);
        // The settings are split on single spaces, so no value may contain a space.
        global::Play.Begin(args.Split(' '));
        foreach (var command in commands)
        {
            global::Play.Command(command);
        }
        return output.ToString();
    }

    /// <summary>
    /// Null means no such object or one not active in the hierarchy; when names repeat, the first
    /// in creation order wins.
    /// </summary>
    static GameObject Find(string name) => EngineHost.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    /// <summary>
    /// Throws a NullReferenceException if Find returns null, so use it only where the object must
    /// exist.
    /// </summary>
    static string Position(string name) => Find(name).transform.position.ToString();

    [Fact]
    public void LevelStartPlacesTheStartingVehicleMutesAndAsksForARating()
    {
        Play("GameMode=0 CurrentLevelGM0=4 MusicStatus=1");
        Assert.Equal("(120.58, 50.20, 151.50)", Position("Car"));
        Assert.Null(Find("Bike"));
        Assert.NotNull(Find("Level04(Clone)"));
        Assert.NotNull(Find("RateUsMenu(Clone)"));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void LevelStartInMode3ShowsOnlyTheStartingVehiclesControlsAtTheLevelsStart()
    {
        Play("GameMode=3 CurrentLevelGM3=2");
        Assert.NotNull(Find("BoatControls"));
        Assert.Null(Find("BikeControls"));
        Assert.Equal("(10.00, 0.50, 22.00)", Position("Boat"));
        Assert.Null(Find("RateUsMenu(Clone)"));
    }

    [Fact]
    public void SpeedIsTheActiveVehiclesSpeedTimes2Point7()
    {
        // A push of (6, 0, 8) has magnitude 10, and 10 × 2.7 gives the expected 27, checked to
        // three decimals.
        Play("GameMode=0 CurrentLevelGM0=1", "push 6 0 8", "wait 0.1");
        Assert.Equal(27f, Constants.speed, 3);
    }

    [Fact]
    public void FollowTargetKeepsTheCameraAboveTheVehicle()
    {
        Play("GameMode=0 CurrentLevelGM0=1", "push 10 0 0", "wait 1");
        Assert.Equal("(122.53, 47.27, -126.00)", Position("MainCamera"));
    }

    [Fact]
    public void SwapInMode0CarriesPositionAndVelocityAndTheCameraFindsTheNewVehicle()
    {
        Play("GameMode=0 CurrentLevelGM0=1", "push 4 0 0", "wait 1", "send GameManager SwapVehical 2");
        // Just after the swap the camera has no target; it finds the new vehicle only after the
        // wait below.
        Assert.Null(Find("MainCamera").GetComponent<FollowTarget>().target);
        Assert.Null(Find("Car"));
        Assert.Equal("(116.53, 39.77, -126.00)", Position("FXIce(Clone)"));
        global::Play.Command("wait 1");
        Assert.Equal(1, Constants.activePlayer);
        // The effect appears at x 116.53 and a second at the carried speed of 4 moves the bike to
        // 120.53; the camera stays 7.5 above it, as in the previous test (47.27 − 39.77).
        Assert.Equal("(120.53, 39.77, -126.00)", Position("Bike"));
        Assert.Equal("(120.53, 47.27, -126.00)", Position("MainCamera"));
    }

    [Fact]
    public void SwapInMode3SwitchesTheControlsHalfASecondLater()
    {
        // At 0.4 s the half-second delay has not run out, so the boat controls remain; the extra
        // 0.2 s takes it to 0.6 s.
        Play("GameMode=3 CurrentLevelGM3=2", "send GameManager SwapVehical 2", "wait 0.4");
        Assert.NotNull(Find("BoatControls"));
        Assert.Equal("(10.00, 0.50, 22.00)", Position("Bike"));
        global::Play.Command("wait 0.2");
        Assert.NotNull(Find("BikeControls"));
        Assert.Null(Find("BoatControls"));
        // Fails if Invoke logged that it could not find the delayed method.
        Assert.DoesNotContain("Trying to Invoke", output.ToString());
    }

    [Fact]
    public void SwapInMode1StopsTheSmoothFollowCameraWhichEasesToTheNewVehicle()
    {
        Play("GameMode=1 CurrentLevelGM1=3", "push 5 0 0", "wait 2", "send GameManager SwapVehical 3");
        Assert.Null(Find("MainCamera").GetComponent<SmoothFollow>().target);
        // Stops the truck so the eased camera can settle on a fixed point during the next three
        // seconds.
        global::Play.Command("push 0 0 0");
        global::Play.Command("wait 3");
        Assert.Same(Find("Truck").transform, Find("MainCamera").GetComponent<SmoothFollow>().target);
        Assert.Equal("(14.50, 10.75, 5.30)", Position("Truck"));
        // The settled camera sits 5 above (15.75 − 10.75) and 10 behind (5.30 − (−4.70)) the
        // truck.
        Assert.Equal("(14.50, 15.75, -4.70)", Position("MainCamera"));
    }

    [Fact]
    public void TimeUpShowsZeroAndFailsTheLevelForTimeOut()
    {
        Play("GameMode=0 CurrentLevelGM0=2", "wait 1");
        // One second in, the label reads 01:28 or 01:29 minutes, which allows for frame timing;
        // the later 89.6 s take the run to 90.6 s.
        Assert.Matches(new Regex("^01:2[89]:[0-9]{2}$"), Find("TimerLabel").GetComponent<UILabel>().text);
        // Index 1 is level 2; it is set to 3 here so the saved "0,0," below shows the time-out
        // wrote 0 over it.
        Constants.starsPerLevelGM0[1] = 3;
        global::Play.Command("wait 89.6");
        // Reads past activeness, since Find skips objects not active in the hierarchy.
        var label = EngineHost.Objects.First(o => o.name == "TimerLabel").GetComponent<UILabel>();
        Assert.Equal("00:00:00", label.text);
        Assert.Equal(0, Constants.gameOverReason);
        Assert.Null(Find("Accident"));
        Assert.NotNull(Find("TimeOut"));
        Assert.StartsWith("0,0,", (string)EngineHost.Prefs["starsPerLevelGM0"]);
    }

    [Fact]
    public void AnAccidentFailsTheLevelOnceAndHidesTheTimeOutNotice()
    {
        // GameOver is sent twice, and after 0.4 s the fail menu must not be up yet.
        Play("GameMode=0 CurrentLevelGM0=1", "send Player GameOver", "send Player GameOver", "wait 0.4");
        Assert.Null(Find("LevelFailedMenu(Clone)"));
        // Set before the menu appears, so the menu shows the Accident notice rather than TimeOut.
        Constants.gameOverReason = 1;
        global::Play.Command("wait 0.2");
        // Only one menu, despite the two GameOver messages.
        Assert.Single(EngineHost.Objects, o => o.name == "LevelFailedMenu(Clone)");
        Assert.NotNull(Find("Accident"));
        Assert.Null(Find("TimeOut"));
    }

    [Theory]
    [InlineData(33, 3)]
    [InlineData(40, 2)]
    [InlineData(50, 1)]
    public void ClearingGivesStarsByTheShareOfTimeLeftAndSavesThem(int seconds, int stars)
    {
        // Clearing after 33, 40 or 50 seconds of level 2 in mode 1 should light 3, 2 or 1 star
        // objects respectively.
        Play("GameMode=1 CurrentLevelGM1=2", "wait " + seconds, "send Player GameComplete2d", "wait 0.6");
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(star => Find("Star" + star) != null));
        // The first five characters of the saved list cover levels 1 to 3, so "0,2,0" means level
        // 2 got two stars.
        Assert.Equal("0," + stars + ",0", ((string)EngineHost.Prefs["starsPerLevelGM1"]).Substring(0, 5));
    }

    [Theory]
    [InlineData(2, 3)]
    [InlineData(5, 5)]
    public void TheClearMenuUnlocksTheNextLevelOnlyAfterTheNewestLevel(int unlocked, int unlockedAfter)
    {
        // Clearing level 3 with 2 levels unlocked should leave 3 unlocked; with 5 unlocked the
        // count stays 5.
        Play("GameMode=0 CurrentLevelGM0=3 UnlockedLevelsGM0=" + unlocked, "send Player GameComplete2d", "wait 0.6");
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevelsGM0"));
        Assert.Null(Find("HudMenu"));
    }

    [Fact]
    public void NextAfterTheLastLevelLoadsLevel1()
    {
        var log = Play("GameMode=2 CurrentLevelGM2=15", "send Player GameComplete2d", "wait 0.6", "click NextButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelGM2"));
        // The scene load must be logged after the video ad, not before it.
        Assert.Contains("Loaded scene 3", log.Substring(log.IndexOf("HZVideoAd shown")));
        Assert.NotNull(Find("Level01(Clone)"));
    }

    [Fact]
    public void RestartFromTheFailMenuIsLoggedAndReloadsTheLevel()
    {
        var log = Play("GameMode=1 CurrentLevelGM1=4", "send Player GameOver", "wait 0.6", "click RestartButton", "wait 0.1");
        // Line endings are normalised so the check does not depend on the platform's newline.
        Assert.Contains("HZVideoAd shown\nFlurry event Level 4\n", log.Replace("\r", ""));
        // One load at start and one from Restart.
        Assert.Equal(2, Regex.Matches(log, "Loaded scene 2").Count);
        Assert.Null(Find("LevelFailedMenu(Clone)"));
        Assert.NotNull(Find("Level04(Clone)"));
        Assert.NotNull(Find("Car"));
    }

    [Fact]
    public void MenuLoadsTheMainMenu()
    {
        var log = Play("GameMode=0 CurrentLevelGM0=1", "spawn Menu/PauseMenu", "wait 0.1", "click MenuButton", "wait 0.1");
        Assert.Contains("Loaded scene 0", log);
        // After the main menu loads, AdsManager is the only object left.
        Assert.Equal(new[] { "AdsManager" }, EngineHost.Objects.Select(o => o.name));
    }

    [Fact]
    public void ResumeUnpausesShowsTheHudAndFetchesAnInterstitial()
    {
        Play("GameMode=0 CurrentLevelGM0=1", "spawn Menu/PauseMenu", "wait 0.1");
        Assert.Null(Find("HudMenu"));
        // Paused by hand, so the 1 asserted afterwards shows that Resume restored the time scale.
        Time.timeScale = 0;
        AdsManager.ShowInstertitialsAds();
        global::Play.Command("click ResumeButton");
        global::Play.Command("wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find("HudMenu"));
        Assert.Null(Find("PauseMenu(Clone)"));
        Assert.True(HZInterstitialAd.IsAvailable());
    }

    [Theory]
    [InlineData("LikeButton", true)]
    [InlineData("DisLikeButton", false)]
    public void EitherAnswerToTheRatingPromptClosesItForGood(string button, bool opensStore)
    {
        var log = Play("GameMode=0 CurrentLevelGM0=2", "click " + button, "wait 0.1");
        // Only Like opens the store page, yet both answers store 10 in RateUsStatus.
        Assert.Equal(opensStore, log.Contains("Application.OpenURL market://details?id=com.example.racegame"));
        Assert.Equal(10, PlayerPrefs.GetInt("RateUsStatus"));
        Assert.Null(Find("RateUsMenu(Clone)"));
    }

    [Fact]
    public void TheQuitDialogCancelsOrQuits()
    {
        Play("GameMode=0 CurrentLevelGM0=1", "spawn Menu/QuitMenu", "wait 0.1", "click Cancel", "wait 0.1");
        Assert.Null(Find("QuitMenu(Clone)"));
        Assert.False(EngineHost.QuitRequested);
        global::Play.Command("spawn Menu/QuitMenu");
        global::Play.Command("wait 0.1");
        global::Play.Command("click Quit");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TheBootUpAdShowsAndAVideoFallsBackToAnInterstitial()
    {
        var start = Play("GameMode=0 CurrentLevelGM0=1");
        // The interstitial must appear before the first scene is loaded.
        Assert.Contains("HZInterstitialAd shown", start.Substring(0, start.IndexOf("Loaded scene")));
        AdsManager.ShowVideoAds();
        AdsManager.ShowVideoAds();
        // The first call shows a video and the second falls back to an interstitial.
        Assert.EndsWith("HZVideoAd shown\nHZInterstitialAd shown\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void TheDescriptionButtonSpawnsThePopup()
    {
        Play("GameMode=0 CurrentLevelGM0=1", "send GameManager InstanstiateDescriptionPopup");
        Assert.NotNull(Find("Description(Clone)"));
    }

    [Fact]
    public void CrossPromotionStoresTheOtherGamesUrlAndSpritesButIgnoresItself()
    {
        // Two local promotion servers: one advertises another game, the other advertises this
        // game's own package.
        var other = Promote("com.example.other", out var otherUrl);
        var self = Promote(Constants.PakageName, out var selfUrl);
        Play("GameMode=0 CurrentLevelGM0=1 promo=" + otherUrl, "send AdsManager LoadMyCrossPromotionAds");
        Assert.Equal("market://details?id=com.example.other", Constants.CrossPromotionGameUrl);
        Assert.Equal((800f, 480f), (Constants.MenuAdsSprite.rect.width, Constants.MenuAdsSprite.rect.height));
        Assert.Equal(100f, Constants.SubmenuSprite.rect.height);
        Assert.Equal(500, Constants.QuitAdsSprite.texture.width);
        var sprite = Constants.MenuAdsSprite;
        // The second run promotes this game itself, so the URL and sprite from the first run must
        // stay unchanged; this relies on Constants surviving between Play calls.
        Play("GameMode=0 CurrentLevelGM0=1 promo=" + selfUrl, "send AdsManager LoadMyCrossPromotionAds");
        Assert.Equal("market://details?id=com.example.other", Constants.CrossPromotionGameUrl);
        Assert.Same(sprite, Constants.MenuAdsSprite);
        other.Stop();
        self.Stop();
    }

    [Fact]
    public void AFailedPromotionRequestOrImageDownloadIsSkipped()
    {
        // A port found free and then released, so nothing listens there and every request to it
        // fails.
        var dead = "http://127.0.0.1:" + FreePort() + "/";
        var log = Play("GameMode=0 CurrentLevelGM0=1 promo=" + dead + "ads.php", "send AdsManager LoadMyCrossPromotionAds");
        var port = FreePort();
        var server = new System.Net.HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        var json = "{'packageName':'com.example.failed','mainMenuAdLink':'X','subMenuHorozontalAdLink':'X','quitMenuAdLink':'X'}";
        // Answers a single request, the ads.php call; the image links in the reply point at the
        // dead port.
        server.GetContextAsync().ContinueWith(context =>
        {
            using var reply = context.Result.Response;
            // Single quotes become double quotes to form valid JSON, and each X becomes an image
            // link to the dead server.
            reply.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(json.Replace('\'', '"').Replace("X", dead + "a.png")));
        });
        log += Play("GameMode=0 CurrentLevelGM0=1 promo=http://127.0.0.1:" + port + "/ads.php", "send AdsManager LoadMyCrossPromotionAds");
        server.Stop();
        Assert.Equal("market://details?id=com.example.failed", Constants.CrossPromotionGameUrl);
        // Four failures: the ads.php request to the dead server in the first run, then the three
        // image downloads in the second.
        Assert.Equal(4, Regex.Matches(log, "Request to .* failed").Count);
        Assert.DoesNotContain("NullReferenceException", log);
    }

    static int FreePort()
    {
        // Binding to port 0 lets the operating system pick a free port, which is read back and
        // released for the caller to use.
        var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Returns the listener so the test can stop it when done.
    /// </summary>
    static System.Net.HttpListener Promote(string package, out string url)
    {
        var port = FreePort();
        url = "http://127.0.0.1:" + port + "/ads.php";
        return PromoServer.Start(port, package);
    }
}
