using UnityEngine;

public class BallControl : MonoBehaviour {

    public static Vector3 ballPosion;
	tk2dSprite[] white;

	// Use this for initialization
	void Start () {
        // The order of child sprites decides which one is used below.
		white = gameObject.GetComponentsInChildren<tk2dSprite> ();
        // Reparents the third child sprite to the ball's parent, so it no longer follows the ball.
        white[2].transform.parent = this.transform.parent;
		ballPosion = new Vector3 (1.9f, 8.4f, 0);
        if (PersistenceData.isUnLockedCandys)
        {
            // Picks a sprite from candy1 to candy4; the upper bound is exclusive.
            int idx = Random.Range(1, 5);
            white[0].SetSprite("candy" + idx.ToString());
            if (idx > 1)
            {
                white[0].scale = new Vector3(1.2f, 1.2f, 1);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		ballPosion = transform.localPosition;
	}
	void FixedUpdate ()
	{
		// Adds upward acceleration of 5 every physics step to counter part of gravity.
		rigidbody.AddForce (Vector3.up * 5, ForceMode.Acceleration);
	}
}
