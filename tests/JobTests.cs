using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job in the design's list, played through the host.
public class JobTests
{
    /// <summary>
    /// Prefix of the analytics calls as they appear in AndroidJavaObject.Calls; the tests compare
    /// whole strings, so this must match them exactly.
    /// </summary>
    const string Agent = "com.umeng.analytics.game.UMGameAgent.";

    [Fact]
    public void StartOpensTheTitleWithItsMusicAndInitialisesTheSdks()
    {
        Play.Start();
        Assert.True(Play.Shown("BtnClick_Enter_Start"));
        Assert.Contains("play bg_enter", Play.Log);
        Assert.Contains("CmBillingAndroid.InitializeApp", Play.Log);
        Assert.Contains(Agent + "init(currentActivity)", AndroidJavaObject.Calls);
        // Only the start is pinned, so the rest of the initShare arguments may change without
        // failing the test.
        Assert.Contains(AndroidJavaObject.Calls, call => call.StartsWith("currentActivity.initShare(YOUR_UMENG_APPKEY"));
    }

    [Fact]
    public void TitleShowsTheIntroductionThenGoOpensTheLevelGrid()
    {
        Play.Start();
        Play.Do("tap BtnClick_Enter_Start");
        Assert.True(Play.Shown("BtnClick_Introduction_GO"));
        Assert.False(Play.Shown("BtnClick_Enter_Start"));
        // The grid is checked only after a 0.1 second wait, so the change of view may take up to
        // that long.
        Play.Do("tap BtnClick_Introduction_GO", "wait 0.1");
        Assert.True(Play.Shown("Level24"));
        Assert.False(Play.Shown("EnterGame"));
    }

    [Fact]
    public void MusicButtonsSilenceTheGameAndShowTheRedRope()
    {
        Play.Start();
        Play.Do("tap BtnClick_Enter_Music");
        Assert.True(Play.Shown("red_rope"));
        Assert.True(AudioListener.pause);
        Play.Do("tap BtnClick_Enter_Music");
        Assert.False(Play.Shown("red_rope"));
        Play.ToGrid();
        // With sound paused, cutting the rope logs no "play cut_rop", because the stub's
        // AudioSource.Play skips its log while AudioListener.pause is true.
        Play.Do("tap Level1", "tap BtnClick_Music", "swipe -2 4 2 4");
        Assert.True(Play.Shown("red_rope"));
        Assert.DoesNotContain("play cut_rop", Play.Log);
    }

    [Fact]
    public void GridHidesLockedLevelsShowsStarsAndStartsOnlyOpenLevels()
    {
        Play.Start();
        // The record is stored before Play.ToGrid, so the grid sees it when it is built; level 1's
        // star clip then starts at -0.3.
        PersistenceData.SetRecordInLevel(1, 40);
        Play.ToGrid();
        Assert.Equal(24, LevelChoseMng.ButtonList.Count);
        Assert.Equal(-0.3f, LevelChoseMng.ButtonList[0].levelstar.ClipRect.x);
        // Level 2 is still locked, so its number text is hidden.
        Assert.False(LevelChoseMng.ButtonList[1].textTM.renderer.enabled);
        Play.Do("tap Level2");
        Assert.Contains("Locked", Play.Log);
        Assert.False(Play.Shown("MainGame"));
        Play.Do("tap Level1");
        Assert.Equal("1", Play.Text("LevelName"));
    }

    [Fact]
    public void CuttingTheRopeDropsTheCandyIntoTheMouthAndShowsTheResult()
    {
        Play.Start();
        Play.ToGrid();
        Play.Do("tap Level1");
        Assert.Equal("60", Play.Text("Time"));
        // The swipe cuts the rope; 0.4 seconds later the character is already playing its
        // open-mouth clip as the candy nears.
        Play.Do("swipe -2 4 2 4", "wait 0.4");
        Assert.Equal("OpenMouth", GameObject.Find("Character").GetComponent<tk2dSpriteAnimator>().CurrentClip);
        Play.Do("wait 8");
        Assert.Contains("play eat", Play.Log);
        Assert.Equal("60", Play.Text("Score"));
        Assert.Equal("60", Play.Text("Record"));
        Assert.Equal(60, PersistenceData.GetRecordInLevel(1));
        // star3 at full scale means that the top star was awarded for this result.
        Assert.Equal(Vector3.one, GameObject.Find("star3").transform.localScale);
    }

