// A plain stand-in for the Unity engine, not the engine: the frame loop, and the host-side calls that
// the example and the tests make (register levels, run frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Host side: the level builders that Application.LoadLevel runs, by level name.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> awake = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(GameObject, double)> destroys = new List<(GameObject, double)>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static string load;
		// Host side: how many levels were loaded.
		public static int loads;
		internal static double now;
		static long frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			long frame;
			double at;

			public bool Ready => Engine.frame >= frame && now + 1e-6 >= at;

			public bool Step () {
				if (!steps.MoveNext()) return false;
				frame = Engine.frame + (steps.Current is WaitForEndOfFrame ? 0 : 1);
				at = steps.Current is WaitForSeconds w ? now + w.seconds : 0;
				return true;
			}
		}

		// Finds a message by name on the script's own methods, as the engine does.
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m)) {
				messages[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Awake () {
			while (awake.Count > 0) {
				MonoBehaviour b = awake[0];
				awake.RemoveAt(0);
				if (b.gameObject.activeInHierarchy) Send(b, "Awake");
			}
		}

		// Host side: runs frames for that many seconds as a player waits, whatever the time scale.
		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / 0.02f) && !Application.quit; i++) Frame();
		}

		// Host side: one frame, 0.02 s scaled by Time.timeScale.
		public static void Frame () {
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			Awake();
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours) Send(b, "FixedUpdate");
			Triggers();
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic)) {
				r.transform.position += r.velocity * Time.deltaTime;
			}
			foreach (MonoBehaviour b in behaviours) Send(b, "Update");
			foreach (NavMeshAgent a in Object.FindObjectsOfType<NavMeshAgent>()) a.Move();
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.Ready && !r.Step()) routines.Remove(r);
			}
			foreach (var d in destroys.Where(d => d.Item2 <= now + 1e-6).ToArray()) {
				destroys.Remove(d);
				d.Item1.Kill();
			}
			Input.down.Clear();
			if (load != null) {
				foreach (GameObject g in scene.Where(g => !g.transform.parent && !g.kept).ToArray()) g.Kill();
				Application.loadedLevelName = load;
				load = null;
				loads++;
				levels[Application.loadedLevelName]();
				Awake();
			}
		}

		// A pair where one is a trigger sends OnTriggerEnter when it starts to overlap and
		// OnTriggerExit when it stops, to the scripts on both objects.
		static void Triggers () {
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			var boxes = colliders.Select(c => (c.min, c.max)).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Collider.Overlap(boxes[i], boxes[j])) now.Add((a, b));
				}
			}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray()) Trigger("OnTriggerEnter", a, b);
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToArray()) Trigger("OnTriggerExit", a, b);
			touching = now;
		}

		static void Trigger (string message, Collider a, Collider b) {
			foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(s, message, b);
			foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(s, message, a);
		}
	}
}
