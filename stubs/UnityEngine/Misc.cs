// A plain stand-in for the Unity engine, not the engine: time, input, levels, screen, sound and text as
// the game's scripts call them. Nothing is drawn or played: the host reads what was set and heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time => (float)Engine.now;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input {
		// Host side: the buttons down this frame, and the axes held.
		public static HashSet<string> down = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButtonDown (string button) => down.Contains(button);
		public static float GetAxis (string axis) => axes.GetValueOrDefault(axis);
	}

	public static class Application {
		public static string loadedLevelName;
		// Host side: set once Quit was called.
		public static bool quit;

		// The level is loaded at the end of the frame.
		public static void LoadLevel (string level) { Engine.load = level; }
		public static void Quit () { quit = true; }
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static bool lockCursor, fullScreen;
		public static int width = 1280, height = 720;
		// The desktop's.
		public static Resolution currentResolution = new Resolution { width = 2560, height = 1440 };

		public static void SetResolution (int w, int h, bool full) {
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class QualitySettings {
		static int level = 3;

		public static int GetQualityLevel () => level;
		public static void SetQualityLevel (int l) { level = l; }
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Component {
		// Host side: what was heard, as clip name and volume. A looping sound is not noted here: the
		// host reads isPlaying and volume.
		public static List<string> heard = new List<string>();
		public float volume = 1;
		public AudioClip clip;
		public bool loop, isPlaying;

		public void Play () {
			isPlaying = true;
			if (!loop) PlayOneShot(clip);
		}

		public void PlayOneShot (AudioClip c) { heard.Add($"{c?.name} {volume:0.00}"); }
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawCube (Vector3 center, Vector3 size) { }
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}
}
