/*
 * Runs the game as a text session: it loads the menu, then reads one command per line and turns it
 * into button messages, input or frames. Show compares a snapshot of texts, looping sounds,
 * positions and screen settings with the previous one, and prints only what changed or vanished,
 * plus sounds heard since.
 */
using System.Collections.Generic;
using UnityEngine;

// The start: plays the host's part. Reads one command a line and prints what changed on the screen.
public static class Program {
	
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	
	public static void Main (string[] args) {
		if (args.Length > 0) Random.seed = int.Parse(args[0]);
		Levels.Register();
		Application.LoadLevel("Menu");
		// The first frame runs the pending load at its end, building the menu and waking its
		// scripts. The second frame sends them Start, so Show sees the started menu.
		Engine.Frame();
		Engine.Frame();
		Show();
		string line;
		while (!Application.quit && (line = System.Console.ReadLine()) != null) {
			System.Console.WriteLine("> " + line);
			int loads = Engine.loads;
			// A limit of three keeps a button name that contains spaces, such as music minus,
			// whole in the last word.
			string[] w = line.Trim().Split(' ', 3);
			switch (w[0]) {
			case "mouse":
				foreach (Button b in Object.FindObjectsOfType<Button>()) {
					if (w.Length == 3 && b.input == w[2]) b.gameObject.SendMessage("OnMouse" + w[1]);
				}
				Engine.Frame();
				break;
			case "key":
				// A key stays down for one frame only, because each frame clears Input.down,
				// whereas an axis holds until it is set again.
				Input.down.Add(w[1]);
				Engine.Frame();
				break;
			case "axis":
				Input.axes[w[1]] = float.Parse(w[2]);
				break;
			case "wait":
				Engine.Run(float.Parse(w[1]));
				break;
			default:
				System.Console.WriteLine("commands: mouse Enter|Down|Exit <button>, key <button>, axis <name> <value>, wait <seconds>");
				continue;
			}
			// A new level shows once its scripts have started.
			if (loads != Engine.loads) Engine.Frame();
			Show();
		}
	}
	
	static void Show () {
		var now = new Dictionary<string, string> { ["level"] = Application.loadedLevelName };
		string white = Color.white.ToString();
		foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>()) {
			Renderer r = t.GetComponent<Renderer>();
			string colour = (r ? r.material.color : t.color).ToString();
			now["text " + t.gameObject.name] = t.text.Replace("\n", " / ") + (colour == white ? "" : " " + colour) + " at " + t.transform.position;
		}
		foreach (AudioSource a in Object.FindObjectsOfType<AudioSource>()) {
			if (a.isPlaying && a.loop) now["playing " + a.clip.name] = a.volume.ToString("0.00");
		}
		foreach (PlayerController p in Object.FindObjectsOfType<PlayerController>()) now["player"] = p.transform.position + " items " + p.GetComponent<Player>().spawn.transform.childCount;
		// Shoppers are keyed by instance id, because clones of the shopper share one name.
		foreach (AI a in Object.FindObjectsOfType<AI>()) now["shopper " + a.gameObject.GetInstanceID()] = a.transform.position + " items " + a.spawn.transform.childCount;
		now["resolution"] = Screen.width + "x" + Screen.height;
		now["full screen"] = Screen.fullScreen + "";
		now["quality"] = QualitySettings.GetQualityLevel() + "";
		now["cursor locked"] = Screen.lockCursor + "";
		foreach (var kv in now) {
			if (!shown.TryGetValue(kv.Key, out string old) || old != kv.Value) System.Console.WriteLine(kv.Key + ": " + kv.Value);
		}
		foreach (string key in shown.Keys) {
			if (!now.ContainsKey(key)) System.Console.WriteLine(key + ": gone");
		}
		foreach (string sound in AudioSource.heard) System.Console.WriteLine("heard: " + sound);
		AudioSource.heard.Clear();
		shown = now;
	}
}
