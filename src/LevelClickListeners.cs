/*
 * Runs the level-selection screen. Start resets the time scale, shows an interstitial and reads
 * the unlocked-level count from PlayerPrefs. It hides the dark overlay for each unlocked level,
 * enables the colliders of only those bright buttons, then wires every button. Touch-down plays
 * the click sound. Touch-up on level N checks that N is unlocked, stores N as SelectedLevel and
 * loads scene LevelN, while Back returns to pony selection.
 */
using UnityEngine;

public class LevelClickListeners : MonoBehaviour {
    private AudioScript mAudioScript;
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
	public GameObject Level4;
	public GameObject Level5;
	public GameObject Back;
	void Start()
	{
		// timeScale is global and persists across scene loads, so this restores normal speed if an
		// earlier scene changed it.
		Time.timeScale = 1;
		StartAppManager.ShowStartApp_Interstitial();
		int levels = PlayerPrefs.GetInt("UnlockedLevels");
		// GetInt returns 0 for a missing key, so a first run stores 1 and unlocks only the first
		// level.
		if(levels ==0)
		{
			
			levels = 1;
			PlayerPrefs.SetInt("UnlockedLevels", levels);
		}
		
		GameObject darkButtons = GameObject.Find("DarkButtons");
		// Example: with 3 unlocked, dark children 0 to 2 are hidden, bright children 0 to 2 get
		// enabled colliders, and the rest up to MaxLevels stay disabled. Children are read by
		// index, so their order must match level order, and each parent needs at least that many
		// children.
		for(int i = 0; i < levels ; i++)
		{
			GameObject go = darkButtons.transform.GetChild(i).gameObject;
			if(i < levels)
			{
				go.SetActive(false);
			}			
		}
		
		GameObject brightButtons = GameObject.Find("BrightButtons");
		for(int i = 0; i < StaticVariables.MaxLevels ; i++)
		{
			GameObject go = brightButtons.transform.GetChild(i).gameObject;
			
			if(i < levels)
			{
				go.GetComponent<BoxCollider>().enabled = true;				
			}
			else
			{
				go.GetComponent<BoxCollider>().enabled = false;
			}
		}
        mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		Level1.GetComponent<DialogButton>().TouchDown_Click_Event += Level1ClickListener;
		Level1.GetComponent<DialogButton>().TouchUp_Click_Event += Level1UpClickListener;
		
		Level2.GetComponent<DialogButton>().TouchDown_Click_Event += Level2ClickListener;
		Level2.GetComponent<DialogButton>().TouchUp_Click_Event += Level2UpClickListener;
		Level3.GetComponent<DialogButton>().TouchDown_Click_Event += Level3ClickListener;
		Level3.GetComponent<DialogButton>().TouchUp_Click_Event += Level3UpClickListener;
		
		Level4.GetComponent<DialogButton>().TouchDown_Click_Event += Level4ClickListener;
		Level4.GetComponent<DialogButton>().TouchUp_Click_Event += Level4UpClickListener;

		Level5.GetComponent<DialogButton>().TouchDown_Click_Event += Level5ClickListener;
		Level5.GetComponent<DialogButton>().TouchUp_Click_Event += Level5UpClickListener;
		
		Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;
        mAudioScript.playMusic(-1);
	}
	
	 void AddClickListenerToButton(GameObject button)
	{
		int levels = PlayerPrefs.GetInt("UnlockedLevels");
		
	}
	
	void Level1ClickListener(GameObject sender)
	{
		// Only level 1 also records currentLevel on touch-down.
		PlayerPrefs.SetInt("currentLevel", 1);
        mAudioScript.playButtonClickSound();
	}
	void Level1UpClickListener(GameObject sender)
	{
		// A touch-up on a level not yet unlocked returns early and loads nothing; the same check
		// repeats for levels 2 to 5.
		int levels = PlayerPrefs.GetInt("UnlockedLevels");		
		if(levels < 1)
		{
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 1);
		Application.LoadLevel("Level1");
	}
	
	void Level2ClickListener(GameObject sender)
	{
        mAudioScript.playButtonClickSound();
	}
	void Level2UpClickListener(GameObject sender)
	{
		int levels = PlayerPrefs.GetInt("UnlockedLevels");		
		if(levels < 2)
		{
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 2);
		Application.LoadLevel("Level2");
	}
	
	void Level3ClickListener(GameObject sender)
	{
        mAudioScript.playButtonClickSound();
	}
	void Level3UpClickListener(GameObject sender)
	{
		int levels = PlayerPrefs.GetInt("UnlockedLevels");		
		if(levels < 3)
		{
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 3);
		Application.LoadLevel("Level3");
	}
	void Level4ClickListener(GameObject sender)
	{
        mAudioScript.playButtonClickSound();
	}
	void Level4UpClickListener(GameObject sender)
	{
		int levels = PlayerPrefs.GetInt("UnlockedLevels");		
		if(levels < 4)
		{
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 4);
		Application.LoadLevel("Level4");
	}
	void Level5ClickListener(GameObject sender)
	{
        mAudioScript.playButtonClickSound();
	}
	void Level5UpClickListener(GameObject sender)
	{
		int levels = PlayerPrefs.GetInt("UnlockedLevels");		
		if(levels < 5)
		{
			return;
		}
		PlayerPrefs.SetInt("SelectedLevel", 5);
		Application.LoadLevel("Level5");
	}
	void BackClickListener(GameObject sender)
	{
        mAudioScript.playButtonClickSound();
	}
	void BackUpClickListener(GameObject sender)
	{
		Application.LoadLevel("PonySelection");
	}
}
