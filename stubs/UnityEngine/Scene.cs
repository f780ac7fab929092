// Plain stand-in for the Unity engine's player loop: the scene's objects, its frames, coroutines and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}

	}

	public static class Scene {

		// Game time that one frame takes while Time.captureFramerate is 0.
		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		// The builders of the levels, in build order, by name.
		public static (string name, Action build)[] levels;
		public static int level;
		public static double time;
		public static bool quit;
		internal static int loading = -1;
		internal static List<GameObject> destroying = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double due;
			public int frame;
		}

		// The components of every active object.
		public static List<Component> Components () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).ToList ();
		}

		public static void Load (int index) {
			foreach (GameObject o in objects.Where (o => !o.kept && o.transform.parent == null).ToList ())
				Remove (o);
			level = index;
			levels [index].build ();
		}

		public static void Frame () {
			Time.deltaTime = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : step;
			time += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame ();
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken && Live (b))) {
				b.awoken = true;
				Send (b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.awoken && !b.started && Live (b))) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && Live (b)))
				Send (b, "Update");
			foreach (Routine r in routines.ToList ())
				if (r.owner.destroyed)
					routines.Remove (r);
				else if (r.frame < Time.frameCount && time + 1e-4 >= r.due) {
					routines.Remove (r);
					Run (r.owner, r.steps);
				}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.enabled && Live (b)))
				Send (b, "OnGUI");
			foreach (GameObject o in destroying.ToList ())
				Remove (o);
			destroying.Clear ();
			if (loading >= 0) {
				int next = loading;
				loading = -1;
				Load (next);
			}
		}

		// Runs the coroutine up to its next yield and keeps it until that is due.
		internal static void Run (MonoBehaviour owner, IEnumerator steps) {
			if (steps.MoveNext ()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add (new Routine { owner = owner, steps = steps, due = time + (wait == null ? 0 : wait.seconds), frame = Time.frameCount });
			}
		}

		static List<MonoBehaviour> Behaviours () {
			return Components ().OfType<MonoBehaviour> ().ToList ();
		}

		// An earlier message of the same frame may have hidden or destroyed the object.
		static bool Live (MonoBehaviour b) {
			return !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void Send (MonoBehaviour b, string message) {
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (b, null);
		}

		static void Remove (GameObject o) {
			foreach (Transform child in o.transform.children.ToList ())
				Remove (child.gameObject);
			o.transform.Attach (null);
			o.destroyed = o.transform.destroyed = true;
			foreach (Component c in o.components)
				c.destroyed = true;
			objects.Remove (o);
		}

	}

}
