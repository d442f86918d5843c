/*
 * Stocks both sides of an aisle at start. For each side, FillAisle walks right along x from a
 * start marker. It picks a random prefab from the StockManager category for that aisle number and
 * centres each item by half its collider width, with stockSpacing gaps. It stops when the next
 * item would pass the end marker, then reports the finished side to the StockManager.
 */
using UnityEngine;

public class Aisle : MonoBehaviour {
	
	public int aisleNoL, aisleNoR;
	public Transform left01, left02, right01, right02;
	private StockManager stock;
	private float stockSpacing = 0.25f;
	
	private void Start () {
		stock = GameObject.FindGameObjectWithTag("Manager").GetComponent<StockManager>();
		FillAisle(aisleNoL, left01.localPosition, left02.localPosition, Vector3.up * 90);
		FillAisle(aisleNoR, right01.localPosition, right02.localPosition, Vector3.up * 270);
	}
	
	private void FillAisle (int aisleNo, Vector3 aisleStart, Vector3 aisleEnd, Vector3 rot) {
		Vector3 pos = aisleStart;
		bool cont = true;
		int safeCounter = 0;
		while (cont) {
			safeCounter++;
			// Caps each side at 200 attempts so the loop always ends.
			if (safeCounter > 200) {
				break;
			}
			Transform stck = null;
			switch (aisleNo) {
			case 1:
				stck = stock.GetRandomCooking();
				break;
			case 2:
				stck = stock.GetRandomElectronics();
				break;
			case 3:
				stck = stock.GetRandomFood();
				break;
			case 4:
				stck = stock.GetRandomToys();
				break;
			case 5:
				stck = stock.GetRandomDecorations();
				break;
			}
			// An aisle number outside 1-5 leaves stck null, which ends the side with nothing
			// placed.
			if (!stck) {
				break;
			}
			float size = stck.GetComponent<BoxCollider>().size.x;
			
			pos += Vector3.right * size/2;
			// Example: start x 0, size 1, spacing 0.25. The first centre is 0.5 and the next item
			// starts from 1.25. Placement stops once a centre would reach end x minus 0.75.
			if (pos.x >= aisleEnd.x - stockSpacing - size/2) {
				cont = false;
				break;
			}
			// Only items actually placed are counted toward the totals used to build the shopping
			// list.
			stock.AddItem(stck);
			Transform item = Instantiate(stck, transform.TransformPoint(pos), Quaternion.Euler(rot)) as Transform;
			item.parent = transform;
			pos += Vector3.right * (stockSpacing + size/2);
		}
		stock.AisleFinished();
	}
}
