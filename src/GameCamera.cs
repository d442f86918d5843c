/*
 * Handles the player's death view. Die detaches the camera and places it 10 up and 10 closer to
 * the origin on x and z. It looks at the crash and slowly eases back, and after two seconds Buy
 * reloads the Shopping scene. End passes a checkout on to Player.End.
 */
using UnityEngine;
using System.Collections;

public class GameCamera : MonoBehaviour {
	
	public AudioClip crash;
	
	private bool playerDead;
	private Vector3 targetPos;
	private MessageCentre gui;
	private bool canRespawn;
	
	private void Start () {
		gui = GameObject.FindGameObjectWithTag("GUI").GetComponent<MessageCentre>();
		audio.volume = GameAudio.GetSfxVol()/2;
	}
	
	public void Die (Vector3 pos) {
		playerDead = true;
		transform.parent = null;
		transform.position = new Vector3(pos.x - 10 * Mathf.Sign(pos.x), 10, pos.z - 10 * Mathf.Sign(pos.z));
		// Takes forward before LookAt turns the camera, so the pull-back follows the camera's
		// previous heading.
		targetPos = transform.position + transform.forward * -8;
		transform.LookAt(pos);
		gui.DeathMsg();
		StartCoroutine("AllowRespawning");
		audio.PlayOneShot(crash);
	}
	
	public void End () {
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().End();
	}

	private IEnumerator AllowRespawning () {
		yield return new WaitForSeconds(2f);
		canRespawn = true;
	}
	
	private void Update () {
		if (playerDead) {
			transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime);
			if (canRespawn && Input.GetButtonDown("Buy")) {
				// Destroys the music object kept across loads, so the old track does not carry
				// into the reloaded scene.
				gui.End();
				Application.LoadLevel("Shopping");
			}
		}
	}
}
