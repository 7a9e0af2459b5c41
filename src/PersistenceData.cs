/*
 * Reads and writes saved progress through PlayerPrefs: the key count, each level's lock and best
 * record, and the candy unlock flag. A key that was never saved reads as 0.
 */
using UnityEngine;

public static class PersistenceData {

    public static int NumberOfKey {
        get {
            return PlayerPrefs.GetInt("keyNumber");
        }
        set {
            // Each write also refreshes ViewMng's key label, so ViewMng.Instance must exist before
            // the count is changed.
            PlayerPrefs.SetInt("keyNumber", value);
            ViewMng.Instance.RefreshAllTM ();
        }
    }

    /// <summary>
    /// Only a stored 1 means unlocked, so every level starts locked until UnLockedLevel writes that
    /// 1 for it.
    /// </summary>
    public static bool GetisLevelLocked(int levelID) {
        return (PlayerPrefs.GetInt ("isLocked" + levelID.ToString ()) == 0) ? true : false;
    }
    public static void UnLockedLevel(int levelID) {
        PlayerPrefs.SetInt ("isLocked" + levelID.ToString (), 1);
    }

    public static int GetRecordInLevel(int levelID) {
        return PlayerPrefs.GetInt ("Record" + levelID.ToString ());
    }
    public static void SetRecordInLevel(int levelID, int record) {
        PlayerPrefs.SetInt ("Record" + levelID.ToString (), record);
    }

    public static bool isUnLockedCandys {
        get { return (PlayerPrefs.GetInt ("isLockedCandys") == 0) ? false : true; }
        set { PlayerPrefs.SetInt ("isLockedCandys", 1); }
    }
}
