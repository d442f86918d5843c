/*
 * Represents a shelf whose items are its children. Buy picks a random child and gives it a
 * BoxCollider and Rigidbody so it can fall.
 */
using UnityEngine;
using System.Collections;

public class Stock : MonoBehaviour {
	
	public string itemName;
	public float cost;
	
	private void Start () {
	
	}
	
	public Transform Buy () {
		Transform bought = transform.GetChild(Random.Range(0,transform.childCount));
		bought.gameObject.AddComponent<BoxCollider>();
		bought.gameObject.AddComponent<Rigidbody>();
		// The count is read before the caller re-parents the item, so 1 means this is the last
		// one. The end-of-frame delay lets the item be moved out before the shelf is destroyed.
		if (transform.childCount == 1) {
			StartCoroutine("Destroy");
		}
		return bought;
	}
	
	private IEnumerator Destroy () {
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	
	private void OnDrawGizmos () {
		Gizmos.color = new Color (1, 0.2f, 0.1f, 0.35f);
		Gizmos.DrawCube(transform.position + GetComponent<BoxCollider>().center, GetComponent<BoxCollider>().size);
	}
}
