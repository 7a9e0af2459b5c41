using UnityEngine;
using System.Collections;
public class ClickMng : MonoBehaviour {
	private static tk2dUICamera uiCamera;
	// Use this for initialization
	IEnumerator Start () {
		// Waits one frame before looking up the main camera's tk2dUICamera.
		yield return null;
		uiCamera = Camera.main.GetComponent<tk2dUICamera>();
	}
	/// <summary>
	/// Disables the click.
	/// </summary>
	public static void DisableClick()
	{
		// Before the camera is found, both calls do nothing.
		if(uiCamera)
		{
			// Mask 0 matches no layer, so no clicks register.
			uiCamera.AssignRaycastLayerMask(0);
		}
	}
	/// <summary>
	/// Enables the click.
	/// </summary>
	public static void EnableClick()
	{
		if(uiCamera)
		{
			// Mask -1 has every bit set, so all layers respond.
			uiCamera.AssignRaycastLayerMask(-1);
		}
	}
	
}
