using UnityEngine;
using System.Collections;

public class UISplashScreen : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		// Awake runs before Start, so networks load before the interstitials are requested.
		AdsManager.loadNetworks();

	}

	void Start () {
		
		AdsManager.loadAdmobIntrestitial();
		AdsManager.loadAdmobIntrestitialGP();
		StartCoroutine(NextScene(2f));
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator NextScene(float waitTime)
	{
		Debug.Log("I am in this method");
		
		yield return new WaitForSeconds(waitTime);		
		
		Application.LoadLevel("MainMenuScene");
	}

}
