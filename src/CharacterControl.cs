/*
 * Animates the character from its distance to the ball, read from the static position that
 * BallControl shares. It opens its mouth within 2 units and stands beyond that. When the object
 * named Ball enters its trigger, it eats the ball and triggers game over.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour {

	tk2dSpriteAnimator character;
	bool canPlayDistanceAnimations;
	
	// Use this for initialization
	void Start () {
		character = GetComponent<tk2dSpriteAnimator> ();
		canPlayDistanceAnimations = true;
	}
	
	// Update is called once per frame
	void Update () {
		float distans = Mathf.Sqrt (Mathf.Pow((BallControl.ballPosion.x - transform.localPosition.x),2)
		                            + Mathf.Pow((BallControl.ballPosion.y - transform.localPosition.y),2));
		// At a distance of exactly 2, neither branch runs and the current animation keeps playing.
		if (distans < 2 && canPlayDistanceAnimations) {
			character.Play ("OpenMouth");
		}
		if (distans > 2 && canPlayDistanceAnimations) {
			character.Play ("Stand");
		}
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.name == "Ball") {
			SoundMng.Instance.Play (SoundMng.soundName.eat);
			// Turning this off stops Update from replacing Eat with Stand or OpenMouth.
			canPlayDistanceAnimations = false;
			character.Play ("Eat");
			Destroy(collider.gameObject, 0.1f);
			GameEventMng.TriggerGameOver ();
		}
	}

}