    [Fact]
    public void TimeOutFailsReplayRebuildsTheLevelAndBackOpensTheGrid()
    {
        Play.Start();
        Play.ToGrid();
        // 62 seconds runs past the 60 the level's Time counter starts from, so the level fails on
        // time.
        Play.Do("tap Level1", "wait 62");
        Assert.True(Play.Shown("Failed"));
        var ball = GameObject.Find("Ball");
        Play.Do("tap BtnClick_Replay");
        Assert.False(Play.Shown("Failed"));
        // The old Ball now tests as false, so it was destroyed, and Replay builds a new one rather
        // than reusing it.
        Assert.False(ball);
        Assert.True(Play.Shown("Ball"));
        Play.Do("tap BtnClick_BackToLevelChose");
        Assert.True(Play.Shown("Level1"));
        Assert.False(Play.Shown("Ball"));
    }

    [Fact]
    public void CandyPocketShowsTheTipFirstThenFliesTheCandyIntoTheMouth()
    {
        Play.Start();
        Play.ToGrid();
        PersistenceData.NumberOfKey = 1;
        Play.Do("tap Level1", "tap Btn_QuickPass");
        // The first tap only shows the first-use tip; the key count still being 1 proves that
        // nothing was spent.
        Assert.True(Play.Shown("Btn_QuickPassFirstUseCancel"));
        Assert.Equal(1, PersistenceData.NumberOfKey);
        // The second tap spends the key (PocketCount becomes 0), and a tap on the music button
        // while the candy flies is refused with "taps are off".
        Play.Do("tap Btn_QuickPass", "tap BtnClick_Music");
        Assert.Equal("0", Play.Text("PocketCount"));
        Assert.Contains("taps are off", Play.Log);
        Play.Do("wait 4");
        Assert.Contains("play eat", Play.Log);
        Assert.True(Play.Shown("EndGame"));
    }

    [Fact]
    public void ResultKeepsTheBestRecordUnlocksTheNextLevelAndNextStartsIt()
    {
        Play.Start();
        PersistenceData.SetRecordInLevel(1, 70);
        Play.ToGrid();
        Play.WinLevel(1);
        // The new score of 60 is shown, but the stored record of 70 is higher, so both the shown
        // and the saved record stay 70.
        Assert.Equal("60", Play.Text("Score"));
        Assert.Equal("70", Play.Text("Record"));
        Assert.Equal(70, PersistenceData.GetRecordInLevel(1));
        Assert.False(PersistenceData.GetisLevelLocked(2));
        Play.Do("tap BtnClick_NextLevel");
        Assert.Equal("2", Play.Text("LevelName"));
    }

    [Fact]
    public void ShopPurchasesGoThroughBillingAndUnpaidOrCancelledChangeNothing()
    {
        Play.Start();
        Play.ToGrid();
        Play.Do("tap BtnClick_shop", "tap BtnClick2_10");
        // The billing result for this shop item is logged, yet level 2 stays locked, so nothing is
        // granted for it.
        Assert.Contains("BillingResult=010|2", Play.Log);
        Assert.True(PersistenceData.GetisLevelLocked(2));
        Play.Do("tap BtnClick2_Back", "tap Level1", "tap Btn_QuickPass", "tap Btn_QuickPass", "tap Btn_3");
        Assert.Contains("BillingResult=005|2", Play.Log);
        // A billing result sent straight to EasySDK with a different suffix must still leave the
        // key count at 0.
        GameObject.Find("EasySDK").SendMessage("OnBillingResult", "005|3");
        Assert.Equal(0, PersistenceData.NumberOfKey);
    }

