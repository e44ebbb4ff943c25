/*
 * Reads the saved level number once at start, then every frame hides a fixed set of rectangles for
 * levels one to five and leaves all of them shown for any other level.
 */
using UnityEngine;

public class RectanglesController : MonoBehaviour {

	int levelNo;
	public GameObject [] rectangles;

	// Use this for initialization
	void Start () {

		// GetInt returns 0 when the key is missing, and 0 matches no branch below.
		levelNo = PlayerPrefs.GetInt ("levelNumber");
	}
	
	// Update is called once per frame
	void Update () {

		Debug.Log("Level No : " + levelNo);
		
		if (levelNo == 1) {
			
			rectangles [0].SetActive (false);
			rectangles [1].SetActive (false);
			rectangles [2].SetActive (false);
			rectangles [3].SetActive (false);

		}

		// Level 2 uses index 5, so the array needs at least six entries.
		if (levelNo == 2) {
			
			rectangles [1].SetActive (false);
			rectangles [3].SetActive (false);
			rectangles [4].SetActive (false);
			rectangles [5].SetActive (false);

		}

		if (levelNo == 3) {
			
			rectangles [0].SetActive (false);
			rectangles [4].SetActive (false);
			rectangles [5].SetActive (false);

		}

		if (levelNo == 4) {
			
			rectangles [4].SetActive (false);
			rectangles [2].SetActive (false);
			rectangles [3].SetActive (false);

		}

		if (levelNo == 5) {
			
			rectangles [0].SetActive (false);
			rectangles [2].SetActive (false);
			rectangles [4].SetActive (false);

		}

	}
}
