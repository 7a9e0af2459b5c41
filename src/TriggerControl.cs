/*
 * Cuts a rope: when a _mouse-tagged collider enters, White's joint snaps and this piece is
 * removed.
 */
using UnityEngine;

public class TriggerControl : MonoBehaviour {

	public GameObject White;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "_mouse") {
			SoundMng.Instance.Play (SoundMng.soundName.cut_rop);
			White.GetComponent<FixedJoint>().breakForce = 0.00000001f;
			Destroy(gameObject, 0.05f);
		}	
	}
}