    [Fact]
    public void DemoButtonsShareGiveFeedbackAndPay()
    {
        Play.Start("Demo");
        Play.Do("gui Share", "gui Feedback", "gui EPay");
        Assert.Contains("currentActivity.openShare(分享内容)", AndroidJavaObject.Calls);
        Assert.Contains("currentActivity.ShowFeedback()", AndroidJavaObject.Calls);
        Assert.Contains("BillingResult=001|2", Play.Log);
    }

    [Fact]
    public void ConfigRewritesTheManifestTheParametersAndTheShareImage()
    {
        Play.Start();
        // Copies every Plugins file into a fresh folder with each "YOUR_" turned into "OLD_", then
        // points Application.dataPath there. The "YOUR_" values found after "config Landscape" can
        // then only have been written by the config step.
        var data = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(Application.dataPath, "Plugins"), "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(data, Path.GetRelativePath(Application.dataPath, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, File.ReadAllText(file).Replace("YOUR_", "OLD_"));
        }
        Application.dataPath = data;
        Play.Do("config Landscape");
        var manifest = File.ReadAllLines(data + "/Plugins/Android/AndroidManifest.xml");
        Assert.Contains("android:screenOrientation=\"landscape\"", manifest);
        Assert.Contains("<meta-data android:name=\"UMENG_APPKEY\" android:value=\"YOUR_UMENG_APPKEY\"/>", manifest);
        Assert.Contains("NSString *qqAppSecret = @\"YOUR_QQ_APPSECRET\";", File.ReadAllLines(data + "/Plugins/iOS/MyParameters.h"));
        var image = File.ReadAllBytes(data + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg");
        // The share image must begin with the PNG signature that the stub's Texture2D.EncodeToPNG
        // writes, even though its name ends in .jpg.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, image.Take(4));
    }

