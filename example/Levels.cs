/*
 * Builds the scene objects of the menu, shopping and end levels. Register stores each builder in
 * Engine.levels under its level name, and Application.LoadLevel later runs the named one at the
 * end of a frame, so Register has to run before any level loads. Most objects come from four small
 * helpers, each of which makes a named object or adds one configured component. The builders then
 * point the game scripts' fields at the objects they have just made. Objects flagged as prefabs
 * stay out of the running level, with all their children, until Object.Instantiate copies them.
 */
using System.Linq;
using UnityEngine;

// The host's part: the three levels, laid out with blank placeholder objects where the scripts'
// numbers expect them.
public static class Levels {
	
	public static void Register () {
		Engine.levels["Menu"] = Menu;
		Engine.levels["Shopping"] = Shopping;
		Engine.levels["EndGame"] = EndGame;
	}
	
	/// <summary>
	/// The parent is set before the position so that pos is local to the parent: the parent setter
	/// keeps the new object's world position at the origin, and the next line then overwrites the
	/// local position. For example, a trolley at local (0, 0, 1.2) under a player at (0, 0, -5)
	/// lands at world (0, 0, -3.8), and a bumper at local (0, 0, 0.8) under that trolley lands at
	/// (0, 0, -3.0).
	/// </summary>
	static GameObject Make (string name, Vector3 pos, Transform parent = null, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = pos;
		return g;
	}
	
