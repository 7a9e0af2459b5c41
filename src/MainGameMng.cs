/*
 * Runs a level in play. On enable it resets the 60-second countdown, the labels and the music.
 * Update ticks once per second and raises GameFailed when time runs out or the ball falls below y
 * -7. The GameOver and GameFailed events stop the ticking. GameOver shows the end view and then
 * tears down the level. The quick-pass button spends a saved key to animate the ball onto the
 * character.
 */
using UnityEngine;
using System.Collections;

public class MainGameMng : MonoBehaviour {

	public tk2dSprite red_rope;
	public GameObject FailedObj;
	public tk2dTextMesh levelNameTM;
	public tk2dTextMesh scoreInLevelTM;
    float timeInGame;
    float timeDelta;
	bool isGameOver;

	public GameObject TipConfirmQuickPassObj;
	public GameObject buyObj;

	public tk2dTextMesh numberOfPocketTm;


	void OnEnable ()
	{
        numberOfPocketTm.text = PersistenceData.NumberOfKey.ToString();
        // Music is switched back on every time this view opens, which unpauses the listener and
        // hides the red rope.
        GlobelData.canPlayMusic = true;
        AudioListener.pause = false;
		if (GlobelData.canPlayMusic) {
			red_rope.gameObject.SetActive(false);
		}
		else {
			red_rope.gameObject.SetActive(true);
		}
        FailedObj.SetActive(false);
		SoundMng.Instance.Stop (SoundMng.soundName.bg_enter);
		SoundMng.Instance.Play (SoundMng.soundName.bg_main);
		isGameOver = false;
        // timeInGame is the deadline, 61 seconds ahead, so the first tick shows about 60.
        timeInGame = Time.time + 61;
		levelNameTM.text = GlobelData.levelInGame.ToString ();
        print(GlobelData.levelInGame);
        scoreInLevelTM.text = "60";

    }
	
	void Start() {
		// Subscribed in Start and removed in OnDestroy, so hiding the view keeps these events.
		GameEventMng.GameOver += GameOver;
		GameEventMng.GameFailed += GameFailed;
	}

	void OnDestroy() {
		GameEventMng.GameOver -= GameOver;
		GameEventMng.GameFailed -= GameFailed;
	}
	
	void Update ()
	{
		if (isGameOver) {
			return;
		}
        // timeDelta holds the time of the last tick, which limits the label and failure checks to
        // once per second.
        if (Time.time - timeDelta < 1)
        {
            return;
        }
        timeDelta = Time.time;
        // Worked case: with a deadline of 100 and a time of 45.3, the label shows 54, because the
        // cast truncates.
        scoreInLevelTM.text = (int)(timeInGame - Time.time) + "";
        // The failure sound and event fire from this tick. The GameFailed handler then sets
        // isGameOver, which ends further ticks.
        if (Time.time > timeInGame || (BallControl.ballPosion.y < -7.0f) )
        {
			print ("GameFailed");
			SoundMng.Instance.Play (SoundMng.soundName.failed);
			GameEventMng.TriggerGameFailed ();	
		}
	}

	void BtnClick_Music ()
	{
        print("Music");
        if (GlobelData.canPlayMusic)
        {
            GlobelData.canPlayMusic = false;
            AudioListener.pause = true;
            red_rope.gameObject.SetActive(true);
        }
        else {
			GlobelData.canPlayMusic = true;
            AudioListener.pause = false;
            red_rope.gameObject.SetActive(false);
		}
	}

	void BtnClick_Replay() {
		LevelOprater.Instance.DistoryLevel ();
		LevelOprater.Instance.CreateLevel (GlobelData.levelInGame);
        // The label keeps its old number until the next tick rewrites it from the new deadline.
        timeInGame = Time.time + 61;
		isGameOver = false;
		FailedObj.SetActive (false);
	}

	void BtnClick_BackToLevelChose() {
		LevelOprater.Instance.DistoryLevel ();
		ViewMng.Instance.ViewChange (ViewMng.ViewNames.MainGame, ViewMng.ViewNames.ChoseLevel);
	}
	
	void Btn_QuickPassFirstUseCancel ()
	{
		TipConfirmQuickPassObj.SetActive(false);
	}

	void GameOver() {
		isGameOver = true;
        // The score is the remaining seconds parsed back from the label, so the label must hold a
        // plain integer here.
        GlobelData.scoreInGame = int.Parse(scoreInLevelTM.text);
		StartCoroutine ("GameOverAnimator");
	}

	/// <summary>
	/// The end view opens one second after the win. The level and the main view are removed one
	/// second after that, so both views overlap briefly.
	/// </summary>
	IEnumerator GameOverAnimator() {
		yield return new WaitForSeconds (1);
		ViewMng.Instance.OpenView (ViewMng.ViewNames.EndGame);
		yield return new WaitForSeconds (1);
		LevelOprater.Instance.DistoryLevel ();
		ViewMng.Instance.CloseView (ViewMng.ViewNames.MainGame);
	}

	void GameFailed() {
		isGameOver = true;
		FailedObj.SetActive (true);
	}
	
	float timeDelay;
	/// <summary>
	/// The first use only shows the tip and clears the first-use flag, without spending a key.
	/// Later uses are limited to one every 3 seconds, and each spends a key or opens the buy panel.
	/// </summary>
	void Btn_QuickPass() {
		if (TipConfirmQuickPassObj.activeSelf) {
			TipConfirmQuickPassObj.SetActive (false);
		}

		if (Time.time <= timeDelay) {
			return;		
		}
		print ("ClickQuick");
		
		if (GlobelData.isFirstUseCandyPocket) {
			GlobelData.isFirstUseCandyPocket = false;
			TipConfirmQuickPassObj.SetActive (true);
		} else {
			timeDelay = Time.time + 3;
			if (PersistenceData.NumberOfKey > 0) {
				StartCoroutine ("QuickPassAnimator");
				// The NumberOfKey setter saves the value and refreshes ViewMng's key label.
				PersistenceData.NumberOfKey--;
				numberOfPocketTm.text = PersistenceData.NumberOfKey.ToString();
			} else {
				buyObj.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Clicks are disabled, the character stops moving and the ball becomes kinematic, so only
	/// iTween drives the ball. It grows to double size and spins 720 degrees over 2 seconds. One
	/// second into the spin it starts moving to where the character stood when the coroutine began.
	/// </summary>
	IEnumerator QuickPassAnimator() {
		ClickMng.DisableClick ();
		if (GameObject.Find ("Character")) {
			GameObject character = GameObject.Find ("Character");
			Vector3 targetPosition = character.transform.position;
			if (character.GetComponent<Move_Character> ()) {
				character.GetComponent<Move_Character> ().enabled = false;
			}
			
			GameObject ball = GameObject.Find ("Ball");
			if (ball.transform.FindChild ("Sprite0")) {
				Destroy (ball.transform.FindChild ("Sprite0").gameObject);
			}
			ball.rigidbody.isKinematic = true;
			iTween.ScaleTo (ball, new Vector3 (2, 2, 1), 1);
			yield return new WaitForSeconds (1);
			iTween.RotateAdd (ball, new Vector3 (0, 0, 720), 2);
			yield return new WaitForSeconds (1);
			iTween.MoveTo (ball, targetPosition, 1);
		}
	}
}
