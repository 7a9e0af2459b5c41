/*
 * Singleton that switches the game's views by turning the objects in ViewObjs on and off, and
 * refreshes the in-game key label. Awake unlocks level 1. Start waits one frame before opening the
 * entry view, so every other object's Awake and Start have already run by then.
 */
using UnityEngine;
using System.Collections;

public class ViewMng : MonoBehaviour {

	public enum ViewNames {
		EnterGame,
		ChoseLevel,
		MainGame,
		EndGame
	}

	private static ViewMng instance;
	public static ViewMng Instance {
		get {

			return instance;
		}
	}
	
	/// <summary>
	/// Entries must follow ViewNames order, because each name's number is used as its index.
	/// </summary>
	public GameObject[] ViewObjs;

	public tk2dTextMesh inGameTm;

	void Awake() {
        PersistenceData.UnLockedLevel(1);
		instance = this;	
	}

	public void ViewChange(ViewNames fromView,ViewNames toView) {
        // The target view is turned on before the source view is turned off.
        ViewObjs[(int)toView].SetActive(true);
        ViewObjs[(int)fromView].SetActive(false);
	}

	/// <summary>
	/// Opens the view.
	/// </summary>
	/// <param name="openViewName">Open view name.</param>
	public void OpenView(ViewNames openViewName) {
		ViewObjs [(int)openViewName].SetActive (true);
	}

	/// <summary>
	/// Closes the view.
	/// </summary>
	/// <param name="closeViewName">Close view name.</param>
	public void CloseView(ViewNames closeViewName) {
		ViewObjs [(int)closeViewName].SetActive (false);
	}

	public void RefreshAllTM() {
        inGameTm.text = PersistenceData.NumberOfKey.ToString();
	}

	IEnumerator Start() {
		yield return null;
		OpenView (ViewNames.EnterGame);
	}
}
