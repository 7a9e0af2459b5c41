/*
 * Reload restarts play by loading the currently open scene again.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour {
	void Reload() {
		Application.LoadLevel(Application.loadedLevel);
	}
}
