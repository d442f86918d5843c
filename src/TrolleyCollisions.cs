/*
 * Forwards a hit from any collider whose tag equals the tag field to the parent's Trolley, but
 * only while a parent exists.
 */
using UnityEngine;

public class TrolleyCollisions : MonoBehaviour {
	
	public string tag;
	
	private void OnTriggerEnter (Collider c) {
		if (c.tag == tag && transform.parent) {
			transform.parent.GetComponent<Trolley>().Collide();
		}
	}
}
