using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ForestTests : Playing {

	[Fact]
	public void CreatureSkipsSolvedOnesAndSetsItsHeightSpeedAnimationAndSound () {
		Open (1);
		foreach (string creature in creatures)
			PlayerPrefs.SetInt (creature, creature == "soldier" ? 0 : 1);
		Host.Run ("wait 0.1");
		SceneManager manager = Find<SceneManager> ();
		int i = (int)identityTypes.soldier;
		Assert.Equal (identityTypes.soldier, SceneManager.identity);
		Assert.Equal (manager.heights [i], manager.heightObject.localPosition.y);
		Assert.Equal (manager.walkSpeeds [i], manager.characterMotor.movement.maxForwardSpeed);
		Assert.True (manager.headAnimation.IsPlaying (manager.animationName [i]));
		Assert.Same (manager.walkClips [i], manager.walkSound.clip);
		Host.Run ("walk 0.5");
		float speed = manager.characterObject.velocity.magnitude;
		Assert.Equal (manager.walkSpeeds [i], speed, 3);
		Assert.Equal (manager.animationSpeeds [i] * speed * manager.speedFactor, manager.headAnimation [manager.animationName [i]].speed, 3);
		Assert.Equal (speed, manager.walkSound.volume, 3);
		Host.Run ("wait 0.1");
		Assert.Equal (0, manager.walkSound.volume);
		Assert.Equal (0, manager.headAnimation [manager.animationName [i]].speed);
		Host.Run ("key escape");
		Assert.Equal (0, Scene.level);

		Forest (identityTypes.wolf);
		Assert.Equal (identityTypes.wolf, SceneManager.identity);
	}

	[Fact]
	public void WalkingPastFiveUnitsMovesTheGridBackAndRenewsItsFarSide () {
		Forest (identityTypes.wolf);
		Transform player = GameObject.FindWithTag ("Player").transform;
		foreach (float yaw in new float[] { 90, 270, 0, 180 }) {
			Camera.main.transform.rotation.eulerAngles = new Vector3 (0, yaw, 0);
			Vector3 behind = Camera.main.transform.forward * -20;
			GameObject far = Named ("Tile(Clone)").Single (t => (t.transform.position - behind).magnitude < 0.1f);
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
		PlayerPrefs.SetInt ("ending", 1);
		Host.Run ("wait 0.1");
		Assert.All (Named ("Tile(Clone)"), tile => Assert.Empty (tile.transform.children));
	}

	[Fact]
	public void TheViewSelectsTaggedCollidersInReachAndUntaggedOnesBlock () {
		Forest (identityTypes.soldier);
		CurrentSelection pointer = Find<CurrentSelection> ();
		Vector3 eye = Camera.main.transform.position;
		GameObject target = Collidable ("Answer", eye + new Vector3 (0, 0, 3));
		Scene.Frame ();
		Assert.Same (target, CurrentSelection.selection);
		Assert.Same (pointer.cursorSelected, pointer.cursor1.texture);
		GameObject wall = Collidable ("Untagged", eye + new Vector3 (0, 0, 2));
		Scene.Frame ();
		Assert.Null (CurrentSelection.selection);
		Assert.Same (pointer.cursorUnselected, pointer.cursor1.texture);
		wall.SetActive (false);
		target.transform.position = eye + new Vector3 (0, 0, pointer.maxDistance + 1);
		Scene.Frame ();
		Assert.Null (CurrentSelection.selection);
		Assert.Same (pointer.cursorUnselected, pointer.cursor1.texture);
	}

	[Fact]
	public void ClickingTheChangingObjectFlashesAndPutsTheCreaturesOwnObjectInItsPlace () {
		Forest (identityTypes.nymphe);
		GameObject changing = (GameObject)UnityEngine.Object.Instantiate (Dressing ().Oggetti [1].Oggetto, new Vector3 (0, 0, 3), new Quaternion ());
		changing.transform.parent = Named ("Tile(Clone)") [0].transform;
		Host.Run ("look Changing");
		Assert.Same (changing, CurrentSelection.selection);
		Host.Run ("click");
		Assert.False (changing.collider.enabled);
		Host.Run ("wait 0.25");
		Assert.True (changing.renderer.enabled);
		Assert.InRange (GUI.color.a, 0.3f, 1);
		Host.Run ("wait 0.3");
		Assert.False (changing.renderer.enabled);
		GameObject own = Named ("nympheObject(Clone)").Single ();
		Assert.Same (changing.transform.parent, own.transform.parent);
		Assert.Equal (changing.transform.position, own.transform.position);
		Host.Run ("wait 0.6");
		Assert.InRange (GUI.color.a, -0.1f, 0.05f);
	}

	static GameObject Collidable (string tag, Vector3 place) {
		GameObject o = new GameObject (tag);
		o.tag = tag;
		o.AddComponent<Collider> ();
		o.transform.position = place;
		return o;
	}

}
