/*
 * Wires up the pause dialog's buttons. Each assigned button plays the click sound on touch down
 * and acts on touch up. Main Menu loads MainMenuScene, Not Now restores timeScale and hides
 * PauseObj, and Restart reloads the current scene.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour {

	public GameObject MainMenuButton;
	public GameObject NotNowButton;
	public GameObject PauseObj;
	public GameObject Restart;
	private AudioScript mAudioScript;


	// Use this for initialization
	void Start () 
	{
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// A button field may be left unassigned; a null one is skipped and gets no listeners.
		if(MainMenuButton != null)
		{
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;
		}
		if(NotNowButton != null)
		{
			NotNowButton.GetComponent<DialogButton>().TouchDown_Click_Event += NotNowClickListener;
			NotNowButton.GetComponent<DialogButton>().TouchUp_Click_Event += NotNowUpClickListener;
		}
		if(Restart != null)
		{
			Restart.GetComponent<DialogButton>().TouchDown_Click_Event += RestartClickListener;
			Restart.GetComponent<DialogButton>().TouchUp_Click_Event += RestartUpClickListener;
		}
	}
	void MainMenuClickListener( GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void MainMenuUpClickListener( GameObject sender)
	{
		Application.LoadLevel("MainMenuScene");
	}
	void NotNowClickListener( GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void NotNowUpClickListener( GameObject sender)
	{
		// Undoes the zero timeScale set on pausing, so the race resumes.
		Time.timeScale = 1f;
		PauseObj.SetActive(false);
	}
	void RestartClickListener( GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void RestartUpClickListener( GameObject sender)
	{
		// Reloading the scene runs MainScript.Start again, which resets timeScale and the static
		// state.
		Application.LoadLevel(Application.loadedLevel);
	}


	
}
