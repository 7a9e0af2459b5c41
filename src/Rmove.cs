/*
 * Makes this object follow the mouse in the game plane. It shows a trail and turns on a box
 * collider during a swipe, which starts just after a press and ends at release or one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class Rmove : MonoBehaviour {
		
	
		float swipeEndTime;
		// Use this for initialization
		void Start ()
		{
			swipeEndTime = Time.time;
			GetComponent<TrailRenderer> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = false;
			
		}
		
		// Update is called once per frame
		void Update ()
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				pos.z = 0;
				transform.localPosition = pos;

			if (Input.GetMouseButtonDown (0)) {
				StartCoroutine (Draw_line ());
				swipeEndTime = Time.time + 1;
			}
			// The one-second limit is checked every frame, not only after a press, so the end time
			// keeps being pushed forward while idle.
			if (Input.GetMouseButtonUp (0) || Time.time > swipeEndTime) {	
						GetComponent<BoxCollider> ().enabled = false;
						GetComponent<TrailRenderer> ().enabled = false;
						swipeEndTime = Time.time + 1;
			}
		}
		
		IEnumerator Draw_line ()
		{ 
				// The short wait lets the object move to the press point before the trail and
				// collider switch on.
				yield return new WaitForSeconds (0.01f);
				GetComponent<BoxCollider> ().enabled = true;
				GetComponent<TrailRenderer> ().enabled = true;

		}

}
