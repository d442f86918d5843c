using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	public float speed = 6, turnSpeed = 90;
	
	private void Start () {
		// UIManager unlocks it again in the menu.
		Screen.lockCursor = true;
	}
	
	private void Update () {
		// Horizontal turns, Vertical pushes along the facing.
		transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime);
		transform.position += transform.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime;
	}
}
