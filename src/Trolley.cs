/*
 * Handles crashes for a trolley attached to a shopper. Start checks whether the owner has a
 * PlayerController, which decides the volume and what a crash does. Collide plays the crash sound,
 * turns the trolley into a loose physics body and hides its parts. It schedules the load for
 * removal after 8 seconds, tells the camera or AIManager, and replaces the owner with a ragdoll.
 * For 12 physics steps after that, the loose items get random upward pushes.
 */
using UnityEngine;

public class Trolley : MonoBehaviour {
	
	public AudioClip collideAudio;
	public GameObject ragdoll;
	public GameObject[] components;
	public Transform spawn;
	
	private Rigidbody[] stock;
	
	private bool colliding, collided;
	private GameObject parent;
	private int collideFramesRemaining = 12;
	private GameCamera cam; //hack - so the player can die
	
	private void Start () {
		parent = transform.parent.gameObject;
		if (parent.GetComponent<PlayerController>()) {
			cam = Camera.main.GetComponent<GameCamera>();
		}
		if (audio) {
			audio.volume = GameAudio.GetSfxVol()/4;
			if (!cam) {
				audio.volume = GameAudio.GetSfxVol()/8;
			}
		}
	}
	
	public void Collide () {
		// Both trolleys call Collide on each other, and TrolleyCollisions can call it too, so this
		// guard keeps each crash to a single run.
		if (collided) {
			return;
		}
		audio.volume = GameAudio.GetSfxVol();
		audio.clip = collideAudio;
		audio.loop = false;
		audio.Play();
		collided = true;
		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		collider.isTrigger = false;
		foreach (GameObject c in components) {
			c.SetActive(false);
		}
		stock = new Rigidbody[spawn.childCount];
		int i = 0;
		// colliding is set only inside this loop, so an empty trolley gets no pushes.
		foreach (Transform item in spawn) {
			stock[i] = item.rigidbody;
			i++;
			Destroy(item.gameObject, 8);
			colliding = true;
		}
		if (cam) {
			cam.Die(parent.transform.position);
		} else {
			GameObject.FindGameObjectWithTag("AIManager").GetComponent<AIManager>().ReportDeath();
		}
		transform.parent = null;
		Instantiate(ragdoll, parent.transform.position, parent.transform.rotation);
		Destroy(parent);
	}
	
	private void OnTriggerEnter (Collider c) {
		if (c.tag == "Trolley") {
			Collide();
			c.GetComponent<Trolley>().Collide();
		}
		// Only the player's trolley, the one with a camera, ends the round at a checkout.
		if (c.tag == "Checkout" && cam) {
			cam.End();
		}
	}
	
	private void FixedUpdate () {
		if (colliding && collideFramesRemaining > 0) { //add some force to the spawn children - make bewm
			collideFramesRemaining--;
			foreach (Rigidbody item in stock) {
				if (item) {
					// The integer Random.Range(1,3) gives 1 or 2, so the lift is 1500 or 3000,
					// with up to 300 sideways.
					item.AddForce(new Vector3(Random.Range(-0.2f,0.2f),Random.Range(1,3), Random.Range(-0.2f,0.2f)) * 1500);
				}
			}
		}
	}
}
