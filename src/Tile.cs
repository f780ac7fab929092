using UnityEngine;
using System.Linq;

// installa dei geometri in particolare delle mesh di alberi andando a preferirne certi e poi casualmente prosegue con oggetti in pard e con mesh di alberi
public class Tile : MonoBehaviour {

	//Numero massimo di alberi che verranno inseriti nel quadrato
	public int AlberiMax;
	//Oggetti che possono essere spawnati
	public System.Collections.Generic.List<Spawn> Oggetti = new System.Collections.Generic.List<Spawn>();
	//mesh degli alberi (solo alberi perchè sono ogg legati al terreno)
	public System.Collections.Generic.List<GameObject> Alberi = new System.Collections.Generic.List<GameObject>();


	// Variabili che andrano a randomizzare gli oggetti in scala rotazione e posizione
	public int AngoloXMax = 5;
	public int AngoloZMax = 5;
	public int AngoloYMax = 180;

	public float ScalaMax = 1;
	public float ScalaMin = 0.5f;
	public float OffsetY = -0.1f;

	private MyRandom rnd = new MyRandom();

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("ending") == 1)
			return;

		int perc = rnd.Next (100);

		var perc_tot = Oggetti.Where (o => perc < o.Percentuale);

		if (perc_tot.Count () == 1 && aggiungiOggetto (perc_tot.First ().Oggetto))
			return;

		if (perc_tot.Count () != 0 && aggiungiOggetto (perc_tot.ElementAt (rnd.Next (perc_tot.Count ())).Oggetto))
			return;

		if (Alberi.Count () != 0 && AlberiMax != 0) {
			int quante_volte = rnd.Next (AlberiMax);
			for (int j = 0; j < quante_volte; j++) {
				aggiungiAlbero ();

			}
		}

	}

	private void aggiungiAlbero(int try_ = 0) {

		// Controllo che se non trova oggetti dopo 20 cicli esce dalla funzione
		if (try_ == 20)
			return;
		try_++;

		GameObject albero = Instantiate (Alberi [rnd.Next (Alberi.Count ())]) as GameObject;
		albero.transform.parent = transform;

		//restituisce con sottrazione oppure no il lato di X
		float offsetX = rnd.Next(10f)-5f;

		//restituisce con sottrazione oppure no il lato di Z
		float offsetZ = rnd.Next(10f)-5f;
		albero.transform.localPosition = new Vector3(offsetX, OffsetY, offsetZ);

		//Genera numero casuale tra 0 e AngoloXMax
		int angolo = rnd.Next (AngoloXMax);
		//Genera numero casuale tra 0 e AngoloYMax
		int angoloLat = rnd.Next (AngoloYMax);
		//Genera numero casuale tra 0 e AngoloZMax
		int angoloLat2 = rnd.Next (AngoloZMax);
		albero.transform.Rotate (new Vector3(angolo, angoloLat, angoloLat2));

		//Scala in proporzione (0 - 10 e poi diviso 10, per ScalaMax) => simulazione random 
		float scala = rnd.Next(10)/10f*ScalaMax;

		//Controllo se la scala è inferiore a min allora pongo pari a min
		if (scala < ScalaMin)
			scala = ScalaMin;
		albero.transform.localScale = new Vector3 (scala, scala, scala);

	}

	private bool aggiungiOggetto(GameObject oggetto, int try_ = 0) {
		if(oggetto.tag != "Untagged")
		if (GameObject.FindGameObjectsWithTag (oggetto.tag).Length > 0)
			return false;
		// Controllo che se non trova oggetti dopo 20 cicli esce dalla funzione
		if (try_ == 20)
			return false;
		try_++;
		GameObject go = Instantiate (oggetto) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3 (0, 0, 0);
		int r = rnd.Next (360);
		go.transform.Rotate (0, r, 0);
		return true;
	}


}
