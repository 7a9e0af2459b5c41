/*
 * Runs the entry screen. On each enable it matches the red rope to the music flag and switches the
 * background track to the entry music. Buttons move from the entry panel to the introduction
 * panel, toggle music, and hand over to level selection.
 */
using UnityEngine;

public class EnterGame : MonoBehaviour {

	public tk2dSprite red_rope;
	public GameObject EnterObj, IntroductionObj;

	void OnEnable ()
	{
		// The red rope is shown only while music is off, so it marks the muted state.
		if (GlobelData.canPlayMusic) {
			red_rope.gameObject.SetActive (false);
		} else {
			red_rope.gameObject.SetActive (true);
		}
		// SoundMng ignores Stop and Play while music is off, so these calls only act when it is
		// on.
		SoundMng.Instance.Stop (SoundMng.soundName.bg_main);
		SoundMng.Instance.Play (SoundMng.soundName.bg_enter); 
		EnterObj.SetActive (true);
		IntroductionObj.SetActive (false);
		SoundMng.Instance.Play (SoundMng.soundName.bg_enter);
	}
	
	void BtnClick_Enter_Start ()
	{
		IntroductionObj.SetActive (true);
		EnterObj.SetActive (false);
	}
	
	void BtnClick_Enter_Music ()
	{
		if (GlobelData.canPlayMusic) {
			GlobelData.canPlayMusic = false;
			// Pausing the listener silences all audio, including sources that are already playing.
			AudioListener.pause = true;
			red_rope.gameObject.SetActive (true);
		} else {
			GlobelData.canPlayMusic = true;
			AudioListener.pause = false;
			red_rope.gameObject.SetActive (false);
		}
	}
	
	void BtnClick_Introduction_GO ()
	{
		ViewMng.Instance.ViewChange (ViewMng.ViewNames.EnterGame, ViewMng.ViewNames.ChoseLevel);
	}
}
