/*
 * Level picker. unlockedLevels is raised to 1 when it reads as 0. Child 0 of each unlocked level
 * button from index 1 up is deactivated. A click loads the gameplay scene only for an unlocked
 * level.
 */
using UnityEngine;

public class LevelSelectionController : MonoBehaviour {
    public GameObject gameLevels;
	public int totalGameLevels;
    private int unLockedLevels;
	void Start () {
        AdsManager.showAdmobIntrestitial();
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        Debug.Log(unLockedLevels);
        if (unLockedLevels == 0)
        {
            PlayerPrefs.SetInt("unlockedLevels", 1);
            unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        }

		// With 3 levels unlocked, buttons 1 and 2 are changed and index 0 is left as it is.
		for (int i = 1; i < unLockedLevels; i++) 
		{
			gameLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
		}
    }
	void Update () {
	
	}

    public void OnLevelClick(int levelNo)
    {
        PlayerPrefs.SetInt("levelNumber", levelNo);
        if (levelNo <= unLockedLevels)
        {
            Application.LoadLevel("GamePlayScene1");
        }
    }

    public void OnBackClick()
    {
        Application.LoadLevel("MainMenuScene");
    }


}
