/*
 * Each test loads a level with Load, drives it through Press or through mouse messages sent by
 * Click, advances frames or seconds through Engine, and then asserts on scene objects and static
 * settings. ShoppingTests reuses these helpers. Parallel runs are off because the tests share
 * static state: the objects that FindObjectsOfType searches, Input.down, AudioSource.heard,
 * Time.timeScale, and the Screen and Application flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The levels as the example lays them out, played through the stand-in one frame at a time.
public class MenuTests {
	
	// A fresh level, with nothing kept from the one before.
	internal static void Load (string level) {
		Levels.Register();
		// Every object left from an earlier test is destroyed, so later searches cannot find it.
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) Object.Destroy(t.gameObject);
		// A fixed seed makes the level's random choices repeat on every run.
		Random.seed = 1;
		Application.LoadLevel(level);
		Engine.Frame();
		// The last level's scripts may have run in that frame.
		Time.timeScale = 1;
		Engine.Frame();
		// Sounds made while loading are dropped, so audio asserts see only what the test caused.
		AudioSource.heard.Clear();
	}
	
	/// <summary>
	/// One throws when nothing of that type exists. Text returns null instead, which tests use to
	/// check that a text is gone.
	/// </summary>
	internal static T One<T> () => Object.FindObjectsOfType<T>().First();
	internal static TextMesh Text (string name) => Object.FindObjectsOfType<TextMesh>().FirstOrDefault(t => t.gameObject.name == name);
	
	internal static void Press (string button) {
		Input.down.Add(button);
		Engine.Frame();
	}
	
	/// <summary>
	/// Sends OnMouseDown by default, or OnMouseEnter or OnMouseExit when verb is "Enter" or "Exit",
	/// to the first button with that input, then runs a frame.
	/// </summary>
	static void Click (string input, string verb = "Down") {
		Object.FindObjectsOfType<Button>().First(b => b.input == input).gameObject.SendMessage("OnMouse" + verb);
		Engine.Frame();
	}
	
	[Fact]
	public void ButtonsTakeTheHoverColourAndGiveItBack () {
		Load("Menu");
		Renderer options = Object.FindObjectsOfType<Button>().First(b => b.input == "Options").renderer;
		Click("Options", "Enter");
		Assert.Equal(new Color(1, 0.8f, 0), options.material.color);
		Click("Options", "Exit");
		Assert.Equal(Color.white, options.material.color);
	}
	
	[Fact]
	public void PlayLoadsShopping () {
		Load("Menu");
		Click("Play");
		Assert.Equal("Shopping", Application.loadedLevelName);
	}
	
	[Fact]
	public void AboutAndOptionsSwapPanelsAndSlideTheTitle () {
		Load("Menu");
		UIManager ui = One<UIManager>();
		Click("Options");
		Engine.Run(1);
		Assert.True(ui.options.gameObject.activeSelf);
		Assert.False(ui.about.gameObject.activeSelf);
		Assert.Equal(ui.titleTarget.ToString(), ui.title.position.ToString());
		Assert.Equal("(-8.7, 6.7, 0.0)", ui.about.position.ToString());
		Click("About");
		Assert.True(ui.about.gameObject.activeSelf);
		Assert.False(ui.options.gameObject.activeSelf);
	}
	
	[Fact]
	public void QuitEndsTheProgram () {
		Load("Menu");
		Click("Quit");
		Assert.True(Application.quit);
		// The flag is static and would carry into later tests.
		Application.quit = false;
	}
	
	[Fact]
	public void ResolutionQualityAndFullScreenFollowTheButtons () {
		Load("Menu");
		Click("Options");
		Click("1920x1080");
		Assert.Equal(1080, Screen.height);
		Click("fullscreen");
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Click("fullscreen");
		Assert.False(Screen.fullScreen);
		for (int q = 1; q <= 4; q++) {
			Click("Quality " + q);
			Assert.Equal(q - 1, QualitySettings.GetQualityLevel());
		}
	}
	
	[Fact]
	public void VolumesStepWithinZeroToTenAndTheMusicFollows () {
		Load("Menu");
		Click("Options");
		// Twelve presses go past the top, so the text stays at 10, and music volume 10 gives an
		// AudioSource volume of 1.
		for (int i = 0; i < 12; i++) Click("music plus");
		Assert.Equal("10", Text("Music volume").text);
		Assert.Equal(1, One<UIManager>().audio.volume);
		for (int i = 0; i < 12; i++) Click("sfx minus");
		Assert.Equal("0", Text("Sfx volume").text);
		Click("sfx plus");
		Click("music minus");
		Assert.Equal("1", Text("Sfx volume").text);
		Assert.Equal("9", Text("Music volume").text);
		for (int i = 0; i < 6; i++) Click("sfx plus");
	}
	
	[Fact]
	public void TheMenuTrolleyWaitsDrivesFadesAndStartsOver () {
		Load("Menu");
		MenuAI ai = One<MenuAI>();
		// The sound is silent at 2.9 s and the agent is moving by 4.1 s. After up to 1000 more
		// frames it is within 0.5 of its goal and the sound is up. A second later the sound is
		// quieter, and four seconds after that x is negative.
		Engine.Run(2.9f);
		Assert.Equal(0, ai.audioSource.volume);
		Engine.Run(1.2f);
		Assert.True(ai.GetComponent<NavMeshAgent>().remainingDistance > 0);
		for (int i = 0; i < 1000 && ai.GetComponent<NavMeshAgent>().remainingDistance > 0.5f; i++) Engine.Frame();
		float loud = ai.audioSource.volume;
		Assert.True(loud > 0);
		Engine.Run(1);
		Assert.True(ai.audioSource.volume < loud);
		Engine.Run(4);
		Assert.True(ai.transform.position.x < 0);
	}
}
