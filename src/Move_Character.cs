/*
 * Moves the object along x in repeating 10-second cycles. For the first 5 seconds it goes left at
 * 0.85 units per second, and after that it goes right at the same speed. Once the cycle end
 * passes, a new cycle starts, so each sweep covers about 4.25 units.
 */
using UnityEngine;
using System.Collections;

public class Move_Character : MonoBehaviour {

	float cycleEndTime;
	// Use this for initialization
	void Start () {
		cycleEndTime = Time.time + 10;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Time.time+5 < cycleEndTime) 
		{
			transform.Translate(-0.85f*Time.deltaTime,0,0);
		}
		else
		{
			transform.Translate(0.85f*Time.deltaTime,0,0);
			if(Time.time > cycleEndTime)
			{
				cycleEndTime = Time.time + 10;
			}
		}
	}


	IEnumerator Move_Left()
	{
		iTween.MoveTo(gameObject,new Vector3(-2.3f,-2.8f,0),7);
		yield return new WaitForSeconds(7f);
		StartCoroutine(Move_Right());
	}
	
	IEnumerator Move_Right()
	{
		iTween.MoveTo(gameObject,new Vector3(2.3f,-2.8f,0),7);
		yield return new WaitForSeconds(7f);
		StartCoroutine(Move_Left());
	}
}
