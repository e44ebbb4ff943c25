/*
 * Two seconds after start, pauses the game by setting Time.timeScale to zero.
 */
using UnityEngine;
using System.Collections;

public class ObjectivesPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartCoroutine("wait");
	
	}

	IEnumerator wait()
	{

		yield return new WaitForSeconds(2);
		Time.timeScale = 0;
	}
}
