/*
 * Keeps the static flags that GameplayController reads for the player's vehicle. The front and
 * rear stop colliders set their flags on enter and clear them on exit. A pick or drop point sets
 * its flag when its tag matches the current point and the current objective step. Hitting a plan
 * or busStop tag sets the crash flag. GameplayController clears the pick, drop and crash flags.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour
{
    public static bool isLevelCompleted = false;
    private int score;
    private int hurdles;
    public UnityEngine.UI.Text countText;
    private int level_no;
    /// <summary>
    /// These flags are static, so all instances share them and they survive scene reloads.
    /// </summary>
    public static bool isLevelCrashed,isFrontColliderTriggered, isRearColliderTriggered, isDropPoint,isPickPoint;
    public GameObject levels;
    public AudioSource crashedSound;
	private Objectives myObjectives;
    
    public GameplayController gamePlayCont;

	void Start () 
	{
        level_no = PlayerPrefs.GetInt("levelNumber");
		//Reading LevelsAssets
		myObjectives = levels.transform.GetChild(level_no).GetChild(1).gameObject.GetComponent<Objectives>();
	}
	
	void OnTriggerEnter(Collider other)
	{
        if (other.collider.tag == "StopFrontCollider")
        {
            isFrontColliderTriggered = true;
        }
        else if (other.collider.tag == "StopRearCollider")
        {
            isRearColliderTriggered = true;
        }
       
        else if (PlayerPrefs.GetInt("levelNumber") == level_no && other.collider.tag == myObjectives.pickPointArray[myObjectives.pickObjectiveDone].tag && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick"))
        {
			Debug.Log(level_no + " = I am in Pick TriggerEnter = " + isPickPoint);
            isPickPoint = true;
        }
        // This is a separate if rather than an else-if, so the drop check runs even when a stop
        // collider matched above. objectiveDone must stay within objectiveSeq.
        if (PlayerPrefs.GetInt("levelNumber") == level_no && other.collider.tag == myObjectives.dropPointArray[myObjectives.dropObjectiveDone].tag && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop"))
        {
			Debug.Log(level_no + " = I am in Drop TriggerEnter = " + isDropPoint);
            isDropPoint = true;
        }
	}

  

    void OnTriggerExit(Collider other)
    {
        if (other.collider.tag == "StopFrontCollider")
        {
            isFrontColliderTriggered = false;
        }
        else if (other.collider.tag == "StopRearCollider")
        {
            isRearColliderTriggered = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "plan" || collision.collider.tag=="busStop")
        {
            Debug.Log("CRASHED COLLISION");
            crashedSound.Play();
            isLevelCrashed = true;
        }
    }
}
