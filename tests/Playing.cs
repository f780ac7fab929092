using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Opens the levels that host/ builds, as the start does, on fresh progress.
public abstract class Playing {

	protected static readonly string[] creatures = Enum.GetNames (typeof(identityTypes));

	protected static void Open (int level) {
		foreach (GameObject o in Scene.objects)
			o.kept = false;
		Scene.quit = false;
		Time.captureFramerate = 0;
		foreach (string flag in creatures.Append ("ending"))
			PlayerPrefs.SetInt (flag, 0);
		Scene.levels = Host.levels;
		Scene.Load (level);
	}

	// The forest as the given creature, its tiles standing bare: no trees or objects in the way.
	protected static SceneManager Forest (identityTypes creature) {
		Open (1);
		Dressing ().AlberiMax = 0;
		foreach (Spawn spawn in Dressing ().Oggetti)
			spawn.Percentuale = 0;
		SceneManager manager = Find<SceneManager> ();
		manager.debugIdentity = true;
		manager.debugIdentityType = creature;
		Scene.Frame ();
		Scene.Frame ();
		return manager;
	}

	// The tile prefab's Tile, which every new tile shares its lists with.
	protected static Tile Dressing () {
		return Find<Terreno> ().tile.GetComponent<Tile> ();
	}

	protected static T Find<T> () where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType (typeof(T));
	}

	protected static GameObject[] Named (string name) {
		return Scene.objects.Where (o => o.name == name).ToArray ();
	}

}
