/*
 * Destroys any object tagged Stock that enters this trigger.
 */
using UnityEngine;

public class JunkNet : MonoBehaviour {
	
	private void OnTriggerEnter (Collider c) {
		if (c.tag == "Stock") {
			Destroy(c.gameObject);
		}
	}
}
