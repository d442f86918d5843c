/*
 * Drives the in-game text: the buy prompt, the shopping list with bought and needed counts, the
 * MM:SS timer and the death message. Start applies the music volume and keeps the music object
 * across scene loads until End destroys it. DeathMsg removes the prompt and list title. Two
 * seconds later the death text fades from clear to black over three seconds and the instructions
 * appear.
 */
using UnityEngine;
using System.Collections;

public class MessageCentre : MonoBehaviour {
	
	public TextMesh timer, deathMessage, listTitle, itemInfoMesh;
	public GameObject deathInstructions;
	public TextMesh[] shoppingList;
	public GameObject gameMusic;
	
	private int[] originalQuantities;
	private bool fadeInDeathMsg;
	private float fadeInPercent;
	
	private void Start () {
		gameMusic.audio.volume = GameAudio.GetMusicVol();
		DontDestroyOnLoad(gameMusic);
	}
	
	public void DisplayMessage (string message) {
		// An empty message clears the prompt too.
		itemInfoMesh.text = message == string.Empty ? message : "space to buy \n" + message;
	}
	
	public void SetShoppingList (string[] items, int[] quantityRemaining) {
		// The first call fixes the needed counts. Later calls show bought as original minus
		// remaining, so 5 needed with 2 left shows (3/5).
		if (originalQuantities == null) {
			originalQuantities = new int[quantityRemaining.Length];
			for (int i = 0; i < quantityRemaining.Length; i++) {
				originalQuantities[i] = quantityRemaining[i];
			}
		}
		// Relies on items, quantities and shoppingList entries lining up by index.
		for (int  i = 0; i < items.Length; i++) {
			shoppingList[i].text = items[i] + " (" + (originalQuantities[i]-quantityRemaining[i]) + "/" + originalQuantities[i] + ")";
			// A completed line turns translucent green and is never switched back.
			if (quantityRemaining[i] == 0) {
				shoppingList[i].color = new Color(0, 0.6f, 0, 0.6f);
			}
		}
	}
	
	public void DeathMsg () {
		Destroy(itemInfoMesh.gameObject);
		Destroy(listTitle.gameObject);
		Destroy(itemInfoMesh.gameObject);
		StartCoroutine("DisplayDeathText");
	}
	
	private void Update () {
		if (fadeInDeathMsg) {
			// Color.Lerp clamps above 1, so the text stays black after three seconds.
			fadeInPercent += Time.deltaTime/3;
			deathMessage.color = Color.Lerp(Color.clear, Color.black, fadeInPercent);
		}
	}
	
	private IEnumerator DisplayDeathText () {
		yield return new WaitForSeconds(2);
		fadeInDeathMsg = true;
		deathInstructions.SetActive(true);
	}
	
	/// <summary>
	/// Uses the same MM:SS layout as FormatTime on the end screen, so 65 seconds shows 01:05.
	/// </summary>
	public void SetTimer (float s) {
		int mins = (int)(s/60);
		int secs = (int)(s%60);
		string output = string.Empty;
		if (mins < 10) {
			output += "0";
		}
		output += mins + ":";
		if (secs < 10) {
			output += "0";
		}
		timer.text = output + secs;
	}
	
	public void End () {
		Destroy(gameMusic);
	}
}
