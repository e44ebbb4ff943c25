/*
 * Adjusts the score stored under the PlayerPrefs key "score" as the player's vehicle meets other
 * objects, and shows a message with a sound for each event. Colliding with an object named AICar
 * costs 50 points. Entering a trigger named signalAvoided also costs 50. Leaving a trigger named
 * RulesFollowed earns 25. Each message is shown when its event happens and hidden by a coroutine
 * two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AccidentController : MonoBehaviour {
	
	private int score;
	public Text ScoreText; 
	
	public Text accident;
	public Text signalAvoided;
	public Text rulesFollowed;
	public AudioSource accidentSound;
	public AudioSource rulesFollowedAudio;
	public AudioSource signalAvoidedAudio;
	
	private GameObject [] signals;

	// Use this for initialization
	private void Start () {
		signals = GameObject.FindGameObjectsWithTag("signalAvoided");
	}
	
	// Update is called once per frame
	private void Update () {
		ScoreText.text = string.Empty+ PlayerPrefs.GetInt("score");
	}
	
	//Called when a gameObject collide with another. 
	private void OnCollisionEnter(Collision col){
		
		if(col.gameObject.name == "AICar")
		{
			accidentSound.Play();
			Debug.Log("Accident !");
			score = PlayerPrefs.GetInt("score");
			score -= 50;
			PlayerPrefs.SetInt("score", score);
			
			Debug.Log("PlayerPrefs.GetIntscore  : "+ PlayerPrefs.GetInt("score"));
			ScoreText.text = "sfe"+PlayerPrefs.GetInt("score");
			accident.gameObject.SetActive(true);
			
			// The coroutine is started by name, so the string must match the method exactly. Two
			// hits within two seconds start two timers, and the first one to finish hides the
			// text.
			StartCoroutine("waitAccident");
		}
	}
	
	private IEnumerator waitAccident()
	{
		//yield on a new YieldInstruction that waits for 2 seconds.
		yield return new WaitForSeconds(2);
		accident.gameObject.SetActive(false);
	}
	
	private IEnumerator waitSignalAvoided()
	{
		yield return new WaitForSeconds(2);
		signalAvoided.gameObject.SetActive(false);
	}
	
	private IEnumerator waitRulesFollowed()
	{
		yield return new WaitForSeconds(2);
		rulesFollowed.gameObject.SetActive(false);
	}
	
	private IEnumerator waitGreen()
	{
		yield return new WaitForSeconds(1);
		rulesFollowed.gameObject.SetActive(true);
	}
	
	private void OnTriggerEnter(Collider col)
	{
		
		if(col.gameObject.name == "signalAvoided")
		{
			Debug.Log("Signal Avoided !");
			// Climbs two levels up from the entered trigger to reach the signal group, so the
			// trigger needs both a parent and a grandparent.
			GameObject signalChild = col.transform.parent.gameObject;
			GameObject signalParent = signalChild.transform.parent.gameObject;
			
			//If i do it this way, i can't automatically turn the immediate signal off unless
			// i label it :)
			Component[] signalRed = signalParent.GetComponentsInChildren<BoxCollider>();
			
				// Deactivates every BoxCollider object named signalAvoided under the group,
				// including the one just entered. GetComponentsInChildren skips inactive objects
				// by default, so the same group cannot charge the penalty a second time.
				foreach (BoxCollider collider in signalRed) {
					if(collider.gameObject.name == "signalAvoided")
					{
						collider.gameObject.SetActive(false);
						Debug.Log("traffic signals off");
						
					}
					Debug.Log("signalRed Counts : "+ signalRed.Length
								+ "collider.gameObject.name : "+collider.gameObject.name)	;
					
				}
			signalAvoidedAudio.Play();
			score = PlayerPrefs.GetInt("score");
			score -= 50;
			PlayerPrefs.SetInt("score", score);
			ScoreText.text = "sfe"+PlayerPrefs.GetInt("score");
			signalAvoided.gameObject.SetActive(true);
			StartCoroutine("waitSignalAvoided");
		}
		
	}
	
	private void OnTriggerExit(Collider col)
	{
		
		if(col.gameObject.name == "RulesFollowed")
		{
			// The reward applies only while the signal message is hidden, that is, not within two
			// seconds of that penalty.
			if(signalAvoided.gameObject.activeSelf == false){
				if(rulesFollowedAudio.isPlaying == false){
					rulesFollowedAudio.Play();
				}
				
				score = PlayerPrefs.GetInt("score");
				score += 25;
				PlayerPrefs.SetInt("score", score);
				ScoreText.text = "sfe"+PlayerPrefs.GetInt("score");
				// waitGreen shows the message after one second and waitRulesFollowed hides it
				// after two, so it is visible from about 1 s to 2 s after the trigger is left.
				StartCoroutine("waitGreen");
				StartCoroutine("waitRulesFollowed");
			}
		}
		
	}
	
}
