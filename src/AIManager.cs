/*
 * Spawns computer shoppers and gives them wandering targets. Start finds the Player and runs
 * SpawnAI. Every half second, while aiToSpawn is positive and the player is inside the middle z
 * band, SpawnAI places a shopper on one of the x-target columns. aiToSpawn starts at zero and only
 * ReportDeath raises it, so each reported death allows one respawn.
 */
using UnityEngine;
using System.Collections;

public class AIManager : MonoBehaviour {
	
	public LayerMask trolleyMask;
	public GameObject AI;
	public Transform[] xTargets;
	public Transform[] zRange;
	
	private Transform player;
	private int aiToSpawn;
	
	private void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		StartCoroutine("SpawnAI");
	}
	
	public Vector3 GetTarget (Vector3 pos) {
		int ran = Random.Range(0,xTargets.Length);
		float xpos = xTargets[ran].position.x;
		// If the chosen column is within 8 units in x of the shopper, the next column is used
		// instead, wrapping around with the modulo.
		if (Mathf.Abs(pos.x - xpos) < 8) {
			xpos = xTargets[(ran + 1) % xTargets.Length].position.x;
		}
		return new Vector3 (xpos, 0, Random.Range(-25f,25f));
	}
	
	private IEnumerator SpawnAI () {
		while (true) {
			yield return new WaitForSeconds(0.5f);
			if (player && aiToSpawn > 0) {
				if (player.position.z > -22 && player.position.z < 22) {
					int ran = Random.Range(0, xTargets.Length);
					// A column within 16 of the player is shifted two along, so index 3 of 4
					// becomes 1. The 8-unit sphere test below then skips this tick if a trolley
					// already occupies the spot.
					if (Mathf.Abs(xTargets[ran].position.x - player.position.x) < 16) {
						ran += 2;
						ran %= xTargets.Length;
					}
					Vector3 potentialSpawn = new Vector3(xTargets[ran].position.x, 0, 0);
					if (Physics.OverlapSphere(potentialSpawn, 8, trolleyMask).Length == 0) {
						Instantiate(AI, potentialSpawn, Quaternion.identity);
						aiToSpawn--;
					}
				}
			}
		}
	}
	
	public void ReportDeath () {
		aiToSpawn++;
	}
}
