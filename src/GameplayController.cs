/*
 * Runs one level of a pick-up and drop-off round. Start reads levelNumber from PlayerPrefs,
 * activates that child of levels, takes its Objectives component, places the player and sets a
 * countdown that TimerDecrease ticks each second. A pick or drop takes two phases: FixedUpdate
 * starts a five-second slider while the vehicle holds both stop colliders at the right point, and
 * Update completes the step when the slider empties, advancing the Objectives indices and adding
 * to the stored score. Update also ends the level at 0:00, when all objectives are done, or on
 * LevelStatus's static completion and crash flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameplayController : MonoBehaviour
{
    public Canvas completedCanvas, GameCompletedCanvas, failedCanvas, timeUp, crashedCanvas;
    public AudioSource enteringPoint, time_decrease, level_won, level_failed, game_completed;
    public GameObject directionalArrow;
    public Transform targetArrow;

    public Text ScoreText;
    public Slider timeSlider;

    private int score;
    private int levelno;
    private LevelStatus levelStatusObject;
    private int unLockedLevels;

    public GameObject[] outsideLevel_1_Civilians,
    outsideLevel_2_Civilians,
    outsideLevel_3_Civilians,
    outsideLevel_4_Civilians,
    outsideLevel_5_Civilians,
    outsideLevel_6_Civilians,
    outsideLevel_7_Civilians,
    outsideLevel_8_Civilians,
    outsideLevel_9_Civilians,
    outsideLevel_10_Civilians;
    /// <summary>
    /// Holds outsideLevel_1_Civilians at index 0; Start takes level N's set at index N - 1, the set
    /// that its pick-up hides.
    /// </summary>
    private List<GameObject[]> outsideLevel_Civilians = new List<GameObject[]>();

    private GameObject[] outsideCivilians;
    public GameObject inside_civilian1, inside_civilian2;

    private bool civilian_Picked, civilian_Dropped;

    public Transform[] playerStartPos;
    public GameObject player;

    public GameObject levels;

    /// <summary>
    /// Set while a pick or drop countdown runs, so FixedUpdate starts only one InvokeRepeating at a
    /// time. Static fields survive scene reloads, so Start clears it.
    /// </summary>
    public static bool isSliderLoading;

    public float []startTime;
    private float timeRemaining;
    private float percent;
    
    private Objectives myObjectives;
    private bool isLevelCompleted;

    public Text timeText, LevelText;
    private int seconds;
    private int minutes;
    private bool timesup;

    private static int showAds = 3;

    void Start()
    {
        timesup = false;
        // The first tick comes one second after Start, then one every second after that; Update's
        // 0:00 check depends on these ticks.
        InvokeRepeating("TimerDecrease", 1f, 1.0f);
        outsideLevel_Civilians.Add(outsideLevel_1_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_2_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_3_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_4_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_5_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_6_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_7_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_8_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_9_Civilians);
        outsideLevel_Civilians.Add(outsideLevel_10_Civilians);
		
		
		
        //Levels
        levelno = PlayerPrefs.GetInt("levelNumber");
		
        // levelNumber indexes the children of levels directly. The second child of that level
        // object must carry the Objectives component, the same one LevelStatus reads.
        levels.transform.GetChild(levelno).gameObject.SetActive(true);
		//Reading LevelsAssets
        myObjectives = levels.transform.GetChild(levelno).GetChild(1).gameObject.GetComponent<Objectives>();



        //Score
        score = PlayerPrefs.GetInt("score");
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");

        //Civilians

        //OutSide Civilians
        outsideCivilians = outsideLevel_Civilians[levelno - 1];

        //Inside Civilians
        inside_civilian1.gameObject.SetActive(false);
        inside_civilian2.gameObject.SetActive(false);


        //TimeScale
        Time.timeScale = 1;

        // The stop-collider flags are static and are not reset here, so the slider is hidden only
        // when neither flag is still set.
        if (!LevelStatus.isFrontColliderTriggered && !LevelStatus.isRearColliderTriggered)
        {
            timeSlider.gameObject.SetActive(false);
            Time.timeScale = 1;
        }


        if (PlayerPrefs.GetInt("levelNumber") == levelno)
        {
            // Clears pick and drop flags left over from an earlier load, since LevelStatus keeps
            // them in static fields.
            LevelStatus.isDropPoint = false;
            LevelStatus.isPickPoint = false;


            civilian_Picked = false;
            civilian_Dropped = false;
            isSliderLoading = false;

            // Start positions sit one below the level number: level 1 uses playerStartPos[0]. The
            // clock starts at minutes:seconds, e.g. 1:50, which is 110 seconds.
            if (levelno == 1)
            {
                player.transform.position = playerStartPos[0].transform.position;
				//levelsTime
                seconds = 50;
                minutes = 1;
            }

            else if (levelno == 2)
            {
                player.transform.position = playerStartPos[1].transform.position;
                seconds = 10;
                minutes = 3;
            }
            else if (levelno == 3)
            {
                player.transform.position = playerStartPos[2].transform.position;
                seconds =20;
                minutes = 3;
            }
            else if (levelno == 4)
            {
                player.transform.position = playerStartPos[3].transform.position;
                seconds = 30;
                minutes =3;
            }
            else if (levelno == 5)
            {
                player.transform.position = playerStartPos[4].transform.position;
                seconds = 50;
				minutes =3;
            }
            else if (levelno == 6)
            {
                player.transform.position = playerStartPos[5].transform.position;
            }

            else if (levelno == 7)
            {
                player.transform.position = playerStartPos[6].transform.position;
            }
            else if (levelno == 8)
            {
                player.transform.position = playerStartPos[7].transform.position;
            }

            else if (levelno == 9)
            {
                player.transform.position = playerStartPos[8].transform.position;
            }

            else if (levelno == 10)
            {
                player.transform.position = playerStartPos[9].transform.position;
            }
        }
		
    }
	
	void TimerIncrease () 
	{
		if(seconds.Equals(60))
		{
			seconds = 0;
			minutes++;
		}
		else
		{
			seconds++;
		}
		
		if(seconds < 10 && minutes < 10)
		{
			timeText.text = "0"+minutes.ToString()+":0"+seconds.ToString();
		}
		
		else if(seconds >=10 && minutes < 10)
		{
			timeText.text = "0"+minutes.ToString()+":"+seconds.ToString();
		}
		
		else if(seconds >=10 && minutes > 10)
		{
			timeText.text = minutes.ToString()+":"+seconds.ToString();
		}
	}
	void TimerDecrease () 
	{
		// At m:00 the clock borrows a minute, so 1:00 becomes 0:59. At 0:00 it stays 0:00, which
		// Update treats as time up.
		if(seconds.Equals(0))
		{
			if(minutes == 0 && seconds == 0){seconds = 0;}
			else{seconds = 59;}

			if(minutes >0){minutes--;}
			
		}
		else
		{
			seconds--;
		}

		// Pads both fields to two digits, so 1:5 shows as 01:05. The clocks that Start sets stay
		// under ten minutes, so the first two branches cover them.
		if(seconds < 10 && minutes < 10)
		{
			timeText.text = "0"+minutes.ToString()+":0"+seconds.ToString();
		}
		
		else if(seconds >=10 && minutes < 10)
		{
			timeText.text = "0"+minutes.ToString()+":"+seconds.ToString();
		}
		
		else if(seconds >=10 && minutes > 10)
		{
			timeText.text = minutes.ToString()+":"+seconds.ToString();
		}
	}



    /// <summary>
    /// Each call removes one of the five counted seconds and maps what is left onto 0 to 100: 4
    /// gives 80, 3 gives 60, and the fifth call gives 0. Update takes that 0 as completion of the
    /// pick or drop.
    /// </summary>
    void decreaseHealthBar()
    {
            timeRemaining--;

            //Calculate the percentage and update the progressbar
            percent = Mathf.Round(timeRemaining / 5 * 100);
            timeSlider.value = percent;
            time_decrease.Play();
    }


    void FixedUpdate()
    {
        // Shows the field, which is refreshed from PlayerPrefs only in Start and on a pick or
        // drop. Score changes written elsewhere therefore appear here at the next of those events.
        ScoreText.text = score + string.Empty;
        // Both stop flags being set means the vehicle sits between the stop colliders. The
        // countdown starts only if the current objectiveSeq step matches the point the vehicle is
        // at.
        if (LevelStatus.isFrontColliderTriggered && LevelStatus.isRearColliderTriggered && !isSliderLoading)
        {
            if (PlayerPrefs.GetInt("levelNumber") == levelno && LevelStatus.isPickPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick"))
            {
                Debug.Log("i am in pick fixed update" + civilian_Dropped);
                isSliderLoading = true;
                timeSlider.gameObject.SetActive(true);
                timeRemaining = 5;
                // The first tick comes after 0.01 seconds and then one every second, so the slider
                // reaches 0 about four seconds after it starts.
                InvokeRepeating("decreaseHealthBar", 0.01f, 1.0f);
            }

            if (PlayerPrefs.GetInt("levelNumber") == levelno && LevelStatus.isDropPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop"))
            {
                Debug.Log("i am in drop fixed update" + civilian_Dropped);
                isSliderLoading = true;
                timeSlider.gameObject.SetActive(true);
                timeRemaining = 5;
                InvokeRepeating("decreaseHealthBar", 0.01f, 1.0f);
            }
        }

        // Leaving either stop collider cancels the countdown and refills the slider to 100, so a
        // pick or drop needs the vehicle held in place for the whole count.
        if (!(LevelStatus.isFrontColliderTriggered && LevelStatus.isRearColliderTriggered))
        {
            Debug.Log(LevelStatus.isFrontColliderTriggered + "" + LevelStatus.isRearColliderTriggered);
            isSliderLoading = false;
            timeSlider.gameObject.SetActive(false);
            
            CancelInvoke("decreaseHealthBar");
            timeSlider.value = 100;
        }
    }
    void Update()
    {
		LevelText.text = string.Empty+levelno;
		// timesup makes this branch run only once. The coroutine freezes the game two seconds
		// later, so the sound and canvas show first.
		if(!timesup && seconds == 0 && minutes == 0)
		{

            level_failed.Play();
            timeUp.gameObject.SetActive(true);
            StartCoroutine(wait());
			timesup = true;
		}
        // Points the arrow at the current arrowDirectionDone target. The pick and drop steps below
        // clamp that index to the last entry of arrowDirection.
        directionalArrow.transform.LookAt(myObjectives.arrowDirection[myObjectives.arrowDirectionDone].transform);
        // isLevelCompleted makes this branch run only once. Level 5 shows the game-completed
        // canvas, and any other level shows the level-completed canvas.
        if (myObjectives.isAllObjectivesDone && !isLevelCompleted)
        {
            AdsManager.showAdmobIntrestitialGP();
            if (levelno == 5)
            {

                GameCompletedCanvas.gameObject.SetActive(true);
                LevelStatus.isLevelCompleted = false;
                game_completed.Play();
                Debug.Log("game completed bro");

            }
            else
            {
                Debug.Log("game level completed bro");
                level_won.Play();
                completedCanvas.gameObject.SetActive(true);
                LevelStatus.isLevelCompleted = false;
            }
			StartCoroutine(wait());
            isLevelCompleted = true;

        }

        // Completes a pick once the slider has emptied at the current pick point: the outside
        // civilians are hidden and the two inside ones are shown.
        if (PlayerPrefs.GetInt("levelNumber") == levelno &&  timeSlider.value == 0 && LevelStatus.isPickPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick") )
        {
            Debug.Log("I am in pick now");
            enteringPoint.Play();

                for (int i = 0; i < outsideCivilians.Length; i++)
                {
                    outsideCivilians[i].gameObject.SetActive(false);
                }
                inside_civilian1.gameObject.SetActive(true);
                inside_civilian2.gameObject.SetActive(true);
                civilian_Picked = true;
                LevelStatus.isPickPoint = false;
                
                CancelInvoke("decreaseHealthBar");
                // pickObjectiveDone and arrowDirectionDone stop at the last index of their arrays;
                // with two pick points, pickObjectiveDone goes from 0 to 1 and stays at 1.
                // objectiveDone, by contrast, always moves on to the next objectiveSeq step.
                if (myObjectives.pickObjectiveDone < myObjectives.pickPointArray.Length - 1)
                {
                    myObjectives.pickObjectiveDone++;
                }

                if (myObjectives.arrowDirectionDone < myObjectives.arrowDirection.Length - 1)
                {
                    Debug.Log("arrowDirectionDone : " + myObjectives.arrowDirectionDone);
                    myObjectives.arrowDirectionDone = myObjectives.arrowDirectionDone + 1;
                }

                myObjectives.objectiveDone++;
                // Reads the stored score first so that penalties written by other scripts are
                // kept, then adds 500 and saves it.
                score = PlayerPrefs.GetInt("score");
                score = score + 500;
                PlayerPrefs.SetInt("score", score);
                ScoreText.animation.Play();

                
        }


        // Completes a drop the same way: the inside civilians are hidden, the drop and arrow
        // indices advance with the same clamping, and 1000 is added.
        if (PlayerPrefs.GetInt("levelNumber") == levelno && timeSlider.value == 0 && LevelStatus.isDropPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop"))
        {

            Debug.Log("I am in drop now");
            inside_civilian1.gameObject.SetActive(false);
            inside_civilian2.gameObject.SetActive(false);
            
                civilian_Picked = false;
                CancelInvoke("decreaseHealthBar");
                LevelStatus.isDropPoint = false;

                if (myObjectives.dropObjectiveDone < myObjectives.dropPointArray.Length - 1)
                {
                    myObjectives.dropObjectiveDone++;
                }

                if (myObjectives.arrowDirectionDone < myObjectives.arrowDirection.Length - 1)
                {
                    myObjectives.arrowDirectionDone = myObjectives.arrowDirectionDone + 1;
                }

                myObjectives.objectiveDone++;

                score = PlayerPrefs.GetInt("score");
                score = score + 1000;
                PlayerPrefs.SetInt("score", score);
                ScoreText.animation.Play();

               

        }

        // Reacts to the static completion flag and clears it at once, so the canvas and sound fire
        // once each time the flag is set.
        if (LevelStatus.isLevelCompleted)
        {
            Debug.Log("game completed");
            if (levelno == 5)
            {

                GameCompletedCanvas.gameObject.SetActive(true);
                LevelStatus.isLevelCompleted = false;
                Debug.Log("game completed bro");

            }
            else
            {
                Debug.Log("game level completed bro");
                level_won.Play();
                completedCanvas.gameObject.SetActive(true);
                LevelStatus.isLevelCompleted = false;
            }
			StartCoroutine(wait());
        }


        // LevelStatus sets this flag on hitting a plan or busStop tag. Unlike the other endings,
        // the game freezes at once, and clearing the flag makes this branch run once.
        if (LevelStatus.isLevelCrashed)
        {
            AdsManager.showAdmobIntrestitialGP();
            level_failed.Play();
            crashedCanvas.gameObject.SetActive(true);
            LevelStatus.isLevelCrashed = false;
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the two seconds pass only while timeScale is still 1.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
    }
}
