/*
 * Keeps a 5 by 5 grid of tile instances, 10 units apart, around the player so the player stays
 * near the origin. Start builds the grid column by column, and Update checks each frame whether
 * the player has gone more than 5 units from the centre on x or z. If so, the matching aggiungi
 * method moves every tile and the player 10 units back, destroys the row or column left behind,
 * slides the array entries over and fills the freed edge with new instances.
 */
using UnityEngine;

// Gestisce i tile attorno a che addirittura si muove per mantenerne fisso il numero (5 x 5)
public class Terreno : MonoBehaviour {

	public GameObject tile;
	/// <summary>
	/// Indexed [column][row], with column 0 at x -20 and row 0 at z +20; the aggiungi methods
	/// choose what to destroy by index, so array positions must keep matching grid places.
	/// </summary>
	private GameObject[][] tiles;

	// Use this for initialization
	void Start () {

		// Offsets -2 to 2 give columns at local x -20 to +20, each listing z from +20 down to -20.
		tiles = new GameObject[][] {creaColonna(-2), creaColonna(-1), creaColonna(0), creaColonna(1), creaColonna(2)}; 

	}
	
	// Update is called once per frame
	void Update () {
		// Needs an object tagged Player in the scene on every frame.
		GameObject player = GameObject.FindWithTag ("Player");
		// Parented to a tile that no shift destroys, the player is carried by the Translate calls,
		// keeping its place relative to the ground; it is detached at the end.
		player.transform.parent = tiles [3] [3].transform;
		// Passing 5 units means the player is over a neighbouring tile; at x 6 the shift east
		// brings it back to x -4.
		if (player.transform.position.x > 5) {
			aggiungiEst ();
		}

		if (player.transform.position.x < -5) {
			aggiungiOvest ();
		}

		if (player.transform.position.z > 5) {
			aggiungiNord ();
		}

		if (player.transform.position.z < -5) {
			aggiungiSud ();
		}
		player.transform.parent = null;
	}


	/// <summary>
	/// For z below -5: everything moves +10 on z, row 0 (now furthest north) is dropped, rows move
	/// up one index and a new row at z -20 becomes row 4.
	/// </summary>
	public void aggiungiSud(){

		for (int colonna = 0; colonna < 5; colonna++) {
			for (int riga = 0; riga < 5; riga++) {
				tiles [colonna] [riga].transform.Translate (new Vector3 (0, 0, +10), Space.World);
			}
		}

		eliminaRiga (0);
		tiles [0] [0] = tiles [0] [1];
		tiles [1] [0] = tiles [1] [1];
		tiles [2] [0] = tiles [2] [1];
		tiles [3] [0] = tiles [3] [1];
		tiles [4] [0] = tiles [4] [1];

		tiles [0] [1] = tiles [0] [2];
		tiles [1] [1] = tiles [1] [2];
		tiles [2] [1] = tiles [2] [2];
		tiles [3] [1] = tiles [3] [2];
		tiles [4] [1] = tiles [4] [2];

		tiles [0] [2] = tiles [0] [3];
		tiles [1] [2] = tiles [1] [3];
		tiles [2] [2] = tiles [2] [3];
		tiles [3] [2] = tiles [3] [3];
		tiles [4] [2] = tiles [4] [3];

		tiles [0] [3] = tiles [0] [4];
		tiles [1] [3] = tiles [1] [4];
		tiles [2] [3] = tiles [2] [4];
		tiles [3] [3] = tiles [3] [4];
		tiles [4] [3] = tiles [4] [4];



		// creaRiga lists x from +20 down to -20, so its entries go from column 4 down to column 0.
		GameObject[] gos = creaRiga (-2);
		tiles [4] [4] = gos [0];
		tiles [3] [4] = gos [1];
		tiles [2] [4] = gos [2];
		tiles [1] [4] = gos [3];
		tiles [0] [4] = gos [4];

	}

