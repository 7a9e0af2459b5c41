/*
 * Alternates the SpriteRenderer between sprite1 and sprite2, one second each. The coroutine
 * restarts itself by name after each pair of waits, so the cycle never ends.
 */
using UnityEngine;
using System.Collections;

public class CandyPocket : MonoBehaviour {

	public Sprite sprite1;
	public Sprite sprite2;
	SpriteRenderer spriteRenderer;

	void Awake ()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();	
	}
	// Use this for initialization
	void Start () {
		StartCoroutine ("AnimatePocket");
	}

	IEnumerator AnimatePocket() {
		yield return new WaitForSeconds (1);
		spriteRenderer.sprite = sprite1;
		yield return new WaitForSeconds (1);
        spriteRenderer.sprite = sprite2;
		StartCoroutine ("AnimatePocket");
	}
}
