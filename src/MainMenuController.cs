using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public Canvas exitCanvas;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
       
        // GetKeyDown is true only in the frame Escape goes down, so holding it shows the ad and
        // the prompt once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdsManager.showAdmobIntrestitial();
            exitCanvas.gameObject.SetActive(true);
        }
	
	}

	public void OnPlay(){

		Application.LoadLevel("LevelSelectionScene");
	}

	public void OnMoreGames(){

		Application.OpenURL("market://search?q=pub:Sample Publisher");

	}
	public void OnRateUs(){

		Application.OpenURL("market://details?id=com.example.app");

	}

	/// <summary>
	/// Same steps as the Escape path in Update: ad first, then the exit prompt.
	/// </summary>
	public void OnExit(){
        AdsManager.showAdmobIntrestitial();
        exitCanvas.gameObject.SetActive(true);
	}
    public void OnSettings()
    {

	}

    public void OnYes()
    {
		Application.Quit();
    }
	
    public void OnNo()
    {
		exitCanvas.gameObject.SetActive(false);
    }
}
