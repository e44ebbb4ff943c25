/*
 * Adds the pick point and drop point counts into one objective total at start, then each frame
 * logs that total and raises isAllObjectivesDone once objectiveDone equals it.
 */
using UnityEngine;

public class Objectives : MonoBehaviour {

	public GameObject [] pickPointArray;
	public GameObject [] dropPointArray;
	public GameObject [] arrowDirection;

	public int totalObjectives;
	public int objectiveDone;
	public int pickObjectiveDone;
	public int dropObjectiveDone;
	public int arrowDirectionDone;
	
	public bool isAllObjectivesDone;

	public string [] objectiveSeq;
	
	// Use this for initialization
	void Start () {
	
		totalObjectives = pickPointArray.Length;
		totalObjectives = totalObjectives + dropPointArray.Length;

	}
	
	// Update is called once per frame
	void Update () {
	
		Debug.Log("totalObjectives :" + totalObjectives);

		// An exact match is needed, and nothing here sets the flag back to false.
		if(totalObjectives == objectiveDone)
		{
			isAllObjectivesDone = true;
		}
	}

	

}
