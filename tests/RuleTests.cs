/*
 * Tests that drive the game end to end through Play: each test starts a fresh engine, usually taps
 * through to the level grid, then sends tap, swipe and wait commands or sets static game data
 * directly. They check scene objects, saved data and the captured console log. Start resets the
 * billing answer to unpaid, so a test sets answerPaid to true just before the tap whose purchase
 * should succeed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: stars, unlocks, billing answers, quick pass, sound, the SDK files.
public class RuleTests
{
    /// <summary>
    /// Each row pairs a score with the stars shown at full scale on the result screen and the clip
    /// x of level 1's star strip on the grid; a score of 50 gives two stars and -0.3, one point
    /// more gives three and 0.
    /// </summary>
    [Theory]
    [InlineData(51, 3, 0f)]
    [InlineData(50, 2, -0.3f)]
    [InlineData(30, 1, -0.65f)]
    [InlineData(1, 0, 1f)]
    public void StarsFollowTheScoreOnTheResultAndTheRecordOnTheGrid(int score, int stars, float clipX)
    {
        Play.Start();
        Play.ToGrid();
        // Level and score are set directly and the view is switched from the grid to the result
        // screen, so no level is played; the five-second wait runs before the stars are counted.
        GlobelData.levelInGame = 1;
        GlobelData.scoreInGame = score;
        ViewMng.Instance.ViewChange(ViewMng.ViewNames.ChoseLevel, ViewMng.ViewNames.EndGame);
        Play.Do("wait 5");
        Assert.Equal(stars, new[] { "star1", "star2", "star3" }.Count(s => GameObject.Find(s).transform.localScale == Vector3.one));
        Play.Do("tap BtnClick_BackToMain");
        // ButtonList[0] is level 1's button, whose star strip shows the record just saved.
        Assert.Equal(clipX, LevelChoseMng.ButtonList[0].levelstar.ClipRect.x);
    }

    [Fact]
    public void LevelSixStaysLockedAndIsOfferedForSale()
    {
        Play.Start();
        // Levels one to five are unlocked so the level 5 tile can be tapped; level 6 stays locked
        // after the win.
        for (int i = 1; i <= 5; i++) PersistenceData.UnLockedLevel(i);
        Play.ToGrid();
        Play.WinLevel(5);
        Assert.True(PersistenceData.GetisLevelLocked(6));
        // The answer is still unpaid, so the request appears in the log but level 6 stays locked.
        Play.Do("tap BtnCLick_BuyNext");
        Assert.Contains("BillingResult=001|2", Play.Log);
        Assert.True(PersistenceData.GetisLevelLocked(6));
        Play.Do("tap BtnClick_BuyCancel");
        Assert.False(Play.Shown("BtnCLick_BuyNext"));
        // Next on a locked level brings the offer back, which the paid tap then buys and opens.
        Play.Do("tap BtnClick_NextLevel");
        CmBillingAndroid.Instance.answerPaid = true;
        Play.Do("tap BtnCLick_BuyNext");
        Assert.False(PersistenceData.GetisLevelLocked(6));
        Assert.Equal("6", Play.Text("LevelName"));
    }

    [Fact]
    public void NextAfterTheLastLevelGoesToTheTitle()
    {
        Play.Start();
        // After winning level 24, level 25 stays locked, no purchase is offered, and Next returns
        // to the title with no error logged.
        for (int i = 1; i <= 24; i++) PersistenceData.UnLockedLevel(i);
        Play.ToGrid();
        Play.WinLevel(24);
        Assert.True(PersistenceData.GetisLevelLocked(25));
        Assert.False(Play.Shown("BtnCLick_BuyNext"));
        Play.Do("tap BtnClick_NextLevel");
        Assert.True(Play.Shown("BtnClick_Enter_Start"));
        Assert.DoesNotContain("Error", Play.Log);
    }

    [Fact]
    public void RestartPlaysTheSameLevelAgain()
    {
        Play.Start();
        Play.ToGrid();
        Play.WinLevel(1);
        Play.Do("tap BtnClick_Restart");
        Assert.True(Play.Shown("Ball"));
        Assert.Equal("1", Play.Text("LevelName"));
        Assert.False(Play.Shown("EndGame"));
    }

    /// <summary>
    /// Starting from zero pockets, each paid pack sets both the saved count and the shown count to
    /// the listed value.
    /// </summary>
    [Theory]
    [InlineData("Btn_0_1", 1)]
    [InlineData("Btn_1", 11)]
    [InlineData("Btn_2", 23)]
    [InlineData("Btn_3", 35)]
    [InlineData("Btn_4", 48)]
    [InlineData("Btn_5", 61)]
    [InlineData("Btn_6", 75)]
    [InlineData("Btn_8", 110)]
    public void PaidCandyPacksAddPockets(string button, int pockets)
    {
        Play.Start();
        Play.ToGrid();
        // Two quick-pass taps with no pockets open the shop, where the pack buttons are.
        Play.Do("tap Level1", "tap Btn_QuickPass", "tap Btn_QuickPass");
        CmBillingAndroid.Instance.answerPaid = true;
        Play.Do("tap " + button);
        Assert.Equal(pockets, PersistenceData.NumberOfKey);
        Assert.Equal(pockets.ToString(), Play.Text("PocketCount"));
    }

    [Fact]
    public void PaidUnlockAllOpensEveryLevelInTheGrid()
    {
        Play.Start();
        Play.ToGrid();
        CmBillingAndroid.Instance.answerPaid = true;
        Play.Do("tap BtnClick_shop", "tap BtnClick2_10");
        // An enabled number renderer on every grid button marks it as unlocked.
        Assert.True(LevelChoseMng.ButtonList.TrueForAll(b => b.textTM.renderer.enabled));
    }

    [Fact]
    public void WithNoPocketsQuickPassOpensTheShopThenWaitsThreeSeconds()
    {
        Play.Start();
        Play.ToGrid();
        Play.Do("tap Level1", "tap Btn_QuickPass", "tap Btn_QuickPass");
        Assert.True(Play.Shown("Btn_0_1"));
        // Within three seconds of leaving the shop, quick pass does nothing; after the wait it
        // opens the shop again.
        Play.Do("tap Btn_Back", "tap Btn_QuickPass");
        Assert.False(Play.Shown("Btn_0_1"));
        Play.Do("wait 3", "tap Btn_QuickPass");
        Assert.True(Play.Shown("Btn_0_1"));
    }

    [Fact]
    public void CandyBelowTheScreenFailsTheLevel()
    {
        Play.Start();
        Play.ToGrid();
        Play.Do("tap Level1");
        // Moving the ball to y -8 makes the level fail within 1.1 seconds.
        GameObject.Find("Ball").transform.position = new Vector3(0, -8, 0);
        Play.Do("wait 1.1");
        Assert.True(Play.Shown("Failed"));
    }

    [Fact]
    public void SoundMngIgnoresPlayAndStopWhileMusicIsOff()
    {
        Play.Start();
        var sources = GameObject.Find("SoundMng").GetComponentsInChildren<AudioSource>();
        // The music button switches music off; afterwards Play and Stop are both ignored, and the
        // sources are indexed by sound enum value.
        Play.Do("tap BtnClick_Enter_Music");
        SoundMng.Instance.Play(SoundMng.soundName.button);
        SoundMng.Instance.Stop(SoundMng.soundName.bg_enter);
        Assert.False(sources[(int)SoundMng.soundName.button].isPlaying);
        Assert.True(sources[(int)SoundMng.soundName.bg_enter].isPlaying);
    }

    [Theory]
    [InlineData("Portrait", "portrait")]
    [InlineData("AutoRotation", "landscape")]
    public void ManifestTakesTheOrientationAndKeepsKeysNotGiven(string setting, string orientation)
    {
        Play.Start();
        // A null argument keeps that key's placeholder, and the setting decides the orientation
        // written.
        var manifest = SDKUtil.readAndriodFile(Application.dataPath + "/Plugins/Android/AndroidManifest.xml", "key", "wx", "wxs", null, "qqs", setting).Split('\n');
        Assert.Contains("android:screenOrientation=\"" + orientation + "\"", manifest);
        Assert.Contains("<meta-data android:name=\"UMENG_APPKEY\" android:value=\"key\"/>", manifest);
        Assert.Contains("<meta-data android:name=\"qqAppID\" android:value=\"YOUR_QQ_APPID\"/>", manifest);
    }

    [Fact]
    public void IosParametersKeepLinesWhoseValueIsEmpty()
    {
        Play.Start();
        // Empty and null values keep their placeholder lines, while given values replace theirs.
        var parameters = SDKUtil.readIOSFile(Application.dataPath + "/Plugins/iOS/MyParameters.h", "key", "", null, "qq", "", "title", "", "mogo").Split('\n');
        Assert.Contains("NSString *umengAppKey = @\"key\";", parameters);
        Assert.Contains("NSString *weixinAppId = @\"YOUR_WEIXIN_APPID\";", parameters);
        Assert.Contains("NSString *adsMogokey = @\"mogo\";", parameters);
        Assert.Contains("NSString *shareUrl = @\"http://www.baidu.com\";", parameters);
    }
}
