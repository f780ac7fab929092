/*
 * Pairs an object to spawn with a percentage that Tile compares against its random draw.
 */
using UnityEngine;

[System.Serializable]
public class Spawn {

	public GameObject Oggetto;
	public int Percentuale;

}
