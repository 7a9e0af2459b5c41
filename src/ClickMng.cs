using UnityEngine;
using System.Collections;
public class ClickMng : MonoBehaviour {
	private static tk2dUICamera tempCamera;
	// Use this for initialization
	IEnumerator Start () {
		// Waits one frame before looking up the main camera's tk2dUICamera.
		yield return null;
		tempCamera = Camera.main.GetComponent<tk2dUICamera>();
	}
	/// <summary>
	/// Disables the click.
	/// </summary>
	public static void DisableClick()
	{
		// Before the camera is found, both calls do nothing.
		if(tempCamera)
		{
			// Mask 0 matches no layer, so no clicks register.
			tempCamera.AssignRaycastLayerMask(0);
		}
	}
	/// <summary>
	/// Enables the click.
	/// </summary>
	public static void EnableClick()
	{
		if(tempCamera)
		{
			// Mask -1 has every bit set, so all layers respond.
			tempCamera.AssignRaycastLayerMask(-1);
		}
	}
	
}
