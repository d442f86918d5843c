/*
 * Drives a computer shopper. A NavMeshAgent wanders between targets chosen by the AIManager.
 * Touching a stock shelf buys one item at most every three seconds and drops it into the spawn
 * box.
 */
using UnityEngine;

public class AI : MonoBehaviour {
	
	public BoxCollider spawn;
	
	private NavMeshAgent path;
	private AIManager manager;
	private float lastBuyTime;
	private float timeBetweenPurchases = 3;
	
	private void Start () {
		path = GetComponent<NavMeshAgent>();
		manager = GameObject.FindGameObjectWithTag("AIManager").GetComponent<AIManager>();
	}
	
	private void Update () {
		// Asks for a new target once within one unit, so the shopper keeps roaming instead of
		// stopping.
		if (path.remainingDistance <= 1) {
			path.SetDestination(manager.GetTarget(transform.position));
		}
	}
	
	private void OnTriggerEnter (Collider c) {
		if (c.tag == "StockHolder" && Time.time - lastBuyTime > timeBetweenPurchases) {
			lastBuyTime = Time.time;
			Transform item = c.GetComponent<Stock>().Buy();
			item.parent = spawn.transform;
			item.localPosition = new Vector3 (
				Random.Range(spawn.center.x - spawn.size.x/2f, spawn.center.x + spawn.size.x/2f), 
				Random.Range(0, 0.3f), 
				Random.Range(spawn.center.z - spawn.size.z/2f, spawn.center.z + spawn.size.z/2f));
			
			// Sets a uniform scale of the item's x scale times 0.4, so an x scale of 1 gives 0.4
			// on every axis.
			item.localScale = item.localScale.x * Vector3.one * 0.4f;
		}
	}
}
