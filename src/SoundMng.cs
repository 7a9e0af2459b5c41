/*
 * Singleton that creates one AudioSource for each clip in sound during Awake. It plays, stops or
 * pauses those sources by enum value, and every call does nothing while canPlayMusic is false.
 */
using UnityEngine;

public class SoundMng : MonoBehaviour {

   /// <summary>
   /// Each value's number is used as an index into sound, so the clips must be listed in this
   /// order, with an entry for every value that is played.
   /// </summary>
   public enum soundName
	{
		bg_enter,
		bg_main,
		button,
		cut_rop,
		eat,
		failed,
		money,
		star,
		success
	}

	public AudioClip[] sound;
	AudioSource[] audioSources;

	private static SoundMng instance;

	public static SoundMng Instance {
			get {
					return instance;
			}
	}
	void Awake ()
	{
		instance = this;
		audioSources = new AudioSource[sound.Length];
		
		for (int i =0; i < sound.Length; i++) {
				audioSources [i] = this.gameObject.AddComponent<AudioSource> ();
				audioSources [i].clip = sound [i];
		}
	}
	
	public void Play (soundName sd)
	{
		if (GlobelData.canPlayMusic) {
				audioSources [(int)sd].Play ();				
		}
	}
	
	public void Stop (soundName sd)
	{
		if (GlobelData.canPlayMusic) {
				audioSources [(int)sd].Stop ();				
		}
		
	}
	
	public void Pause (soundName sd)
	{
		if (GlobelData.canPlayMusic) {
				audioSources [(int)sd].Pause ();	
		}
	}
}
