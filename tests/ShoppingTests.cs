/*
 * Tests the Shopping and EndGame levels with MenuTests' helpers. Visit moves the player onto a
 * holder and runs a frame so the level reacts. List reads the six "List n" texts, each shaped as
 * "name (bought/wanted)". Totals are read from the static Scores after Player.End, or set with
 * Scores.SetScores before EndGame loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

public class ShoppingTests {
	
	static Player Player => One<Player>();
	static string[] List => Enumerable.Range(1, 6).Select(i => Text("List " + i).text).ToArray();
	
	// Puts the player on a holder of that item, or of any.
	static Stock Visit (string item = null) {
		// With no item given, the first holder found is used. First throws if no holder carries
		// that name.
		Stock s = Object.FindObjectsOfType<Stock>().First(h => item == null || h.itemName == item);
		Player.transform.position = s.transform.position;
		Engine.Frame();
		return s;
	}
	
	[Fact]
	public void AislesFillBothSidesWithTheirCategoryAndTheStockIsTallied () {
		Load("Shopping");
		StockManager m = One<StockManager>();
		// Index 0 is a placeholder, so aisle numbers index the category arrays directly.
		Transform[][] categories = { null, m.cooking, m.electronics, m.foodAndDrink, m.toys, m.decorations };
		var sides = new System.Collections.Generic.HashSet<(Aisle, bool)>();
		foreach (Aisle a in Object.FindObjectsOfType<Aisle>()) {
			foreach (Stock s in a.transform.Cast<Transform>().Select(h => h.GetComponent<Stock>()).Where(s => s)) {
				bool left = s.transform.localPosition.z > 0;
				sides.Add((a, left));
				Assert.Contains(categories[left ? a.aisleNoL : a.aisleNoR], c => c.gameObject.name == s.itemName);
				// The holder's far edge, its x plus half its box width, must sit more than 0.25
				// short of that side's left02 or right02 marker.
				Assert.True(s.transform.localPosition.x + s.GetComponent<BoxCollider>().size.x / 2 < (left ? a.left02 : a.right02).localPosition.x - 0.25f);
			}
		}
		Assert.Equal(8, sides.Count);
		// Each child of a holder is one unit, so the units in the scene must equal the tallied
		// quantities.
		Assert.Equal(Object.FindObjectsOfType<Stock>().Sum(s => s.transform.childCount), m.allQuantities.Sum());
	}
	
	[Fact]
	public void TheListHoldsSixDifferentItemsWantedAtMostAsStockedAndIsBuiltOnce () {
		Load("Shopping");
		StockManager m = One<StockManager>();
		int wanted = 0;
		foreach (string line in List) {
			// For "X (0/3)", splitting on " (0/" leaves "X", and splitting on '/' leaves "3)",
			// which is trimmed to 3.
			string name = line.Split(" (0/")[0];
			int n = int.Parse(line.Split('/')[1].TrimEnd(')'));
			Assert.InRange(n, 1, 10);
			Assert.True(n <= m.allQuantities[m.allStock.FindIndex(s => s.gameObject.name == name)]);
			wanted += n;
		}
		Assert.Equal(6, List.Select(l => l.Split(" (")[0]).Distinct().Count());
		Player.End();
		Assert.Equal(wanted, Scores.itemsOnList);
		// Built again with six stock entries, twice, then with three: no hang.
		foreach (int n in new[] { 6, 6, 3 }) {
			m.allStock.RemoveRange(n, m.allStock.Count - n);
			// Wait returns false after five seconds, which fails the assert instead of blocking
			// the run.
			Assert.True(System.Threading.Tasks.Task.Run(m.AisleFinished).Wait(5000));
		}
	}
	
	[Fact]
	public void TheTimerShowsMinutesAndSeconds () {
		Load("Shopping");
		Engine.Run(2);
		Assert.Equal("00:02", Text("Timer").text);
		One<MessageCentre>().SetTimer(125.7f);
		// 125.7 s shows as two minutes and five seconds, with the fraction dropped.
		Assert.Equal("02:05", Text("Timer").text);
	}
	
	[Fact]
	public void AHolderShowsItsNameAndPriceUntilLeft () {
		Load("Shopping");
		Stock s = Visit();
		Assert.Equal("space to buy \n" + s.itemName + " - $" + s.cost, Text("Item info").text);
		Player.transform.position = new Vector3(0, 0, -5);
		Engine.Frame();
		Assert.Equal("", Text("Item info").text);
	}
	
	[Fact]
	public void BuyingMovesTheListOnAndAnythingElseIsWaste () {
		Load("Shopping");
		string name = List[0].Split(" (")[0];
		int n = int.Parse(List[0].Split('/')[1].TrimEnd(')'));
		for (int k = 1; k <= n; k++) {
			Visit(name);
			Press("Buy");
			Assert.Equal($"{name} ({k}/{n})", List[0]);
		}
		Assert.Equal(new Color(0, 0.6f, 0, 0.6f), Text("List 1").color);
		Assert.StartsWith("tick", AudioSource.heard.Last());
		float waste = Visit(name).cost;
		Press("Buy");
		// The holder's item is on no list line. Buying all its units adds each unit's cost to
		// waste and destroys the holder.
		Stock other = Visit(Object.FindObjectsOfType<Stock>().First(s => !List.Any(l => l.StartsWith(s.itemName + " ("))).itemName);
		waste += other.cost * other.transform.childCount;
		for (int i = other.transform.childCount; i > 0; i--) Press("Buy");
		Assert.StartsWith("buy", AudioSource.heard.Last());
		Assert.False(other);
		Player.End();
		Assert.Equal(waste, Scores.extraCost);
		Assert.Equal(n, Scores.listItemsBought);
	}
	
	[Fact]
	public void TheAxesDriveThePlayerWithTheCursorLocked () {
		Load("Shopping");
		Assert.True(Screen.lockCursor);
		Input.axes["Vertical"] = 1;
		Engine.Run(0.5f);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1;
		Engine.Run(1);
		Input.axes["Horizontal"] = 0;
		// Vertical for 0.5 s and then Horizontal for 1 s must end at z -2, facing +x.
		Assert.Equal("(0.0, 0.0, -2.0)", Player.transform.position.ToString());
		Assert.Equal(1, Player.transform.forward.x, 3);
	}
	
	[Fact]
	public void TheCheckoutKeepsTheScoresAndTheMusicPlaysOn () {
		Load("Shopping");
		GameObject music = GameObject.FindGameObjectWithTag("Music");
		Assert.True(music.audio.isPlaying);
		Assert.Equal(GameAudio.GetMusicVol(), music.audio.volume);
		Engine.Run(1);
		// Reaching z -13 loads EndGame. Scores.seconds must then be about the one second run, and
		// the tagged music object survives the load.
		Player.transform.position = new Vector3(0, 0, -13);
		Engine.Frame();
		Assert.Equal("EndGame", Application.loadedLevelName);
		Assert.InRange(Scores.seconds, 1, 1.1f);
		Assert.True(music);
	}
	
	[Fact]
	public void TheEndScreenShowsTheScoresInSlowMotionUntilBuy () {
		// Scores are set before loading, so the end text reads 3/10, 02:05 and $4.5.
		Scores.SetScores(125.7f, 3, 10, 4.5f);
		Load("EndGame");
		// This object is made after the load, so the Buy press back to Menu must destroy it. That
		// press also returns timeScale from 0.05 to 1.
		var music = new GameObject("Game music") { tag = "Music" };
		EndGameManager end = One<EndGameManager>();
		Assert.Equal("Shopping accomplished: 3/10\nTime spent shopping: 02:05\nMoney spent on stuff you didn't want: $4.5\n\nSpacebar to return to menu", end.endText.text);
		Assert.Equal(0.05f, Time.timeScale);
		Engine.Run(1);
		Assert.True(end.item.GetChild(0).position.y > 0);
		Assert.True(end.guy.position.z < -3);
		Press("Buy");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(music);
	}
	
	[Fact]
	public void ShoppersHeadForADistantAisleAndBuyEveryThreeSeconds () {
		Load("Shopping");
		// GetTarget is random, so it is sampled twenty times. From the origin its x is never 0.
		for (int i = 0; i < 20; i++) Assert.NotEqual(0, One<AIManager>().GetTarget(Vector3.zero).x);
		AI ai = One<AI>();
		ai.GetComponent<NavMeshAgent>().speed = 0;
		Stock[] holders = Object.FindObjectsOfType<Stock>();
		Engine.Run(3);
		// Two holders visited within one frame add a single item. Only after another three seconds
		// does a third holder add the second.
		foreach (int h in new[] { 0, 5 }) {
			ai.transform.position = holders[h].transform.position;
			Engine.Frame();
		}
		Assert.Equal(1, ai.spawn.transform.childCount);
		Engine.Run(3);
		ai.transform.position = holders[10].transform.position;
		Engine.Frame();
		Assert.Equal(2, ai.spawn.transform.childCount);
	}
	
	[Fact]
	public void ADeadShopperIsReplacedAwayFromTrolleys () {
		Load("Shopping");
		AIManager m = One<AIManager>();
		// With one x target left, the replacement's x is known, and the last assert checks it as
		// 16.
		m.xTargets = new[] { m.xTargets[4] };
		AI[] ais = Object.FindObjectsOfType<AI>();
		foreach (AI a in ais) a.GetComponent<NavMeshAgent>().speed = 0;
		ais[0].spawn.transform.parent.GetComponent<Trolley>().Collide();
		// While a shopper stands at (16, 0, 3), the dead one is not replaced. Once it moves to z
		// 20, a replacement appears.
		ais[1].transform.position = new Vector3(16, 0, 3);
		Engine.Run(1);
		Assert.Equal(2, Object.FindObjectsOfType<AI>().Length);
		ais[1].transform.position = new Vector3(16, 0, 20);
		Engine.Run(1);
		Assert.Equal(3, Object.FindObjectsOfType<AI>().Length);
		Assert.Equal(16, Object.FindObjectsOfType<AI>().Last().transform.position.x);
	}
	
	[Fact]
	public void TrolleysThatTouchBothCrashOnceAndThePlayerCanStartAgain () {
		Load("Shopping");
		Visit();
		Press("Buy");
		Transform item = Player.spawn.transform.GetChild(0), trolley = Player.spawn.transform.parent;
		AI ai = One<AI>();
		ai.GetComponent<NavMeshAgent>().speed = 0;
		// Shifts the shopper by the gap between the two trolleys so that they meet.
		ai.transform.position += trolley.position - ai.spawn.transform.parent.position;
		GameObject music = GameObject.FindGameObjectWithTag("Music");
		Engine.Frame();
		// One crash plays three crash sounds and detaches the trolley and the camera. It also
		// removes the shopper, the player and two HUD texts, and leaves two ragdolls.
		Assert.Equal(3, AudioSource.heard.Count(h => h.StartsWith("crash")));
		Assert.Null(trolley.parent);
		Assert.False(ai);
		Assert.Empty(Object.FindObjectsOfType<Player>());
		Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Ragdoll(Clone)"));
		Assert.Null(Camera.main.transform.parent);
		Assert.Null(Text("Item info"));
		Assert.Null(Text("List title"));
		int loads = Engine.loads;
		// Buy in the first seconds does not reload. The bought item rises and the death message
		// shows.
		Press("Buy");
		Engine.Run(2);
		Assert.True(item.position.y > 1);
		Assert.True(Text("Death message").color.a > 0);
		Assert.NotNull(Text("Death instructions"));
		Assert.Equal(loads, Engine.loads);
		// After eight seconds the item is gone, and Buy then reloads once and destroys the music
		// object.
		Engine.Run(6);
		Assert.False(item);
		Press("Buy");
		Assert.Equal(loads + 1, Engine.loads);
		Assert.False(music);
	}
	
	[Fact]
	public void ABumperCrashesItsTrolleyOnItsTag () {
		Load("Shopping");
		Player.transform.position = new Vector3(-20.6f, 0, -5);
		Engine.Frame();
		Assert.Empty(Object.FindObjectsOfType<Player>());
	}
	
	[Fact]
	public void StockInTheJunkNetIsRemoved () {
		Load("Shopping");
		Visit();
		Press("Buy");
		Transform item = Player.spawn.transform.GetChild(0);
		// At x 21 the junk net removes the carried item but leaves the player.
		Player.transform.position = new Vector3(21, 0, -5);
		Engine.Frame();
		Assert.False(item);
		Assert.True(Player);
	}
}
