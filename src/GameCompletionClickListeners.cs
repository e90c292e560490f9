/*
 * Wires the buttons of an end-of-game dialog. Touch-down on each button plays the click sound
 * through the AudioScript on the HudCamera object, and touch-up loads a scene. Next goes to level
 * selection, Restart reloads the open scene by index, and Main Menu goes to the main menu scene.
 */
using UnityEngine;

public class GameCompletionClickListeners : MonoBehaviour {
	private AudioScript mAudioScript; 
	public GameObject NextButton;
	public GameObject MainMenuButton;
	public GameObject Restart;
	// Use this for initialization
	void Start () {
		// Every touch-down listener uses this reference.
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// A button left unassigned is skipped and gets no listeners.
		if(NextButton != null)
		{
			NextButton.GetComponent<DialogButton>().TouchDown_Click_Event += NextButtonClickListener;
			NextButton.GetComponent<DialogButton>().TouchUp_Click_Event += NextButtonUpClickListener;
		}
		if(MainMenuButton != null)
		{
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;
		}
		if(Restart != null)
		{
			Restart.GetComponent<DialogButton>().TouchDown_Click_Event += RestartClickListener;
			Restart.GetComponent<DialogButton>().TouchUp_Click_Event += RestartUpClickListener;
		}

	}

	void NextButtonClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void NextButtonUpClickListener(GameObject sender)
	{
		Application.LoadLevel("LevelSelection");
	}
	void RestartClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void RestartUpClickListener(GameObject sender)
	{
		// Reloading by the loadedLevel index restarts whichever level scene is open.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	
	void MainMenuClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void MainMenuUpClickListener(GameObject sender)
	{
		Application.LoadLevel("MainMenuScene");
	}
}
