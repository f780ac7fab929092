// Plain stand-in for the Unity engine's static services, with only what the game calls. There is no window,
// renderer or sound: the host types the input, and screenshots are blank placeholder images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {

		public static float deltaTime = Scene.step;
		public static int frameCount;
		public static int captureFramerate;

	}

	public static class Input {

		// The walking axis, held by the host while it walks.
		public static float walking;
		static HashSet<string> pressed = new HashSet<string> (), down = new HashSet<string> ();

		// The key ("mouse 0" for the left button) goes down in the next frame.
		public static void Press (string name) {
			pressed.Add (name);
		}

		internal static void NextFrame () {
			down = pressed;
			pressed = new HashSet<string> ();
		}

		public static bool GetMouseButtonDown (int button) {
			return GetKeyDown ("mouse " + button);
		}

		public static bool GetKeyDown (string name) {
			return down.Contains (name);
		}

		public static bool GetKeyDown (KeyCode key) {
			return GetKeyDown (key.ToString ().ToLower ());
		}

		public static float GetAxis (string axisName) {
			return walking;
		}

	}

	public static class Application {

		public static bool isEditor;
		static readonly byte[] blank = Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==");

		public static void LoadLevel (int index) {
			Scene.loading = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel (Array.FindIndex (Scene.levels, l => l.name == name));
		}

		public static void LoadLevelAsync (int index) {
			LoadLevel (index);
		}

		public static void Quit () {
			Scene.quit = true;
		}

		public static void CaptureScreenshot (string filename) {
			File.WriteAllBytes (filename, blank);
		}

	}

	public static class Screen {

		public static int width = 1920, height = 1080;
		public static bool fullScreen = true, lockCursor;

		public static void SetResolution (int width, int height, bool fullscreen, int preferredRefreshRate) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

	}

	// Nothing is drawn: the host reads the fade overlay's alpha from color.
	public static class GUI {

		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;

		public static void DrawTexture (Rect position, Texture2D image) {
		}

	}

	public enum EventType { Layout, Repaint }

	// The GUI event being handled: the stand-in calls OnGUI once a frame, to repaint.
	public class Event {

		public static Event current = new Event ();
		public EventType type = EventType.Repaint;

	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}

	}

	public static class Random {

		static System.Random source = new System.Random ();

		public static int Range (int min, int max) {
			return source.Next (min, max);
		}

	}

	// Kept in memory while the program runs.
	public static class PlayerPrefs {

		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

	}

	public static class Physics {

		// Every collider is a sphere of this radius around its object's position.
		public const float radius = 0.5f;

		// The nearest collider on the ray within maxDistance; a ray that starts inside a collider passes through it.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 along = direction.normalized;
			foreach (Collider collider in Scene.Components ().OfType<Collider> ().Where (c => c.enabled)) {
				Vector3 centre = collider.transform.position - origin;
				float ahead = Vector3.Dot (centre, along), miss = Vector3.Dot (centre, centre) - ahead * ahead;
				if (centre.magnitude < radius || miss > radius * radius)
					continue;
				float distance = ahead - (float)Math.Sqrt (radius * radius - miss);
				if (distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

	}

}
