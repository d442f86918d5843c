/*
 * Tracks the player's shopping: time, list progress and money wasted. Entering a stock shelf
 * trigger remembers that shelf and shows its price. Pressing Buy takes an item into the trolley
 * spawn box and counts it against the list. StockManager supplies the list through
 * SetShoppingList. End stores the totals in Scores and loads the EndGame scene.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public AudioClip buyAudio, listTickAudio;
	public BoxCollider spawn;
	
	private MessageCentre msg;
	private Stock currentStock;
	private Collider currentCollider;
	
	private string[] shoppingList;
	private int[] quantityOfListItems;
	private int totalListItems;
	private int totalListItemsBought;
	private float moneyWasted;
	private float timer;
	
	private void Start () {
		msg = GameObject.FindGameObjectWithTag("GUI").GetComponent<MessageCentre>();
		// Clears the shared scores at scene start, so values from an earlier round are gone.
		Scores.SetScores(0, 0, 0, 0);
		audio.volume = GameAudio.GetSfxVol();
	}
	
	private void Update () {
		timer += Time.deltaTime;
		// The timer runs from scene start, including any time before the list arrives.
		msg.SetTimer(timer);

		//BUy item
		if (Input.GetButtonDown("Buy") && currentStock) {
			Transform item = currentStock.Buy();
			item.parent = spawn.transform;
			item.localPosition = new Vector3 (
				Random.Range(spawn.center.x - spawn.size.x/2f, spawn.center.x + spawn.size.x/2f), 
				Random.Range(0, 0.3f), 
				Random.Range(spawn.center.z - spawn.size.z/2f, spawn.center.z + spawn.size.z/2f));
			
			item.localScale = item.localScale.x * Vector3.one * 0.2f; //scale it down a bit
			
			//Check if we're buying something we need
			bool hasBought = false;
			bool foundInList = false;
			// Only the first matching list entry that still has quantity left is decremented.
			// Buying a name whose count is already zero adds its cost to moneyWasted.
			for (int i = 0; i < shoppingList.Length; i++) {
				if (currentStock.itemName == shoppingList[i]) {
					if (quantityOfListItems[i] > 0) {
						foundInList = true;
						totalListItemsBought++;
						quantityOfListItems[i]--;
						msg.SetShoppingList(shoppingList, quantityOfListItems);
						// The tick sound plays instead of the normal buy sound, but only on the
						// purchase that completes a line.
						if (quantityOfListItems[i] == 0) {
							audio.PlayOneShot(listTickAudio);
							hasBought = true;
						}
						break;
					}
				}
			}
			if (!foundInList) {
				moneyWasted += currentStock.cost;
			}
			if (!hasBought) {
				audio.PlayOneShot(buyAudio);
			}
		}
	}
	
	private void OnTriggerEnter (Collider c) {
		if (c.tag == "StockHolder") {
			currentStock = c.GetComponent<Stock>();
			currentCollider = c;
			msg.DisplayMessage(currentStock.itemName + " - $" + currentStock.cost);
		}
	}
	
	private void OnTriggerExit (Collider c) {
		// Leaving a shelf other than the one entered last keeps the newer shelf and its prompt
		// active.
		if (c.tag == "StockHolder" && c == currentCollider) {
			currentStock = null;
			msg.DisplayMessage(string.Empty);
		}
	}
	
	public void SetShoppingList (string[] list, int[] quantities) {
		shoppingList = list;
		quantityOfListItems = new int[list.Length];
		for (int i = 0; i < list.Length; i++) {
			// Each line asks for 1 to 10 items, because the integer Random.Range excludes 11. The
			// count is capped by the stock available, so a roll of 7 with 4 in stock gives 4.
			quantityOfListItems[i] = Mathf.Clamp(Random.Range(1,11), 0, quantities[i]);
			totalListItems += quantityOfListItems[i];
		}
		msg.SetShoppingList(shoppingList, quantityOfListItems);
	}
	
	public void End () {
		Scores.SetScores(timer, totalListItemsBought, totalListItems, moneyWasted);
		Application.LoadLevel("EndGame");
	}
}
