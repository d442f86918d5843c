using UnityEngine;

public class Scores : MonoBehaviour {
	
	/// <summary>
	/// Static so the values outlive loading the EndGame scene, which reads them.
	/// </summary>
	public static float seconds;
	public static int listItemsBought;
	public static int itemsOnList;
	public static float extraCost;
	/**
	 * time, itemsBought, totalItems (shopping List), amountSpent on stuff we didn't want
	 * 
	 */
	public static void SetScores (float secondsP, int listItemsBoughtP, int itemsOnListP, float extraCostP) {
		seconds = secondsP;
		listItemsBought = listItemsBoughtP;
		itemsOnList = itemsOnListP;
		extraCost = extraCostP;
	}
}
