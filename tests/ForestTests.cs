/*
 * Drives the forest level the way a player would and checks the result. Each test sets the
 * PlayerPrefs keys and static QuestionsManager fields it depends on, because these outlive a
 * level. It then lets time pass with Host.Run commands or single Scene.Frame calls and checks the
 * objects in Scene.objects. Meet and Answer place a fresh being before the player and choose an
 * answer from the being's own answer table.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ForestTests : Playing {

	[Fact]
	public void CreatureSkipsSolvedOnesAndSetsItsHeightSpeedAnimationAndSound () {
		Open (1);
		// Every creature except the soldier counts as solved, so the manager has to pick the
		// soldier.
		foreach (string creature in creatures)
			PlayerPrefs.SetInt (creature, creature == "soldier" ? 0 : 1);
		// wait 0.1 runs six frames, enough for the level's Awake, Start and first Updates.
		Host.Run ("wait 0.1");
		SceneManager manager = Find<SceneManager> ();
		int i = (int)identityTypes.soldier;
		Assert.Equal (identityTypes.soldier, SceneManager.identity);
		Assert.Equal (manager.heights [i], manager.heightObject.localPosition.y);
		Assert.Equal (manager.walkSpeeds [i], manager.characterMotor.movement.maxForwardSpeed);
		Assert.True (manager.headAnimation.IsPlaying (manager.animationName [i]));
		Assert.Same (manager.walkClips [i], manager.walkSound.clip);
		// The soldier walks 0.5 s at speed 3. Move sets velocity to motion over deltaTime, so the
		// speed is 3, the animation speed is 1 × 3 × 0.5 = 1.5 and the volume is 3.
		Host.Run ("walk 0.5");
		float speed = manager.characterObject.velocity.magnitude;
		Assert.Equal (manager.walkSpeeds [i], speed, 3);
		Assert.Equal (manager.animationSpeeds [i] * speed * manager.speedFactor, manager.headAnimation [manager.animationName [i]].speed, 3);
		Assert.Equal (speed, manager.walkSound.volume, 3);
		// Once walking is reset, the motor moves by zero, so velocity, volume and animation speed
		// drop to 0.
		Host.Run ("wait 0.1");
		Assert.Equal (0, manager.walkSound.volume);
		Assert.Equal (0, manager.headAnimation [manager.animationName [i]].speed);
		// escape is what GetKeyDown(KeyCode.Escape) reads after ToString and ToLower.
		Host.Run ("key escape");
		Assert.Equal (0, Scene.level);

		Forest (identityTypes.wolf);
		Assert.Equal (identityTypes.wolf, SceneManager.identity);
	}

	[Fact]
	public void WalkingPastFiveUnitsMovesTheGridBackAndRenewsItsFarSide () {
		Forest (identityTypes.wolf);
		Transform player = GameObject.FindWithTag ("Player").transform;
		// Each yaw faces along one axis, and the tile 20 units behind is the far side under test.
		foreach (float yaw in new float[] { 90, 270, 0, 180 }) {
			Camera.main.transform.rotation.eulerAngles = new Vector3 (0, yaw, 0);
			Vector3 behind = Camera.main.transform.forward * -20;
			GameObject far = Named ("Tile(Clone)").Single (t => (t.transform.position - behind).magnitude < 0.1f);
			// The wolf walks 4 units a second, so 2 s carries it 8 units, past five. The far tile
			// is destroyed, 25 tiles stay on multiples of 10 within ±20, and the player is moved
			// back within ±5.
			Host.Run ("walk 2");
			Assert.False (far);
			var places = Named ("Tile(Clone)").Select (t => (Math.Round (t.transform.position.x), Math.Round (t.transform.position.z))).ToList ();
			Assert.Equal (25, places.Count);
			Assert.Equal (25, places.Distinct ().Count (p => Math.Abs (p.Item1) <= 20 && Math.Abs (p.Item2) <= 20 && p.Item1 % 10 == 0 && p.Item2 % 10 == 0));
			Assert.InRange (player.position.x, -5, 5);
			Assert.InRange (player.position.z, -5, 5);
		}
	}

	[Fact]
	public void NewTilesPickAmongAllQualifyingObjects () {
		Open (1);
		// Two plain objects at 101 percent replace the spawn list, and each of the 25 tiles gets
		// one of them; with a fair pick, missing one of them entirely happens about twice in 2^25
		// runs.
		Dressing ().Oggetti.Clear ();
		Dressing ().Oggetti.Add (new Spawn { Oggetto = new GameObject ("A"), Percentuale = 101 });
		Dressing ().Oggetti.Add (new Spawn { Oggetto = new GameObject ("B"), Percentuale = 101 });
		Host.Run ("wait 0.1");
		int a = Named ("A(Clone)").Length, b = Named ("B(Clone)").Length;
		Assert.Equal (25, a + b);
		Assert.True (a > 0 && b > 0);
	}

	[Fact]
	public void TilesStandOneTaggedObjectAtATimeElseTreesAndNothingAfterTheEnding () {
		Open (1);
		Tile dressing = Dressing ();
		// With only the being left at 101 percent, just one being appears, alone on its tile.
		// Every other tile holds at most AlberiMax trees inside its ±5 square, scaled between
		// ScalaMin and 1.
		dressing.Oggetti.RemoveAt (1);
		dressing.Oggetti [0].Percentuale = 101;
		Host.Run ("wait 0.1");
		Assert.Single (Named ("Being(Clone)").Single ().transform.parent.children);
		Assert.NotEmpty (Named ("Tree(Clone)"));
		foreach (GameObject tile in Named ("Tile(Clone)")) {
			var trees = tile.transform.children.Where (c => c.gameObject.name == "Tree(Clone)").ToList ();
			Assert.InRange (trees.Count, 0, dressing.AlberiMax);
			foreach (Transform tree in trees) {
				Assert.InRange (tree.localPosition.x, -5, 5);
				Assert.InRange (tree.localPosition.z, -5, 5);
				Assert.InRange (tree.localScale.x, dressing.ScalaMin, 1);
			}
		}

		Open (1);
		// With the ending key set, new tiles get nothing on them.
		PlayerPrefs.SetInt ("ending", 1);
		Host.Run ("wait 0.1");
		Assert.All (Named ("Tile(Clone)"), tile => Assert.Empty (tile.transform.children));
	}

	[Fact]
	public void TheViewSelectsTaggedCollidersInReachAndUntaggedOnesBlock () {
		Forest (identityTypes.soldier);
		CurrentSelection pointer = Find<CurrentSelection> ();
		Vector3 eye = Camera.main.transform.position;
		// The camera keeps its zero rotation and faces +z, so the target 3 units ahead is on the
		// view ray.
		GameObject target = Collidable ("Answer", eye + new Vector3 (0, 0, 3));
		Scene.Frame ();
		Assert.Same (target, CurrentSelection.selection);
		Assert.Same (pointer.cursorSelected, pointer.cursor1.texture);
		// An untagged collider nearer on the ray takes the hit, so nothing is selected.
		GameObject wall = Collidable ("Untagged", eye + new Vector3 (0, 0, 2));
		Scene.Frame ();
		Assert.Null (CurrentSelection.selection);
		Assert.Same (pointer.cursorUnselected, pointer.cursor1.texture);
		// Hiding the wall takes it out of Scene.Components and so out of the raycast. With a
		// collider radius of 0.5, a target at maxDistance + 1 is first hit at maxDistance + 0.5,
		// out of reach.
		wall.SetActive (false);
		target.transform.position = eye + new Vector3 (0, 0, pointer.maxDistance + 1);
		Scene.Frame ();
		Assert.Null (CurrentSelection.selection);
		Assert.Same (pointer.cursorUnselected, pointer.cursor1.texture);
	}

	[Fact]
	public void ClickingTheChangingObjectFlashesAndPutsTheCreaturesOwnObjectInItsPlace () {
		Forest (identityTypes.nymphe);
		// This puts a copy of the changing template 3 units ahead and parents it to a tile; the
		// parent setter keeps its world place.
		GameObject changing = (GameObject)UnityEngine.Object.Instantiate (Dressing ().Oggetti [1].Oggetto, new Vector3 (0, 0, 3), new Quaternion ());
		changing.transform.parent = Named ("Tile(Clone)") [0].transform;
		Host.Run ("look Changing");
		Assert.Same (changing, CurrentSelection.selection);
		Host.Run ("click");
		Assert.False (changing.collider.enabled);
		// After 0.25 s the flash still shows and the fade is partly up. By 0.55 s the object is
		// hidden and the nymphe's own object stands on the same tile at the same place.
		Host.Run ("wait 0.25");
		Assert.True (changing.renderer.enabled);
		Assert.InRange (GUI.color.a, 0.3f, 1);
		Host.Run ("wait 0.3");
		Assert.False (changing.renderer.enabled);
		GameObject own = Named ("nympheObject(Clone)").Single ();
		Assert.Same (changing.transform.parent, own.transform.parent);
		Assert.Equal (changing.transform.position, own.transform.position);
		// After 0.6 s more, the fade is back near clear.
		Host.Run ("wait 0.6");
		Assert.InRange (GUI.color.a, -0.1f, 0.05f);
	}

	[Fact]
	public void TheFirstFourEncountersEachShowAnIntroLineThenTheBeingAsks () {
		Forest (identityTypes.wolf);
		// These static fields outlive the level, so the intro is reset to its start.
		QuestionsManager.firstTime = true;
		QuestionsManager.introIndex = 0;
		for (int line = 0; line < 4; line++) {
			QuestionsManager being = Meet ();
			Assert.Equal (being.introText [line], being.questionText.text);
			Assert.False (being.answerYes.gameObject.activeSelf);
			// The question text object's name starts with Question, so look aims at it and its
			// highlight renderer comes on.
			Host.Run ("look Question");
			Assert.True (being.IntroTextObject.objectRenderer.enabled);
			Host.Run ("click");
			// After the click and half a second, introIndex is one higher and the being has faded:
			// its collider, particles and sound are off.
			Host.Run ("wait 0.5");
			Assert.Equal (line + 1, QuestionsManager.introIndex);
			Assert.False (being.IntroTextObject.gameObject.renderer.enabled);
			Assert.False (being.collider1.enabled);
			Assert.Equal (0, being.Particles1.emissionRate);
			Assert.Equal (0, being.audio1.volume);
		}
		// After four intro lines, the fifth being asks a question from the current category and
		// shows both answers.
		QuestionsManager asking = Meet ();
		Assert.Contains (asking.questionText.text, asking.questions [QuestionsManager.currentCategory].questionsPerCategory);
		Assert.True (asking.answerYes.gameObject.activeSelf && asking.answerNo.gameObject.activeSelf);
	}

	[Fact]
	public void AWrongAnswerEndsTheEncounterAndEnoughRightOnesFreeTheCreature () {
		Forest (identityTypes.wolf);
		// introIndex 4 skips the intro lines.
		QuestionsManager.introIndex = 4;
		QuestionsManager.totalRightAnswers = 0;
		QuestionsManager being = Meet ();
		int categories = being.questions.Length, category = QuestionsManager.currentCategory;
		// A wrong answer keeps the count at 0 but still moves to the next category, wrapping
		// round: with three categories, 2 goes to 0.
		Answer (being, false);
		Assert.Equal (0, QuestionsManager.totalRightAnswers);
		Assert.Equal ((category + 1) % categories, QuestionsManager.currentCategory);
		Assert.False (being.collider1.enabled);
		Assert.False (being.answerYes.gameObject.renderer.enabled);

		being = Meet ();
		// This gives requiredAnswersToWin (3) right answers in a row, each counted and each moving
		// to the next category; the last one wins and sets the ending and wolf keys to 1.
		for (int right = 1; right <= being.requiredAnswersToWin; right++) {
			category = QuestionsManager.currentCategory;
			Answer (being, true);
			Assert.Equal (right, QuestionsManager.totalRightAnswers);
			Assert.Equal ((category + 1) % categories, QuestionsManager.currentCategory);
		}
		Assert.StartsWith ("You have discovered your true self.\nYou are right, you are a Wolf", being.questionText.text);
		Assert.False (being.answerYes.gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("ending"));
		Assert.Equal (1, PlayerPrefs.GetInt ("wolf"));
	}

	[Fact]
	public void TheEndingGlaresFadesAndTheNextWalkIsAnotherCreatureFromTheIntro () {
		Open (1);
		PlayerPrefs.SetInt ("ending", 1);
		// The wolf is solved, so the next walk must be another creature.
		PlayerPrefs.SetInt ("wolf", 1);
		QuestionsManager.firstTime = true;
		QuestionsManager.introIndex = 4;
		Host.Run ("wait 0.1");
		Assert.True (Find<Sun> ().flare.enabled);
		// After 20 s the ending fade has a 5 s duration, and 2.5 s into it the alpha is about
		// half. Three seconds later the title is loaded, with introIndex back at 0.
		Host.Run ("wait 20");
		Assert.Equal (5, Find<FadeInOut> ().duration);
		Host.Run ("wait 2.5");
		Assert.InRange (GUI.color.a, 0.4f, 0.6f);
		Host.Run ("wait 3");
		Assert.Equal (0, Scene.level);
		Assert.Equal (0, QuestionsManager.introIndex);
		// Three clicks with waits lead from the title back into the forest.
		foreach (string command in new[] { "click", "wait 1", "click", "wait 1", "click", "wait 2" })
			Host.Run (command);
		Assert.Equal (1, Scene.level);
		Assert.NotEqual (identityTypes.wolf, SceneManager.identity);
		Assert.False (Find<Sun> ().flare.enabled);
		QuestionsManager being = Meet ();
		Assert.Equal (being.introText [0], being.questionText.text);
	}

	/// <summary>
	/// This makes a bare collider with the given tag and no Renderer, so it can block or be
	/// selected but Show does not list it.
	/// </summary>
	static GameObject Collidable (string tag, Vector3 place) {
		GameObject o = new GameObject (tag);
		o.tag = tag;
		o.AddComponent<Collider> ();
		o.transform.position = place;
		return o;
	}

	// A new being 4 units ahead of the player, in place of any other.
	static QuestionsManager Meet () {
		// Destroy only queues the old beings; they go at the end of the frame below.
		foreach (GameObject old in Named ("Being(Clone)"))
			UnityEngine.Object.Destroy (old);
		// A zero rotation faces +z, toward the being 4 units ahead.
		Camera.main.transform.rotation = new Quaternion ();
		Vector3 ahead = GameObject.FindWithTag ("Player").transform.position + new Vector3 (0, 0, 4);
		GameObject being = (GameObject)UnityEngine.Object.Instantiate (Dressing ().Oggetti [0].Oggetto, ahead, new Quaternion ());
		// The frame runs the copy's Awake and Start, because Copy clears both flags.
		Scene.Frame ();
		// The QuestionsManager sits on the being's child Voice, so it is searched for among the
		// children.
		return being.transform.GetComponentsInChildren (typeof(QuestionsManager), true) [0] as QuestionsManager;
	}

	// Clicks the answer that is right or wrong for the current creature, and waits for the next question.
	static void Answer (QuestionsManager being, bool right) {
		// yes is the creature's true answer, so looking at Yes when yes equals right picks the
		// true answer for right and the other answer for wrong.
		bool yes = being.identityAnswers [QuestionsManager.currentCategory].answersCategory [being.currentQuestion].answers [(int)SceneManager.identity];
		Host.Run ("look " + (yes == right ? "Yes" : "No"));
		Host.Run ("click");
		// 0.6 s covers the answer's 0.6 s flash before the next question.
		Host.Run ("wait 0.6");
	}

}
