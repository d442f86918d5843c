/*
 * Supplies random stock prefabs per category and tallies what the aisles place. AddItem sums child
 * counts per prefab. Each finished aisle side calls AisleFinished. On the eighth and every later
 * call it draws a list of up to six distinct prefabs and passes it to the Player with their placed
 * quantities.
 */
using UnityEngine;
using System.Collections.Generic;

public class StockManager : MonoBehaviour {
	
	public Transform[] toys, electronics, foodAndDrink, decorations, cooking;
	public List<Transform> allStock = new List<Transform>();
	public List<int> allQuantities = new List<int>();
	
	private int aislesComplete;
	private string[] shoppingList;
	private int shoppingListLength = 6;
	/// <summary>
	/// Holds the indexes already drawn, so a prefab appears on the list at most once.
	/// </summary>
	private int[] usedNumbers = new int[6];
	
	private void Awake () {
		shoppingList = new string[shoppingListLength];
	}
	
	public Transform GetRandomToys () {
		return toys[Random.Range(0,toys.Length)];
	}
	
	public Transform GetRandomElectronics () {
		return electronics[Random.Range(0,electronics.Length)];
	}
	
	public Transform GetRandomFood () {
		return foodAndDrink[Random.Range(0,foodAndDrink.Length)];
	}
	
	public Transform GetRandomDecorations () {
		return decorations[Random.Range(0,decorations.Length)];
	}

	public Transform GetRandomCooking () {
		return cooking[Random.Range(0,cooking.Length)];
	}
	
	public void AddItem (Transform stock) {
		if (!allStock.Contains(stock)) {
			allStock.Add(stock);
			allQuantities.Add(stock.childCount);
		} else {
			// The quantity covers every placed copy, so two shelves of 5 give 10.
			allQuantities[allStock.IndexOf(stock)] += stock.childCount;
		}
	}
	
	public void AisleFinished () {
		aislesComplete++;
		int[] quantities = new int[shoppingListLength];
		// The list waits for eight finished sides; any later call draws a fresh one.
		if (aislesComplete >= 8) {
			// Cleared for each list built; -1 marks an empty slot, never a valid index.
			for (int i = 0; i < usedNumbers.Length; i++) {
				usedNumbers[i] = -1;
			}
			// With fewer stock entries than list lines, the rest of the list stays unset.
			for (int i = 0; i < shoppingListLength && i < allStock.Count; i++) {
				int random = Random.Range(0, allStock.Count);
				bool found = false;
				for (int j = 0; j < shoppingListLength; j++) {
					if (random == usedNumbers[j]) {
						found = true;
						break;
					}
				}
				if (found) {
					// A repeated index retries the same slot. Bounding i by allStock.Count
					// guarantees enough distinct indexes exist for this to end.
					i--;
					continue;
				}
				quantities[i] = allQuantities[random];
				usedNumbers[i] = random;
				shoppingList[i] = allStock[random].GetComponent<Stock>().itemName;
			}
			// Unfilled slots keep a quantity of 0, and Player's clamp turns those lines into zero
			// items.
			GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().SetShoppingList(shoppingList, quantities);
		}
	}
}