	/// <summary>
	/// Mirror of aggiungiSud for z above 5: shift -10 on z, drop row 4, move rows down and create
	/// row 0 at z +20.
	/// </summary>
	public void aggiungiNord(){

		for (int colonna = 0; colonna < 5; colonna++) {
			for (int riga = 0; riga < 5; riga++) {
				tiles [colonna] [riga].transform.Translate (new Vector3 (0, 0, -10), Space.World);
			}
		}

		eliminaRiga (4);
		// Copying starts at the end being overwritten, so each entry is read before it is
		// replaced.
		tiles [0] [4] = tiles [0] [3];
		tiles [1] [4] = tiles [1] [3];
		tiles [2] [4] = tiles [2] [3];
		tiles [3] [4] = tiles [3] [3];
		tiles [4] [4] = tiles [4] [3];

		tiles [0] [3] = tiles [0] [2];
		tiles [1] [3] = tiles [1] [2];
		tiles [2] [3] = tiles [2] [2];
		tiles [3] [3] = tiles [3] [2];
		tiles [4] [3] = tiles [4] [2];

		tiles [0] [2] = tiles [0] [1];
		tiles [1] [2] = tiles [1] [1];
		tiles [2] [2] = tiles [2] [1];
		tiles [3] [2] = tiles [3] [1];
		tiles [4] [2] = tiles [4] [1];

		tiles [0] [1] = tiles [0] [0];
		tiles [1] [1] = tiles [1] [0];
		tiles [2] [1] = tiles [2] [0];
		tiles [3] [1] = tiles [3] [0];
		tiles [4] [1] = tiles [4] [0];



		GameObject[] gos = creaRiga (2);
		tiles [4] [0] = gos [0];
		tiles [3] [0] = gos [1];
		tiles [2] [0] = gos [2];
		tiles [1] [0] = gos [3];
		tiles [0] [0] = gos [4];

	}

	/// <summary>
	/// For x below -5: shift +10 on x, drop column 4, move columns up one index and create column 0
	/// at x -20.
	/// </summary>
	public void aggiungiOvest(){

		for (int colonna = 0; colonna < 5; colonna++) {
			for (int riga = 0; riga < 5; riga++) {
				tiles [colonna] [riga].transform.Translate (new Vector3 (10, 0, 0), Space.World);
			}
		}

		eliminaColonna (4);
		tiles [4] [0] = tiles [3] [0];
		tiles [4] [1] = tiles [3] [1];
		tiles [4] [2] = tiles [3] [2];
		tiles [4] [3] = tiles [3] [3];
		tiles [4] [4] = tiles [3] [4];

		tiles [3] [0] = tiles [2] [0];
		tiles [3] [1] = tiles [2] [1];
		tiles [3] [2] = tiles [2] [2];
		tiles [3] [3] = tiles [2] [3];
		tiles [3] [4] = tiles [2] [4];

		tiles [2] [0] = tiles [1] [0];
		tiles [2] [1] = tiles [1] [1];
		tiles [2] [2] = tiles [1] [2];
		tiles [2] [3] = tiles [1] [3];
		tiles [2] [4] = tiles [1] [4];

		tiles [1] [0] = tiles [0] [0];
		tiles [1] [1] = tiles [0] [1];
		tiles [1] [2] = tiles [0] [2];
		tiles [1] [3] = tiles [0] [3];
		tiles [1] [4] = tiles [0] [4];



		GameObject[] gos = creaColonna (-2);
		tiles [0] [0] = gos [0];
		tiles [0] [1] = gos [1];
		tiles [0] [2] = gos [2];
		tiles [0] [3] = gos [3];
		tiles [0] [4] = gos [4];
		}

	/// <summary>
	/// For x above 5: shift -10 on x, drop column 0, move columns down one index and create column
	/// 4 at x +20.
	/// </summary>
	public void aggiungiEst(){

		for (int colonna = 0; colonna < 5; colonna++) {
			for (int riga = 0; riga < 5; riga++) {
				tiles [colonna] [riga].transform.Translate (new Vector3 (-10, 0, 0), Space.World);
			}
		}

		eliminaColonna (0);
		tiles [0] [0] = tiles [1] [0];
		tiles [0] [1] = tiles [1] [1];
		tiles [0] [2] = tiles [1] [2];
		tiles [0] [3] = tiles [1] [3];
		tiles [0] [4] = tiles [1] [4];

		tiles [1] [0] = tiles [2] [0];
		tiles [1] [1] = tiles [2] [1];
		tiles [1] [2] = tiles [2] [2];
		tiles [1] [3] = tiles [2] [3];
		tiles [1] [4] = tiles [2] [4];

		tiles [2] [0] = tiles [3] [0];
		tiles [2] [1] = tiles [3] [1];
		tiles [2] [2] = tiles [3] [2];
		tiles [2] [3] = tiles [3] [3];
		tiles [2] [4] = tiles [3] [4];

		tiles [3] [0] = tiles [4] [0];
		tiles [3] [1] = tiles [4] [1];
		tiles [3] [2] = tiles [4] [2];
		tiles [3] [3] = tiles [4] [3];
		tiles [3] [4] = tiles [4] [4];



		GameObject[] gos = creaColonna (2);
		tiles [4] [0] = gos [0];
		tiles [4] [1] = gos [1];
		tiles [4] [2] = gos [2];
		tiles [4] [3] = gos [3];
		tiles [4] [4] = gos [4];

	}