	static TextMesh Text (string name, string text, Vector3 pos, Transform parent = null) {
		TextMesh t = Make(name, pos, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	
	static AudioSource Sound (GameObject g, string clip, bool loop = false) {
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = clip == null ? null : new AudioClip(clip);
		a.loop = loop;
		return a;
	}
	
	/// <summary>
	/// The engine only pairs up overlapping colliders when at least one of the two is a trigger, so
	/// this flag decides which boxes send trigger messages.
	/// </summary>
	static BoxCollider Box (GameObject g, Vector3 size, bool trigger = false) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}
	
	static void Menu () {
		GameObject gui = Make("GUI", Vector3.zero, null, "GUI");
		Sound(gui, "menu music", true).Play();
		UIManager ui = gui.AddComponent<UIManager>();
		ui.title = Text("Title", "SUPERMARKET", new Vector3(0, 3, 0)).transform;
		ui.titleTarget = new Vector3(0, 6, 0);
		ui.about = Text("About text", "Shop your list against the clock. Mind the other trolleys.", new Vector3(-20, 6.67f, 0)).transform;
		ui.about.gameObject.SetActive(false);
		// Hiding the panel also hides the two volume texts and the twelve option buttons made
		// under it, because activeInHierarchy follows the parent.
		ui.options = Make("OptionsPanel", new Vector3(6, 0, 0)).transform;
		ui.options.gameObject.SetActive(false);
		ui.musicValue = Text("Music volume", "", new Vector3(2, 3, 0), ui.options);
		ui.sfxValue = Text("Sfx volume", "", new Vector3(2, 2, 0), ui.options);
		string[] main = { "Play", "About", "Options", "Quit" };
		string[] options = { "music minus", "music plus", "sfx minus", "sfx plus", "960x540", "1280x720", "1920x1080", "fullscreen", "Quality 1", "Quality 2", "Quality 3", "Quality 4" };
		// Each label is both the shown text and the Button's input, which Program's mouse command
		// matches. The buttons stack one unit apart downwards, so Quit sits at y = -3, and the
		// last option button sits at local y = -11, which is world (6, -11, 0).
		for (int i = 0; i < main.Length; i++) MenuButton(main[i], new Vector3(0, -i, 0), null);
		for (int i = 0; i < options.Length; i++) MenuButton(options[i], new Vector3(0, -i, 0), ui.options);
		
		GameObject start = Make("TrolleyStart", new Vector3(-15, 0, 5)), end = Make("TrolleyEnd", new Vector3(15, 0, 5));
		GameObject trolley = Make("MenuTrolley", start.transform.position);
		trolley.AddComponent<NavMeshAgent>();
		MenuAI ai = trolley.AddComponent<MenuAI>();
		ai.initialPos = start.transform;
		ai.target = end.transform;
		ai.audioSource = Sound(trolley, "trolley", true);
	}
	
	static void MenuButton (string input, Vector3 pos, Transform parent) {
		TextMesh t = Text(input, input, pos, parent);
		Box(t.gameObject, new Vector3(2, 1, 0.1f));
		// Program reads a text's colour from its Renderer's material when it has one, so these
		// buttons report that colour rather than TextMesh.color.
		t.gameObject.AddComponent<Renderer>();
		Button b = t.gameObject.AddComponent<Button>();
		b.input = input;
		b.mouseOverCol = new Color(1, 0.8f, 0);
	}
	
	static void Shopping () {
		// The GUI and the player come before the aisles: the list is handed to them once the last
		// aisle side is filled.
		GameObject gui = Make("GUI", Vector3.zero, null, "GUI");
		MessageCentre msg = gui.AddComponent<MessageCentre>();
		msg.timer = Text("Timer", "00:00", new Vector3(0, 5, 0), gui.transform);
		msg.listTitle = Text("List title", "Shopping list", new Vector3(-6, 5, 0), gui.transform);
		msg.itemInfoMesh = Text("Item info", "", new Vector3(0, -4, 0), gui.transform);
		msg.deathMessage = Text("Death message", "You crashed!", Vector3.zero, gui.transform);
		msg.deathMessage.color = Color.clear;
		msg.deathInstructions = Text("Death instructions", "Spacebar to try again", new Vector3(0, -1, 0), gui.transform).gameObject;
		msg.deathInstructions.SetActive(false);
		// There are six list lines one unit apart under the title: i = 1 gives y = 4 and i = 6
		// gives y = -1, all at x = -6.
		msg.shoppingList = Enumerable.Range(1, 6).Select(i => Text("List " + i, "", new Vector3(-6, 5 - i, 0), gui.transform)).ToArray();
		msg.gameMusic = Make("Game music", Vector3.zero, null, "Music");
		Sound(msg.gameMusic, "game music", true).Play();
		
		// The player's trolley and every shopper trolley share this one inactive ragdoll.
		// Instantiate does not remap it, because it lies outside the copied shopper.
		GameObject ragdoll = new GameObject("Ragdoll") { prefab = true };
		GameObject player = Make("Player", new Vector3(0, 0, -5), null, "Player");
		Box(player, new Vector3(1, 2, 1));
		Sound(player, null);
		Player p = player.AddComponent<Player>();
		p.buyAudio = new AudioClip("buy");
		p.listTickAudio = new AudioClip("tick");
		player.AddComponent<PlayerController>();
		p.spawn = TrolleyOn(player, ragdoll);
		GameObject bumper = Make("Bumper", new Vector3(0, 0, 0.8f), p.spawn.transform.parent);
		Box(bumper, new Vector3(1, 1, 0.2f));
		bumper.AddComponent<TrolleyCollisions>().tag = "Wall";
		GameObject cam = Make("Camera", new Vector3(0, 4, -5), player.transform, "MainCamera");
		cam.AddComponent<Camera>();
		Sound(cam, null);
		cam.AddComponent<GameCamera>().crash = new AudioClip("crash");
		
		StockManager stock = Make("Manager", Vector3.zero, null, "Manager").AddComponent<StockManager>();
		stock.cooking = new[] { Holder("Saucepan", 12, 1.2f, 4), Holder("Whisk", 3, 0.6f, 6) };
		stock.electronics = new[] { Holder("Radio", 25, 1, 3), Holder("Headphones", 40, 0.8f, 2) };
		stock.foodAndDrink = new[] { Holder("Apples", 2, 0.8f, 8), Holder("Cola", 1.5f, 0.6f, 10) };
		stock.toys = new[] { Holder("Teddy bear", 8, 1, 5), Holder("Yo-yo", 2, 0.6f, 7) };
		stock.decorations = new[] { Holder("Candles", 5, 0.8f, 6), Holder("Tinsel", 3, 1, 4) };
		// Four aisles along z, turned so that their stock runs from their 01 to their 02 markers.
		int[] aisleX = { -12, -4, 4, 12 }, sideL = { 1, 3, 5, 2 }, sideR = { 2, 4, 1, 3 };
		for (int i = 0; i < 4; i++) {
			GameObject a = Make("Aisle " + (i + 1), new Vector3(aisleX[i], 0, 0));
			a.transform.rotation = Quaternion.Euler(Vector3.up * 90);
			Aisle aisle = a.AddComponent<Aisle>();
			aisle.aisleNoL = sideL[i];
			aisle.aisleNoR = sideR[i];
			// The 90-degree yaw turns local x into world -z. For the first aisle at x = -12, Left
			// 01 at local (-8, 0, 0.75) lands at world (-11.25, 0, 8) and Left 02 at (-11.25, 0,
			// -8), while the right markers sit at x = -12.75.
			aisle.left01 = Make("Left 01", new Vector3(-8, 0, 0.75f), a.transform).transform;
			aisle.left02 = Make("Left 02", new Vector3(8, 0, 0.75f), a.transform).transform;
			aisle.right01 = Make("Right 01", new Vector3(-8, 0, -0.75f), a.transform).transform;
			aisle.right02 = Make("Right 02", new Vector3(8, 0, -0.75f), a.transform).transform;
		}
		
		Box(Make("Checkout", new Vector3(0, 0, -12), null, "Checkout"), new Vector3(4, 2, 1), true);
		Box(Make("Junk net", new Vector3(22, 0, 0)), new Vector3(2, 4, 60), true).gameObject.AddComponent<JunkNet>();
		Box(Make("Wall", new Vector3(-22, 0, 0), null, "Wall"), new Vector3(2, 4, 60), true);
		
		// A prefab keeps the shopper and its trolley out of the level. Each Instantiate copy gets
		// its own trolley, and the copy's AI spawn field is remapped to that copy's basket.
		GameObject shopper = new GameObject("AI") { prefab = true };
		Box(shopper, new Vector3(1, 2, 1));
		shopper.AddComponent<NavMeshAgent>();
		shopper.AddComponent<AI>().spawn = TrolleyOn(shopper, ragdoll);
		AIManager ais = Make("AIManager", Vector3.zero, null, "AIManager").AddComponent<AIManager>();
		ais.AI = shopper;
		// 1 << 8 = 256, the bit for the layer that TrolleyOn gives each trolley.
		ais.trolleyMask = 1 << Trolleys;
		ais.xTargets = new[] { -16, -8, 0, 8, 16 }.Select(x => Make("Target", new Vector3(x, 0, 0)).transform).ToArray();
		// A few shoppers from the start; AIManager only replaces dead ones.
		foreach (int x in new[] { -16, 8, 16 }) Object.Instantiate(shopper, new Vector3(x, 0, 12), Quaternion.identity);
	}
	
	public const int Trolleys = 8;
	
	// A trolley in front of the shopper, with its basket (the spawn) and its frame.
	static BoxCollider TrolleyOn (GameObject shopper, GameObject ragdoll) {
		GameObject t = Make("Trolley", new Vector3(0, 0, 1.2f), shopper.transform, "Trolley");
		t.layer = Trolleys;
		Box(t, new Vector3(1, 1, 1.4f), true);
		// A kinematic body is not moved by velocity in the frame loop, so the trolley only follows
		// its shopper as a child.
		Rigidbody body = t.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		Sound(t, "trolley");
		Trolley trolley = t.AddComponent<Trolley>();
		trolley.collideAudio = new AudioClip("crash");
		trolley.ragdoll = ragdoll;
		trolley.components = new[] { Make("Frame", Vector3.zero, t.transform) };
		BoxCollider basket = Box(Make("Basket", new Vector3(0, 0.5f, 0), t.transform), new Vector3(0.8f, 0.5f, 1));
		trolley.spawn = basket.transform;
		return basket;
	}
	
	// A stock holder prefab with count items of that name.
	static Transform Holder (string name, float cost, float width, int count) {
		var g = new GameObject(name) { prefab = true, tag = "StockHolder" };
		Box(g, new Vector3(width, 2, width), true);
		Stock s = g.AddComponent<Stock>();
		s.itemName = name;
		s.cost = cost;
		// Items stack 0.2 apart upwards, so a count of 4 gives y = 0, 0.2, 0.4 and 0.6. Each item
		// is named like the holder and tagged Stock.
		for (int i = 0; i < count; i++) Make(name, new Vector3(0, 0.2f * i, 0), g.transform, "Stock");
		return g.transform;
	}
	
	static void EndGame () {
		EndGameManager end = Make("EndGame", Vector3.zero).AddComponent<EndGameManager>();
		end.endText = Text("End text", "", new Vector3(0, 3, 0));
		end.item = Make("Items", Vector3.zero).transform;
		// This makes three items one unit apart, at x = -1, 0 and 1.
		for (int i = 0; i < 3; i++) Make("Item", new Vector3(i - 1, 0, 0), end.item);
		end.guy = Make("Guy", new Vector3(0, 0, -3)).transform;
	}
}
