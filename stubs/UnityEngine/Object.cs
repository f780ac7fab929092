// Plain stand-in for the Unity engine: objects, components and their hierarchy, with only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		// Copies the object with its children and components; a field that points into the original points into the copy.
		public static Object Instantiate (Object original) {
			var map = new Dictionary<object, object> ();
			GameObject copy = ((GameObject)original).Copy (null, map);
			copy.name += "(Clone)";
			foreach (Component component in map.Values.OfType<Component> ())
				for (Type type = component.GetType (); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (component), mapped;
						if (value != null && map.TryGetValue (value, out mapped))
							field.SetValue (component, mapped);
					}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			// Only GameObjects can be destroyed here, because a component fails the cast; Unity
			// also destroys single components.
			Scene.destroying.Add ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		public static Object FindObjectOfType (Type type) {
			return Scene.Components ().FirstOrDefault (type.IsInstanceOfType);
		}

		internal Object Clone () {
			return (Object)MemberwiseClone ();
		}

	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public bool kept;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Scene.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Collider collider { get { return GetComponent<Collider> (); } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Here Awake waits for the next Scene.Frame, while Unity calls it inside AddComponent on
		/// an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A tag that is not defined just gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Scene.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		internal GameObject Copy (Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.Attach (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			map [this] = copy;
			map [transform] = copy.transform;
			foreach (Component component in components) {
				Component twin = (Component)component.Clone ();
				// Unity awakens active copies inside Instantiate; here Awake waits for the next
				// frame.
				twin.awoken = twin.started = false;
				copy.components.Add (twin);
				map [component] = twin;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform, map);
			return copy;
		}

	}

	public class Component : Object {

		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		// The scripts only ask with includeInactive true, so hidden children are always included.
		public Component[] GetComponentsInChildren (Type type, bool includeInactive) {
			IEnumerable<Component> found = gameObject.components.Where (type.IsInstanceOfType);
			foreach (Transform child in transform.children)
				found = found.Concat (child.GetComponentsInChildren (type, includeInactive));
			return found.ToArray ();
		}

	}

	public class Behaviour : Component {

		public bool enabled = true;

	}

	public class MonoBehaviour : Behaviour {

		public void StartCoroutine (IEnumerator routine) {
			Scene.Run (this, routine);
		}

	}

	public enum Space { World }

	public class Transform : Component {

		Transform parentTransform;
		public List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		// Parents' rotation and scale are left out: a child sits at its parent's position plus its local position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				Attach (value);
				position = world;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 forward {
			get {
				double pitch = rotation.eulerAngles.x * Math.PI / 180, yaw = rotation.eulerAngles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Sin (yaw) * Math.Cos (pitch)), (float)-Math.Sin (pitch), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
			}
		}

		internal void Attach (Transform newParent) {
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			localPosition += translation;
		}

		/// <summary>
		/// The angles are simply added here; Unity composes the turn in the object's local space.
		/// </summary>
		public void Rotate (Vector3 eulerAngles) {
			rotation.eulerAngles += eulerAngles;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}

	}

}
