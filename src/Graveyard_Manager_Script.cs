/*
 * Shows one grave per fallen hero in ten fixed slots, using the count saved under the "dead" key.
 * Heroes 1 to 10 place grave01, heroes 11 to 20 replace the same slots with grave02, and heroes 21
 * to 30 with grave03, so a slot's grave shows how many rounds of ten reached it. Counts above 30
 * add nothing more. A non-zero count also turns on the dwarf.
 */
using UnityEngine;
using UnityEngine.UI;

public class Graveyard_Manager_Script : MonoBehaviour {

	int deadHeroes = 0;

	public GameObject dwarf;
	public GameObject grave01, grave02, grave03;

	public GameObject graveposition001,
					  graveposition002,
					  graveposition003,
					  graveposition004,
					  graveposition005,
					  graveposition006,
					  graveposition007,
					  graveposition008,
					  graveposition009,
					  graveposition010;
	
	/// <summary>
	/// Slot table for ShowGraves: index i holds the grave of hero i, and the index wraps every ten
	/// heroes.
	/// </summary>
	GameObject[] gravesField = new GameObject[10];
	
	// Use this for initialization
	void Start () {

		deadHeroes = PlayerPrefs.GetInt ("dead");

		if (deadHeroes > 0) {
			dwarf.SetActive (true);
		}

		gravesField [0] = graveposition001;
		gravesField [1] = graveposition002;
		gravesField [2] = graveposition003;
		gravesField [3] = graveposition004;
		gravesField [4] = graveposition005;
		gravesField [5] = graveposition006;
		gravesField [6] = graveposition007;
		gravesField [7] = graveposition008;
		gravesField [8] = graveposition009;
		gravesField [9] = graveposition010;

		ShowGraves ();

	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.G)) {
			// Random.Range with int arguments excludes the upper bound, so the test count runs
			// from -1 to 49; -1 and 0 draw no graves.
			deadHeroes = Random.Range (-1, 50);
			print ("DEAD HEROES: " + deadHeroes);
			ShowGraves ();	
		}
	}

	void ShowGraves(){
		//clear graves
		GameObject[] oldGraves = GameObject.FindGameObjectsWithTag ("grave");
		for (int b = 0; b < oldGraves.Length; b++) {
			DestroyImmediate (oldGraves [b]);
		}
		//generate new grave
		for (int i = 0; i < deadHeroes; i++) {
			if (i < 10) {
				//clean graveposition001-010
				while (gravesField [i].transform.childCount > 0) {
					DestroyImmediate (gravesField [i].transform.GetChild (0).gameObject);
				}

				Instantiate (grave01, gravesField [i].transform);
			}else if (i >= 10 && i < 20){
				//clean graveposition011-020
				while (gravesField [i-10].transform.childCount > 0) {
					DestroyImmediate (gravesField [i-10].transform.GetChild (0).gameObject);
				}	
			
				Instantiate (grave02, gravesField [i-10].transform);
			}else if (i >= 20 && i < 30){
				//clean graveposition021-030
				while (gravesField [i-20].transform.childCount > 0) {
					DestroyImmediate (gravesField [i-20].transform.GetChild (0).gameObject);
				}
				
				Instantiate (grave03, gravesField [i-20].transform);
			}
		}

	}
		

}
