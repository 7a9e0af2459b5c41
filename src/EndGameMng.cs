/*
 * Runs the end-of-level screen each time its object is enabled. OnEnable calls AnalysisData to
 * update the stored record and work out the grade, resets the banners, stars and texts, unlocks
 * the next level where allowed, and starts EndGameAnimator. That coroutine slides both banners in,
 * pops one star per grade point, fills in the score and record, then starts PersistenceHandle,
 * which shows the purchase panel if the next level is still locked. The button handlers switch
 * views through ViewMng or show the purchase panel, and each treats level 25 as past the end.
 */
using UnityEngine;
using System.Collections;

public class EndGameMng : MonoBehaviour {
    public GameObject buyObj;

    public GameObject gameOver1;
    public Vector3 positionGameOver1From;
    public GameObject gameOver2;
    public Vector3 positionGameOver2From;

    public tk2dSprite star1;
    public tk2dSprite star2;
    public tk2dSprite star3;
    public tk2dTextMesh scoreInGameTM;
    public tk2dTextMesh recordThisLevel;

    public ParticleSystem starParticle;
    /// <summary>
    /// Filled by AnalysisData so the coroutine shows the values worked out at enable time; grade
    /// runs from 0 to 3, one star per point.
    /// </summary>
    private int tempScore;
    private int tempRecord;
    private int grade;

    void Awake() {
        starParticle.renderer.sortingOrder = 5;
    }

    void OnEnable() {
        buyObj.SetActive(false);
        // Must run before EndGameAnimator starts, because the coroutine reads grade, tempScore and
        // tempRecord.
        AnalysisData();
        // Placeholders until the coroutine writes the real numbers near its end.
        scoreInGameTM.text = "--";
        recordThisLevel.text = "--";
        // Banners and stars go back to their start state because every enable replays the
        // animation from here.
        gameOver1.transform.position = positionGameOver1From;
        gameOver2.transform.position = positionGameOver2From;
        star1.transform.localScale = Vector3.zero;
        star2.transform.localScale = Vector3.zero;
        star3.transform.localScale = Vector3.zero;
        StartCoroutine("EndGameAnimator");
        ClickMng.EnableClick();
        int nextLevel = GlobelData.levelInGame + 1;
        // Completing a level unlocks the next one for free, except level 6, which stays locked and
        // is left to the purchase prompt, and 25, as level 24 is the last.
        if (PersistenceData.GetisLevelLocked(nextLevel) && nextLevel != 6 && nextLevel != 25) {
            PersistenceData.UnLockedLevel(nextLevel);
        }
    }

    void OnDisable() {
        // Stops the iTween tweens on this object and its children, so an animation cut short
        // doesn't carry on while the screen is hidden.
        iTween.Stop(gameObject, true);
    }

    void AnalysisData()
    {
        // The record is raised before the screen shows it, so the record shown is never below the
        // score just made.
        tempScore = GlobelData.scoreInGame;
        tempRecord = PersistenceData.GetRecordInLevel(GlobelData.levelInGame);

        //设置最高分
        if (tempScore > tempRecord) {
            PersistenceData.SetRecordInLevel(GlobelData.levelInGame, tempScore);
            tempRecord = tempScore;
        }

        //计算成绩
        if (tempScore > 50) {
            grade = 3;
        } else if (tempScore > 30) {
            grade = 2;
        } else if (tempScore > 1) {
            grade = 1;
        } else {
            grade = 0;
        }
    }

    IEnumerator EndGameAnimator() {
        yield return null;
        SoundMng.Instance.Play(SoundMng.soundName.success);
        iTween.MoveTo(gameOver1.gameObject, iTween.Hash("position", Vector3.zero, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        // The second banner waits out the first banner's one-second move, and the two-second wait
        // below covers both.
        iTween.MoveTo(gameOver2.gameObject, iTween.Hash("position", Vector3.zero, "time", 1f, "easetype", iTween.EaseType.easeOutBack, "delay", 1f));
        yield return new WaitForSeconds(2f);
        // Each star moves the shared particle to its own position and adds half a second, so grade
        // 3 takes 1.5 seconds before the score appears.
        if (grade >= 1) {
            SoundMng.Instance.Play(SoundMng.soundName.star);
            starParticle.transform.position = star1.transform.position;
            starParticle.Play();
            iTween.ScaleTo(star1.gameObject, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        if (grade >= 2) {
            SoundMng.Instance.Play(SoundMng.soundName.star);
            starParticle.transform.position = star2.transform.position;
            starParticle.Play();
            iTween.ScaleTo(star2.gameObject, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        if (grade >= 3) {
            SoundMng.Instance.Play(SoundMng.soundName.star);
            starParticle.transform.position = star3.transform.position;
            starParticle.Play();
            iTween.ScaleTo(star3.gameObject, Vector3.one, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        SoundMng.Instance.Play(SoundMng.soundName.money);
        scoreInGameTM.text = tempScore.ToString();
        yield return new WaitForSeconds(0.5f);
        SoundMng.Instance.Play(SoundMng.soundName.money);
        recordThisLevel.text = tempRecord.ToString();
        // Chained here so the purchase check comes one second after the record is shown.
        StartCoroutine("PersistenceHandle");
    }

    IEnumerator PersistenceHandle() {
        yield return new WaitForSeconds(1f);
        int nextLevel = GlobelData.levelInGame + 1;
        // Still locked here means the free unlock in OnEnable was skipped, as for level 6; there is
        // no level 25 to offer.
        if (nextLevel != 25 && PersistenceData.GetisLevelLocked(nextLevel)) {
            buyObj.SetActive(true);
        }
    }

    void BtnClick_BackToMain() {
        print("BackToMain");
        ViewMng.Instance.ViewChange(ViewMng.ViewNames.EndGame, ViewMng.ViewNames.ChoseLevel);
    }

    void BtnClick_Restart() {
        print("Restart");
        ViewMng.Instance.ViewChange(ViewMng.ViewNames.EndGame, ViewMng.ViewNames.MainGame);
        // levelInGame is unchanged, so the rebuild replays the level just finished.
        LevelOprater.Instance.CreateLevel(GlobelData.levelInGame);
    }

    void BtnClick_NextLevel() {
        // Three outcomes: if the next level is open, advance and build it; if it is locked, show
        // the purchase panel; if level 24 was just finished, go back to the entry view.
        if (GlobelData.levelInGame + 1 != 25 && !PersistenceData.GetisLevelLocked(GlobelData.levelInGame + 1)) {
            GlobelData.levelInGame ++;
            ViewMng.Instance.ViewChange(ViewMng.ViewNames.EndGame, ViewMng.ViewNames.MainGame);
            LevelOprater.Instance.CreateLevel(GlobelData.levelInGame);
        } else if (GlobelData.levelInGame + 1 != 25) {
            buyObj.SetActive(true);
        } else {
            ViewMng.Instance.ViewChange(ViewMng.ViewNames.EndGame, ViewMng.ViewNames.EnterGame);
        }
    }

    IEnumerator BtnCLick_BuyNext() {
        EasySDK.CallPay("001", false);
        yield return null;
    }

    void BtnClick_BuyCancel() {
        buyObj.SetActive(false);
    }
}
