/*
 * Drives the built game as a child process. Run starts Example.dll with a variant argument and an
 * ad mode in STUB_ADS, feeds it commands on standard input, and splits what it prints at each line
 * that begins with "> ". Chunk 0 holds the output before the first command and chunk k the output
 * after the kth prompt. At picks a chunk by the command text it begins with. Each Fact checks the
 * order or presence of log lines in those chunks, and two tests reuse one working folder so that a
 * second launch sees what the first one saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each part of the game played through the example as a user plays it: its output cut at each command.
/// </summary>
public class PlayTests
{
    static string[] Run(string input, string variant = "", string ads = null, string dir = null)
    {
        // The working folder defaults to a fresh temp folder, so each launch starts with no saved
        // coins, level or screenshots unless a test passes dir.
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + variant)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = dir ?? Directory.CreateTempSubdirectory().FullName,
        };
        psi.Environment["STUB_ADS"] = ads;
        using Process p = Process.Start(psi);
        // An input ending in .txt names a script file next to the test assembly. Closing standard
        // input ends the script, and whatever the game prints after its last prompt lands in one
        // more chunk, as the quit log does in the analytics test.
        p.StandardInput.Write(input.EndsWith(".txt") ? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, input)) : input);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return Regex.Split(output, "(?m)^> ");
    }

    // The output of the nth command that starts so.
    static string At(string[] o, string command, int nth = 0)
    {
        // ElementAt throws when fewer than nth + 1 chunks match, which fails the test; nth = 1
        // picks the second match, as for the second click btn_Start. A command given with its
        // newline, such as "wait 2\n", matches only that exact command and not one such as "wait
        // 20".
        return o.Where(c => c.StartsWith(command)).ElementAt(nth);
    }

    [Fact]
    public void Splash_LetsTheGameSceneIn_AfterTheNativeSplash_OrOnItsTimeout()
    {
        string o = string.Join("", Run("wait 10\n"));
        int init = o.IndexOf("Mopub OnSdkInitializedEvent"), show = o.IndexOf("native splash show");
        // The SDK's initialized event must appear after the very start of the output and before
        // the native splash request, and the splash must show before scene 1 loads.
        Assert.True(init > 0 && init < o.IndexOf("native splash request") && show < o.IndexOf("[Unity] LoadScene 1"));
        foreach (string request in new[] { "CreateBanner", "RequestInterstitialAd", "RequestRewardedVideo" })
        {
            // Each ad kind is requested exactly once in ten seconds, and only after
            // initialization.
            Assert.Single(Regex.Matches(o, request));
            Assert.True(o.IndexOf(request) > init);
        }
        Assert.Contains("StartPanel: [btn_Vibrate] | text_Coin \"0\"", o);

        // With ads set to none the scene still loads, but not within 4.9 s and by 5.2 s, which
        // puts the splash timeout between the two, and no splash is shown.
        string[] none = Run("wait 4.9\nwait 0.3\n", "", "none");
        Assert.DoesNotContain("LoadScene 1", none[1]);
        Assert.Contains("LoadScene 1", none[2]);
        Assert.DoesNotContain("native splash show", none[2]);
    }

    [Fact]
    public void AdMobSplash_ShowsTheAdUntilItsCloseTimeout_OrLetsTheGameInOnFailureOrLoadTimeout()
    {
        // The native ad is up with its close button after 2 s and has let scene 1 load within the
        // next 5.5 s.
        string[] ok = Run("wait 2\nwait 5.5\n", "admob");
        Assert.Contains("headlineText \"Native ad YOUR_ADMOB_NATIVE_AD_UNIT_ID\" | bodyText", ok[1]);
        Assert.Contains("[buttonClose]", ok[1]);
        Assert.DoesNotContain("LoadScene 1", ok[1]);
        Assert.Contains("LoadScene 1", ok[2]);
        Assert.Contains("LoadScene 1", Run("wait 2\n", "admob", "fail")[1]);
        // With no ad at all, the load timeout lies between 2.9 s and 3.2 s.
        string[] none = Run("wait 2.9\nwait 0.3\n", "admob", "none");
        Assert.DoesNotContain("LoadScene 1", none[1]);
        Assert.Contains("LoadScene 1", none[2]);
    }

    [Fact]
    public void AdTest_ButtonsShowAndHideTheFirstUnitOfEachKind()
    {
        string[] o = Run("wait 2\nclick buttonShowBanner\nclick buttonHideBanner\nclick buttonShowInterstitial\nclick buttonHideInterstitial\nwait 3\nclick buttonShowRewarded\nclick buttonHideRewarded\n", "adtest");
        // Banner show and hide both log ShowBanner with the first banner unit's id, and the
        // trailing flag gives the visibility.
        Assert.Contains("ShowBanner YOUR_BANNER_AD_UNIT_ID True", At(o, "click buttonShowBanner"));
        Assert.Contains("ShowBanner YOUR_BANNER_AD_UNIT_ID False", At(o, "click buttonHideBanner"));
        Assert.Contains("ShowInterstitialAd", At(o, "click buttonShowInterstitial"));
        Assert.Contains("ShowRewardedVideo", At(o, "click buttonShowRewarded"));
    }

    [Fact]
    public void GameAd_ShowsAnAdAskedForBeforeItLoaded_ReloadsItASecondAfterClose_AndRetriesAStalledLoad()
    {
        // Chunk 2 is the click made 0.1 s in, before the interstitial has loaded, so nothing shows
        // yet; the show comes within the following 2 s. No new request appears in the 2.2 s after
        // that, but one does in the next 0.4 s.
        string[] o = Run("wait 0.1\nclick buttonShowInterstitial\nwait 2\nwait 2.2\nwait 0.4\n", "adtest");
        Assert.DoesNotContain("ShowInterstitialAd", o[2]);
        Assert.Contains("ShowInterstitialAd", o[3]);
        Assert.DoesNotContain("RequestInterstitialAd", o[4]);
        Assert.Contains("RequestInterstitialAd", o[5]);
        // With ads stalled, the first 20 s hold only the initial interstitial request, and a retry
        // follows within 2 s more.
        string[] stalled = Run("wait 20\nwait 2\n", "adtest", "none");
        Assert.Single(Regex.Matches(stalled[1], "RequestInterstitialAd"));
        Assert.Contains("RequestInterstitialAd", stalled[2]);
    }

    [Fact]
    public void NativeSplashTest_ShowsTheLoadedSplash_AndLogsItsEvents()
    {
        string o = string.Join("", Run("wait 4\n", "splashtest"));
        int loaded = o.IndexOf("OnNativeSplashLoadedEvent"), shown = o.IndexOf("OnNativeSplashImpressionEvent");
        Assert.True(loaded > 0 && loaded < shown && shown < o.IndexOf("OnNativeSplashClosedEvent"));
        Assert.Contains("OnNativeSplashFailedEvent", string.Join("", Run("wait 2\n", "splashtest", "fail")));
    }

    [Fact]
    public void Analytics_StartUmengAndFacebook_AndReportPauseResumeAndQuit()
    {
        // Chunk 0 is startup, chunks 1 to 3 follow wait, pause and resume, and chunk 4 is what the
        // game prints after standard input ends.
        string[] o = Run("wait 5\npause\nresume\n");
        Assert.Contains("[Umeng] StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY Unknown", o[0]);
        Assert.Contains("[Facebook] LogAppEvent ON_LEVEL_START", o[1]);
        Assert.Contains("[Umeng] onPause", o[2]);
        Assert.Contains("[Umeng] onResume", o[3]);
        Assert.Contains("[Umeng] onKillProcess", o[4]);
    }

    [Fact]
    public void Level_PlayedToItsEnd_FillsTheGauge_GoesSpecial_AndKeepsCoinsAndLevelForTheNextLaunch()
    {
        // A shared folder lets the second launch read the coins and level that the first one
        // saved.
        string dir = Directory.CreateTempSubdirectory().FullName;
        string[] o = Run("level.txt", dir: dir);
        Assert.Contains("shape 0.40 wide x 1.60 tall", At(o, "drag 0.3"));
        Assert.Contains("shape 1.60 wide x 0.40 tall", At(o, "drag -0.6"));
        Assert.Contains("energy 9\n", string.Join("", o));
        Assert.Contains("[Vibration] Haptic MediumImpact", string.Join("", o));
        // The gauge reaches 10 and turns special in the output of the command "wait 2"; the
        // newline keeps longer waits from matching.
        Assert.Contains("energy 10 (special)", At(o, "wait 2\n"));
        Assert.Contains("NextPanel: [btn_NextLevel] | text_CurLevelCoin \"+10\"", At(o, "wait 12"));
        Assert.Contains("ShowInterstitialAd", At(o, "wait 12"));
        Assert.Contains("energy 0\n", At(o, "wait 12"));
        Assert.Contains("StartPanel: [btn_Vibrate] | text_Coin \"10\"", At(o, "click btn_NextLevel"));
        Assert.Contains("text_Level \"Level 2\"", At(o, "click btn_Start", 1));
        // Second launch: chunk 1 is wait 5 on the start panel, and chunk 2 is the click on
        // btn_Start.
        o = Run("wait 5\nclick btn_Start\n", dir: dir);
        Assert.Contains("text_Coin \"10\"", o[1]);
        Assert.Contains("text_Level \"Level 2\"", o[2]);
    }

    [Fact]
    public void Panels_WallHitFallReviveSkipPauseHomeRestart_VibrationToggle_AndScreenshot()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string[] o = Run("panels.txt", dir: dir);
        // Exactly one PNG file appears in the ScreenShot folder under the working folder.
        Assert.Single(Directory.GetFiles(Path.Combine(dir, "ScreenShot"), "*.png"));
        // The trailing newline keeps "energy 1" from also matching "energy 10".
        Assert.Contains("energy 1\n", At(o, "wait 4", 1));
        Assert.Contains("RevivePanel", At(o, "wait 7"));
        Assert.Contains("energy 0\n", At(o, "wait 7"));
        Assert.Contains("ShowRewardedVideo", At(o, "click btn_Revive"));
        // x and y print as 0.00 and only z's integer part 38 is matched, since Vector3.ToString
        // prints two decimals.
        Assert.Contains("figure at (0.00, 0.00, 38.", At(o, "click btn_Revive"));
        Assert.DoesNotContain("RevivePanel", At(o, "wait 3"));
        Assert.DoesNotContain("[Vibration]", At(o, "wait 3"));
        // The newline keeps a timeScale such as 0.5 from matching.
        Assert.Contains("timeScale=0\n", At(o, "click btn_Pause"));
        Assert.Contains("PausePanel", At(o, "click btn_Pause"));
        Assert.DoesNotContain("PausePanel", At(o, "click btn_Resume"));
        Assert.Contains("StartPanel: [btn_NotVibrate]", At(o, "click btn_Home"));
        Assert.Contains("StartPanel: [btn_Vibrate]", At(o, "click btn_NotVibrate"));
        Assert.Contains("RestartPanel", At(o, "wait 8"));
        Assert.Contains("ShowInterstitialAd", At(o, "wait 8"));
        Assert.Contains("StartPanel", At(o, "click btn_Restart"));
    }
}
