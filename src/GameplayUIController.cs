/*
 * Button handlers for the gameplay scene. Pause and resume work by setting Time.timeScale. Next,
 * replay and home reload scenes, and replay and home set timeScale back to 1 first. The drive
 * buttons are press-and-hold: each Down handler sets a public flag and its Up handler clears it,
 * for other code to poll.
 */
using UnityEngine;

public class GameplayUIController : MonoBehaviour
{
    public Canvas pauseCanvas;
    public Canvas ObjectivePanel;
    public bool isMoveLeft, isMoveRight, isMoveForward, isMoveBackward;
    private bool isPaused;
    private int levelno;
    private int unLockedLevels;
    void Start()
    {

    }
    void Update()
    {

    }

    public void OnHelp()
    {
        Debug.Log("I need Help");
    }
    public void OnMoreGames()
    {
        Application.OpenURL("market://search?q=pub:Sample Publisher");
    }
    public void OnPause()
    {
        isPaused = true;
        pauseCanvas.gameObject.SetActive(true);
        Time.timeScale = 0;

    }

    public void OnReady()
    {

        ObjectivePanel.gameObject.SetActive(false);
        Time.timeScale = 1;

    }

    public void OnResume()
    {
        Time.timeScale = 1;
        pauseCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves levelNumber on by one and unlocks that level if it is not unlocked yet; on level 3
    /// with 3 unlocked, both become 4. Reloading the scene lets GameplayController.Start read the
    /// new number and restore timeScale.
    /// </summary>
    public void OnNext()
    {
        levelno = PlayerPrefs.GetInt("levelNumber");
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");

        PlayerPrefs.SetInt("levelNumber", levelno + 1);

        if (unLockedLevels <= levelno)
        {
            PlayerPrefs.SetInt("unlockedLevels", levelno + 1);

        }
        Application.LoadLevel(Application.loadedLevel);

    }

    public void OnReplay()
    {
        Time.timeScale = 1;
        // Only OnPause sets isPaused, so AdsManager is called here only after a pause.
        if (isPaused)
        {
            AdsManager.showAdmobIntrestitialGP();
        }
        isPaused = false;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnHome()
    {
        Time.timeScale = 1;
        if (isPaused)
        {
            AdsManager.showAdmobIntrestitialGP();
        }
        isPaused = false;
        Application.LoadLevel("MainMenuScene");
    }
    public void OnRaceClickDown()
    {
        isMoveForward = true;
    }

    public void OnRaceClickUp()
    {
        isMoveForward = false;
    }
    public void OnBreakClickDown()
    {
        isMoveBackward = true;
    }
    public void OnBreakClickUp()
    {
        isMoveBackward = false;
    }
    public void OnRightClickDown()
    {
        isMoveRight = true;
    }

    public void OnRightClickUp()
    {
        isMoveRight = false;
    }
    public void OnLeftClickDown()
    {
        isMoveLeft = true;
    }

    public void OnLeftClickUp()
    {
        isMoveLeft = false;
    }
}