	/// <summary>
	/// Creates five tiles under this object on the z line offset times 10, ordered from x +20 to x
	/// -20; the caller stores them.
	/// </summary>
	private GameObject[] creaRiga(int offset){
		GameObject[] gos = new GameObject[5];

		gos [0] = Instantiate (tile) as GameObject;
		gos [0].transform.parent = gameObject.transform;
		gos [0].transform.localPosition = new Vector3(20, 0, offset * 10);

		gos [1] = Instantiate (tile) as GameObject;
		gos [1].transform.parent = gameObject.transform;
		gos [1].transform.localPosition = new Vector3(10, 0, offset * 10);

		gos [2] = Instantiate (tile) as GameObject;
		gos [2].transform.parent = gameObject.transform;
		gos [2].transform.localPosition = new Vector3(0, 0, offset * 10);

		gos [3] = Instantiate (tile) as GameObject;
		gos [3].transform.parent = gameObject.transform;
		gos [3].transform.localPosition = new Vector3(-10, 0, offset * 10);

		gos [4] = Instantiate (tile) as GameObject;
		gos [4].transform.parent = gameObject.transform;
		gos [4].transform.localPosition = new Vector3(-20, 0, offset*10);


		return gos;

	}

	/// <summary>
	/// Same as creaRiga on an x line, ordered from z +20 to z -20 to match row indices 0 to 4.
	/// </summary>
	private GameObject[] creaColonna(int offset){
		GameObject[] gos = new GameObject[5];

		gos [0] = Instantiate (tile) as GameObject;
		gos [0].transform.parent = gameObject.transform;
		gos [0].transform.localPosition = new Vector3(offset*10, 0, 20);

		gos [1] = Instantiate (tile) as GameObject;
		gos [1].transform.parent = gameObject.transform;
		gos [1].transform.localPosition = new Vector3(offset*10, 0, 10);

		gos [2] = Instantiate (tile) as GameObject;
		gos [2].transform.parent = gameObject.transform;
		gos [2].transform.localPosition = new Vector3(offset*10, 0, 0);

		gos [3] = Instantiate (tile) as GameObject;
		gos [3].transform.parent = gameObject.transform;
		gos [3].transform.localPosition = new Vector3(offset*10, 0, -10);

		gos [4] = Instantiate (tile) as GameObject;
		gos [4].transform.parent = gameObject.transform;
		gos [4].transform.localPosition = new Vector3(offset*10, 0, -20);


		return gos;
		
	}

	/// <summary>
	/// Detaching first removes the tiles from this object's children at once, as Destroy only acts
	/// at the end of the frame; the caller then overwrites the stale array slots.
	/// </summary>
	private void eliminaColonna (int colonna){
		tiles [colonna] [0].transform.parent = null;
		tiles [colonna] [1].transform.parent = null;
		tiles [colonna] [2].transform.parent = null;
		tiles [colonna] [3].transform.parent = null;
		tiles [colonna] [4].transform.parent = null;

		Destroy (tiles [colonna] [0]);
		Destroy (tiles [colonna] [1]);
		Destroy (tiles [colonna] [2]);
		Destroy (tiles [colonna] [3]);
		Destroy (tiles [colonna] [4]);

	}

	/// <summary>
	/// Same as eliminaColonna for the five tiles of one row index.
	/// </summary>
	private void eliminaRiga (int riga){
		tiles [0] [riga].transform.parent = null;
		tiles [1] [riga].transform.parent = null;
		tiles [2] [riga].transform.parent = null;
		tiles [3] [riga].transform.parent = null;
		tiles [4] [riga].transform.parent = null;

		Destroy (tiles [0] [riga]);
		Destroy (tiles [1] [riga]);
		Destroy (tiles [2] [riga]);
		Destroy (tiles [3] [riga]);
		Destroy (tiles [4] [riga]);

	}



}
