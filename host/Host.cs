// The example start, doing the engine's part for the game's scripts: it builds the title (level 0) and the forest
// (level 1) with the objects and inspector values that their scenes would hold, blank placeholders for art, runs
// frames and takes one typed command a line.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every command except show and the help text runs at least one Scene.Frame, because only a frame
/// lets the scripts react; wait 0 and walk 0 still run one frame.
/// </summary>
public static class Host {

	/// <summary>
	/// The index in this array is the level number used by Scene.Load and
	/// Application.LoadLevel(int); the name is what Application.LoadLevel(string) looks up.
	/// </summary>
	public static readonly (string name, Action build)[] levels = { ("TITLE", Title), ("FOREST", Forest) };

	public static void Main () {
		// This must be set before Load, which calls the builder at levels[index].
		Scene.levels = levels;
		Scene.Load (0);
		string line;
		// Reading stops when a script calls Application.Quit and sets Scene.quit, when input ends
		// and ReadLine gives null, or on the line quit.
		while (!Scene.quit && (line = Console.ReadLine ()) != null && line != "quit")
			Run (line.Trim ());
	}

	public static void Run (string command) {
		// A count of 2 keeps everything after the first space as one argument: "key escape" gives
		// key and escape, and an empty line gives one empty word, which falls to the help text.
		string[] words = command.Split (new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words [1] : "";
		switch (words [0]) {
		case "click":
			// Press only queues the key; the frame's Input.NextFrame moves it into the keys that
			// are down, so GetMouseButtonDown(0) is true for this one frame only.
			Input.Press ("mouse 0");
			Scene.Frame ();
			break;
		case "key":
			Input.Press (argument);
			Scene.Frame ();
			break;
		case "look":
			Look (argument);
			break;
		case "walk":
			// Input.GetAxis returns this value for any axis, so the motor walks at full speed for
			// the whole span and stops once the value is reset.
			Input.walking = 1;
			Frames (float.Parse (argument));
			Input.walking = 0;
			break;
		case "wait":
			Frames (float.Parse (argument));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("commands: click, key NAME, look NAME, walk SECONDS, wait SECONDS, show, quit");
			break;
		}
	}

	// Lets that much game time pass, and one frame more to show what fell due at its end.
	static void Frames (float seconds) {
		// The half-step margin makes the count immune to the rounding of summed steps: wait 0.1 at
		// 0.02 a frame from time 0 keeps going while time is under 0.11, so six frames run and
		// time ends near 0.12.
		double end = Scene.time + seconds;
		while (Scene.time < end + Time.deltaTime / 2 && !Scene.quit)
			Scene.Frame ();
	}

	static void Look (string name) {
		// The title builds no Camera, so there this reports nothing to look at. The name is a
		// prefix and the match nearest the camera wins; OrderBy is stable, so look Yes picks Yes
		// over its child YesSelected at the same spot, because the parent entered Scene.objects
		// first.
		Camera eye = Camera.main;
		GameObject target = eye == null ? null : Scene.objects.Where (o => o.activeInHierarchy && o.name.StartsWith (name))
			.OrderBy (o => (o.transform.position - eye.transform.position).magnitude).FirstOrDefault ();
		if (target == null) {
			Console.WriteLine ("nothing to look at named " + name);
			return;
		}
		Vector3 d = target.transform.position - eye.transform.position;
		// The angles follow Transform.forward, where a positive x turns the view down and y = 0
		// faces +z: an offset of (3, 3, 0) gives pitch -45 and yaw 90, whose forward is (0.71,
		// 0.71, 0). rotation is a field, so its angles change in place.
		eye.transform.rotation.eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		// The frame lets the selection follow the new view before the next command.
		Scene.Frame ();
	}

	static void Show () {
		GameObject player = GameObject.FindWithTag ("Player");
		Vector3 origin = player == null ? new Vector3 () : player.transform.position;
		// The selection goes through Object's bool conversion, so a destroyed selection prints
		// none.
		Console.WriteLine ("level {0}, fade {1:F2}, selection {2}", Scene.level, GUI.color.a, CurrentSelection.selection ? CurrentSelection.selection.name : "none");
		foreach (GUIText text in Scene.Components ().OfType<GUIText> ().Where (t => !string.IsNullOrEmpty (t.text)))
			Console.WriteLine ("text: " + text.text);
		// GUIText lines print for any active object, but a TextMesh prints only where Visible
		// holds.
		foreach (TextMesh text in Scene.Components ().OfType<TextMesh> ().Where (t => Visible (t.gameObject) && !string.IsNullOrEmpty (t.text)))
			Console.WriteLine ("text on " + text.gameObject.name + ": " + text.text);
		foreach (GameObject o in Scene.objects.Where (Visible).OrderBy (o => (o.transform.position - origin).magnitude))
			Console.WriteLine (o.name + " " + (o.transform.position - origin));
	}

	/// <summary>
	/// The o.renderer check uses Object's bool conversion, so an object without a Renderer, such as
	/// one made by Part, is never visible.
	/// </summary>
	static bool Visible (GameObject o) {
		return o.activeInHierarchy && o.renderer && o.renderer.enabled;
	}

	public static void Title () {
		starter title = new GameObject ("Starter").AddComponent<starter> ();
		title.fade = Fade ();
		title.tutorialText = new GameObject ("Tutorial").AddComponent<GUIText> ();
		title.logo = Shown ("Logo", null, new Vector3 ());
		new GameObject ("Capture").AddComponent<MovieCapture> ();
	}

	public static void Forest () {
		// The SceneManager and the Sun share this one FadeInOut.
		FadeInOut fade = Fade ();
		GameObject player = new GameObject ("Player");
		player.tag = "Player";
		GameObject head = Part ("Head", player, new Vector3 ());
		// Camera.main is the first Camera on an active object, so this head camera is the view
		// that CharacterMotor and Look use.
		head.AddComponent<Camera> ();
		CurrentSelection pointer = player.AddComponent<CurrentSelection> ();
		pointer.cursor1 = new GameObject ("Cursor").AddComponent<GUITexture> ();
		pointer.cursorSelected = new Texture2D ();
		pointer.cursorUnselected = new Texture2D ();

		SceneManager manager = new GameObject ("SceneManager").AddComponent<SceneManager> ();
		manager.characterObject = player.AddComponent<CharacterController> ();
		manager.characterMotor = player.AddComponent<CharacterMotor> ();
		manager.walkSound = player.AddComponent<AudioSource> ();
		manager.headAnimation = head.AddComponent<Animation> ();
		manager.heightObject = head.transform;
		manager.fade = fade;
		// One entry per creature: ghost, nymphe, soldier, wolf, child.
		manager.heights = new float[] { 1.5f, 1.2f, 1.7f, 0.7f, 1f };
		// The tests read these arrays at (int)identityTypes values, so each array needs one entry
		// per creature in the same order.
		manager.walkSpeeds = new float[] { 1.5f, 2.5f, 3f, 4f, 2f };
		manager.animationName = new string[] { "walk2", "walk2", "walk1", "walk1", "walk2" };
		manager.animationSpeeds = new float[] { 0.5f, 1f, 1f, 1.5f, 1.2f };
		manager.speedFactor = 0.5f;
		// This makes one blank clip per name in identityTypes, so the count follows the enum.
		manager.walkClips = Creatures ().Select (n => new AudioClip ()).ToArray ();

		Sun sun = new GameObject ("Sun").AddComponent<Sun> ();
		sun.flare = sun.gameObject.AddComponent<LensFlare> ();
		sun.fade = fade;

		// Tree and tile are built in the scene, then Prefab takes them out. Their own components
		// then never run or collide, because Scene.Components and Physics.Raycast only see objects
		// in Scene.objects.
		GameObject tree = Shown ("Tree", null, new Vector3 ());
		tree.AddComponent<Collider> ();
		GameObject tile = Shown ("Tile", null, new Vector3 ());
		Tile dressing = tile.AddComponent<Tile> ();
		dressing.AlberiMax = 4;
		dressing.Alberi.Add (Prefab (tree));
		// The being is added first and the changing object second; the tests reach them as
		// Oggetti[0] and Oggetti[1].
		dressing.Oggetti.Add (new Spawn { Oggetto = Prefab (Being ()), Percentuale = 10 });
		dressing.Oggetti.Add (new Spawn { Oggetto = Prefab (Changing ()), Percentuale = 6 });
		new GameObject ("Terreno").AddComponent<Terreno> ().tile = Prefab (tile);
	}

	// The blind being: a root with its collider, particles and sound; the questions on a child, its texts stacked
	// above it so that none hides another from any side (the stand-in leaves parents' rotation out).
	static GameObject Being () {
		// The root is a Part without a Renderer and carries the Being tag, while the questions
		// script runs on the child Voice.
		GameObject being = Part ("Being", null, new Vector3 ());
		being.tag = "Being";
		GameObject holder = Part ("Voice", being, new Vector3 ());
		QuestionsManager questions = holder.AddComponent<QuestionsManager> ();
		questions.collider1 = being.AddComponent<Collider> ();
		questions.Particles1 = being.AddComponent<ParticleSystem> ();
		questions.Particles2 = holder.AddComponent<ParticleSystem> ();
		questions.audio1 = being.AddComponent<AudioSource> ();
		// The question text is an Answer with null text: questionText is its TextMesh and
		// questionTextSelection is the TextMesh on its highlighted child.
		questions.IntroTextObject = Answer ("Question", holder, new Vector3 (0, 3, 0), null);
		questions.questionText = questions.IntroTextObject.gameObject.GetComponent<TextMesh> ();
		questions.questionTextSelection = questions.IntroTextObject.objectRenderer.gameObject.GetComponent<TextMesh> ();
		questions.answerYes = Answer ("Yes", holder, new Vector3 (0, 2, 0), "Yes");
		questions.answerNo = Answer ("No", holder, new Vector3 (0, 1, 0), "No");
		// Each question with the answers of ghost, nymphe, soldier, wolf and child.
		var categories = new[] {
			new[] { ("Do you have a body?", "nyyyy"), ("Do you walk on four legs?", "nnnyn") },
			new[] { ("Are you older than a hundred years?", "yynnn"), ("Are you a grown-up?", "yyyyn") },
			new[] { ("Do you live in this forest?", "yynyn"), ("Do you carry a weapon?", "nnynn") }
		};
		questions.questions = categories.Select (c => new questionStrings { questionsPerCategory = c.Select (q => q.Item1).ToArray () }).ToArray ();
		// Each letter becomes one bool, and y gives true: nnnyn is true only at index 3, which in
		// the listed order is the wolf.
		questions.identityAnswers = categories.Select (c => new answersPerCategory {
			answersCategory = c.Select (q => new answerBools { answers = q.Item2.Select (a => a == 'y').ToArray () }).ToArray ()
		}).ToArray ();
		questions.requiredAnswersToWin = 3;
		return being;
	}

	// A clickable text with a highlighted copy as its child.
	static InteractiveAnswer Answer (string name, GameObject parent, Vector3 place, string text) {
		GameObject answer = Shown (name, parent, place);
		answer.tag = "Answer";
		answer.AddComponent<TextMesh> ().text = text;
		answer.AddComponent<Collider> ();
		// The highlight sits at the answer's own place, with its own Renderer, which becomes
		// objectRenderer.
		GameObject highlight = Shown (name + "Selected", answer, new Vector3 ());
		highlight.AddComponent<TextMesh> ();
		InteractiveAnswer clickable = answer.AddComponent<InteractiveAnswer> ();
		// The tests wait 0.6 s after each answer click, the length of this flash.
		clickable.flashDuration = 0.6f;
		clickable.objectRenderer = highlight.renderer;
		return clickable;
	}

	// The changing object, with one object of its own for each creature.
	static GameObject Changing () {
		GameObject changing = Shown ("Changing", null, new Vector3 ());
		changing.tag = "Changing";
		changing.AddComponent<Collider> ();
		InteractiveObject change = changing.AddComponent<InteractiveObject> ();
		change.flashDuration = 1;
		// There is one template per identityTypes name, such as nympheObject, whose copy the tests
		// find as nympheObject(Clone).
		change.spawnOpjects = Creatures ().Select (n => Prefab (Shown (n + "Object", null, new Vector3 ()))).ToArray ();
		return changing;
	}

	static string[] Creatures () {
		return Enum.GetNames (typeof(identityTypes));
	}

	static FadeInOut Fade () {
		FadeInOut fade = new GameObject ("Fade").AddComponent<FadeInOut> ();
		fade.fadeOutTexture = new Texture2D ();
		return fade;
	}

	/// <summary>
	/// The parent setter keeps the new object at the world origin; localPosition then puts it at
	/// place, relative to the parent.
	/// </summary>
	static GameObject Part (string name, GameObject parent, Vector3 place) {
		GameObject part = new GameObject (name);
		if (parent != null)
			part.transform.parent = parent.transform;
		part.transform.localPosition = place;
		return part;
	}

	static GameObject Shown (string name, GameObject parent, Vector3 place) {
		GameObject part = Part (name, parent, place);
		part.AddComponent<Renderer> ();
		return part;
	}

	// Takes the object and its children out of the scene: only its copies are in it.
	static GameObject Prefab (GameObject o) {
		// Removing the object from Scene.objects hides it from every scene query without
		// destroying it, so Instantiate can still copy it and its children.
		Scene.objects.Remove (o);
		foreach (Transform child in o.transform.children)
			Prefab (child.gameObject);
		return o;
	}

}
