/*
 * Rod that swings 45 degrees and back when something enters its trigger, at most once every 0.5
 * seconds. During the 0.2-second swing out, any body touching it is launched upward at 10 units
 * per second with its sideways speed scaled by 1.2.
 */
using UnityEngine;
using System.Collections;

public class Wave_Rod : MonoBehaviour {
	float _delaytime;
	bool isForce;

	void Start() {
		_delaytime = Time.time;
	}
	
	void OnMouseEnter() {
	}
	
    IEnumerator WavRod() {
		// The rod waits one frame before pushing.
		yield return 0;
		isForce = true;
		iTween.RotateAdd(gameObject, new Vector3(0, 0, 45), 0.2f);
		yield return new WaitForSeconds (0.2f);
		isForce = false;
		iTween.RotateAdd(gameObject, new Vector3(0, 0, -45), 0.2f);
    }

    //在这个顶杆被碰撞到的时候出发一个力
    void OnTriggerEnter()
    {
		if (Time.time > _delaytime) {
			StartCoroutine ("WavRod");
				_delaytime = Time.time + 0.5f;		
		}
	}

    ///如果这个顶杆与物体发生碰撞
    void OnCollisionStay(Collision collision)
    {
		if (isForce) {
			float xNum = collision.rigidbody.velocity.x;
			// Stay runs every physics step while isForce is on, so the boost repeats. Worked case:
			// an x speed of -3 becomes -3.6, then -4.32, then -5.184 over three steps, each with y
			// set to 10.
			Vector3 vect = new Vector3 (1.2f * xNum, 10, 0);	
			collision.rigidbody.velocity = vect;
		}
	}

    void OnCollisionEnter(Collision collision)
    {
		if (isForce) {
			float xNum = collision.rigidbody.velocity.x;
			Vector3 vect = new Vector3 (1.2f*xNum, 10, 0);	
			collision.rigidbody.velocity = vect;
		}
	}
}
