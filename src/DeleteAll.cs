/*
 * Resets saved progress on wake: levels 1 to 24 get lock flag and record zeroed, level 1 unlocked,
 * keys cleared.
 */
using UnityEngine;

public class DeleteAll : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		for (int i = 1; i < 25; i++) {
			PlayerPrefs.SetInt ("isLocked" + i.ToString (), 0);
			PersistenceData.SetRecordInLevel(i,0);
		}
		PlayerPrefs.SetInt ("isLockedCandys", 0);
		PersistenceData.UnLockedLevel(1);
		PersistenceData.NumberOfKey = 0;
	}
}