    [Fact]
    public void BackKeyShowsTheExitDialogAndQuits()
    {
        Play.Start();
        Play.Do("key Escape");
        Assert.Contains("CmBillingAndroid.ExitWithUI", Play.Log);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PauseResumeAndQuitReachAnalytics()
    {
        Play.Start();
        // The first "pause" gives onPause and the second gives onResume, and "quit" gives
        // onKillProcess. They must be the last three calls, in that order.
        Play.Do("pause", "pause", "quit");
        Assert.Equal(new[] { Agent + "onPause(currentActivity)", Agent + "onResume(currentActivity, YOUR_UMENG_APPKEY, fenrevik)", Agent + "onKillProcess(currentActivity)" },
            AndroidJavaObject.Calls.Skip(AndroidJavaObject.Calls.Count - 3));
    }

    [Fact]
    public void ProgressLastsBetweenStartsAndDeleteAllResetsIt()
    {
        var prefs = Path.GetTempFileName();
        // Starting again with the same prefs file stands for a restart, so the record of 40 must
        // come back from the file.
        Play.StartWith(prefs);
        PersistenceData.UnLockedLevel(3);
        PersistenceData.SetRecordInLevel(3, 40);
        PersistenceData.NumberOfKey = 5;
        Play.StartWith(prefs);
        Assert.Equal(40, PersistenceData.GetRecordInLevel(3));
        // DeleteAll clears the record, the keys and the unlock of level 3, but level 1 is still
        // open afterwards.
        Play.StartWith(prefs, "DeleteAll");
        Assert.True(PersistenceData.GetisLevelLocked(3));
        Assert.Equal(0, PersistenceData.GetRecordInLevel(3));
        Assert.Equal(0, PersistenceData.NumberOfKey);
        Assert.False(PersistenceData.GetisLevelLocked(1));
    }

    [Fact]
    public void TestControlerSortsAtStartAndAnswersItsKeys()
    {
        Play.Start("TestControler");
        // The numbers must appear as consecutive lines joined with Environment.NewLine, so a
        // change to the line endings breaks this check.
        Assert.Contains(string.Join(Environment.NewLine, "12", "1", "2", "5", "6", "11", "76"), Play.Log);
        Assert.True(PersistenceData.GetisLevelLocked(24));
        Play.Do("key Alpha1");
        Assert.False(PersistenceData.GetisLevelLocked(24));
        Play.Do("key Alpha2");
        Assert.Contains("Enter!", Play.Log);
        // The record is set just before Alpha3, so the 42 at the very end of the log shows that
        // the key reads the current value.
        PersistenceData.SetRecordInLevel(3, 42);
        Play.Do("key Alpha3");
        Assert.EndsWith("42" + Environment.NewLine, Play.Log);
        Play.Do("key Delete");
        Assert.Contains("DeletePlayerPrefs", Play.Log);
        Assert.True(PersistenceData.GetisLevelLocked(24));
    }

    [Fact]
    public void Tk2dDemoSpinsAndReloadsTheScene()
    {
        Play.Start("tk2dDemoButtonController", "tk2dDemoReloadController");
        // The second one-second wait comes after StopSpinning, so any spin that went on would push
        // the angle past the upper bound. The range allows for frame timing.
        Play.Do("tap SpinLeft", "wait 1", "tap StopSpinning", "wait 1");
        Assert.InRange(GameObject.Find("tk2dDemoButtonController").transform.eulerAngles.y, 3.9f, 4.2f);
        var sdk = GameObject.Find("EasySDK");
        var viewMng = GameObject.Find("ViewMng");
        Play.Do("tap Reload", "wait 0.1");
        // The same EasySDK object survives the reload, while the old ViewMng is destroyed and the
        // title is shown again.
        Assert.Same(sdk, GameObject.Find("EasySDK"));
        Assert.False(viewMng);
        Assert.True(Play.Shown("BtnClick_Enter_Start"));
    }

    [Fact]
    public void PlatformAndEPayCallsReachTheActivity()
    {
        Play.Start();
        SSWPlatform.InitSSW("id", "secret");
        SSWPlatform.ReportScore("60");
        SSWPlatform.ShowRank(true, "week");
        EPayController.InitEPay("EasySDK", "ok", "EasySDK", "fail");
        EPayController.EPayOrder("002");
        // The five platform and payment calls must be the last five entries, in the order they
        // were made, with their arguments joined by commas.
        Assert.Equal(new[] { "currentActivity.SSWInit(id, secret)", "currentActivity.SSWUpdateScore(60)", "currentActivity.SSWShowRank(True, week)",
            "currentActivity.Unity_Init(EasySDK, ok, EasySDK, fail)", "currentActivity.Unity_Pay(002)" }, AndroidJavaObject.Calls.Skip(AndroidJavaObject.Calls.Count - 5));
    }

    [Fact]
    public void WaveRodsKickBackACandyThatMissesTheMouth()
    {
        Play.Start();
        Play.ToGrid();
        // Waiting 2 seconds before the cut makes the candy miss the mouth; the wave rods then
        // leave it above y -1 and rising, and it is never eaten.
        Play.Do("tap Level1", "wait 2", "swipe -2 4 2 4", "wait 2");
        var ball = GameObject.Find("Ball");
        Assert.True(ball.transform.position.y > -1);
        Assert.True(ball.rigidbody.velocity.y > 0);
        Assert.DoesNotContain("play eat", Play.Log);
    }

    [Fact]
    public void CandyPocketSpriteSwapsEverySecond()
    {
        Play.Start();
        Play.ToGrid();
        // 1.1 seconds lands just past the first one-second swap; each further second then toggles
        // the sprite between pocket1 and pocket2.
        Play.Do("tap Level1", "wait 1.1");
        var pocket = GameObject.Find("CandyPocket").GetComponent<SpriteRenderer>();
        Assert.Equal("pocket1", pocket.sprite.name);
        Play.Do("wait 1");
        Assert.Equal("pocket2", pocket.sprite.name);
        Play.Do("wait 1");
        Assert.Equal("pocket1", pocket.sprite.name);
    }
}
