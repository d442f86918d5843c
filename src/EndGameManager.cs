/*
 * Runs the end screen. It slows time to a twentieth and writes the results held in Scores. Each
 * frame it drifts the item children and the figure. On Buy it removes the music object, restores
 * time scale and loads the Menu scene.
 */
using UnityEngine;

public class EndGameManager : MonoBehaviour {
	
	public TextMesh endText;
	public Transform item, guy;

	private Transform[] items;
	
	private void Start () {
		items = new Transform[item.childCount];
		int j = 0;
		foreach (Transform itm in item) {
			items[j] = itm;
			j++;
		}
		// The drift uses Time.deltaTime, so it is slowed too. The scale has to be set back to 1
		// before leaving, or the menu would run slowed.
		Time.timeScale = 0.05f;
		endText.text += "Shopping accomplished: " + Scores.listItemsBought + "/" + Scores.itemsOnList +
						"\nTime spent shopping: " + FormatTime(Scores.seconds) + 
						"\nMoney spent on stuff you didn't want: $" + Scores.extraCost +
						"\n\nSpacebar to return to menu";
	}
	
	private void Update () {
		foreach (Transform itm in items) {
			itm.Translate(new Vector3(-0.1f, 3f, -0.2f) * Time.deltaTime * 0.15f);
		}
		guy.Translate(guy.forward * Time.deltaTime * -0.2f);
		if (Input.GetButtonDown("Buy")) {
			Destroy(GameObject.FindGameObjectWithTag("Music"));
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
		}
	}
	
	/// <summary>
	/// Formats seconds as MM:SS, so 125.7 gives 02:05.
	/// </summary>
	public string FormatTime (float s) {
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
		return output + secs;
	}
}
