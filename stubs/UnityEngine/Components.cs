// Plain stand-in for the Unity engine's built-in components and assets: state holders with only what the game
// calls. Art and sound are blank placeholders; nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Renderer : Behaviour {
	}

	public class Collider : Behaviour {
	}

	public class CharacterController : Collider {

		public Vector3 velocity;

		public void Move (Vector3 motion) {
			transform.position += motion;
			velocity = motion / Time.deltaTime;
		}

	}

	public class Camera : Behaviour {

		/// <summary>
		/// Here any Camera on an active object counts, the first one found; Unity's Camera.main
		/// only returns an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Scene.Components ().OfType<Camera> ().FirstOrDefault (); } }

	}

	public class TextMesh : Component {

		public string text;

	}

	public class GUIText : Behaviour {

		public string text;

	}

	public class GUITexture : Behaviour {

		public Texture2D texture;

	}

	public class Texture2D : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1;

		public void Play () {
		}

	}

	public class ParticleSystem : Component {

		public float emissionRate = 10;

	}

	public class LensFlare : Behaviour {
	}

	public class AnimationState {

		public float speed = 1;

	}

	public class Animation : Behaviour {

		string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void Play (string animation) {
			playing = animation;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}

	}

}
