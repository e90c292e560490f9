/*
 * Runs a race scene. Awake gives the player the material at StaticVariables.PonyId and gives each
 * opponent a different material picked at random. Start resets the shared static state, finds the
 * AudioScript on the HudCamera object and hooks up the pause button's touch events. Each frame,
 * Update hides or shows the control buttons and counts down the start timer. Once
 * StaticVariables.LapCounter reaches NoofLaps, it saves the next unlocked level and schedules the
 * result screen.
 */
using UnityEngine;
using System.Collections.Generic;


public class MainScript : MonoBehaviour {

	public int NoofLaps;
	public float LapStartTime;
	public TextMesh TimeText;
	public GameObject Buttons;
	public GameObject MainCamera;
	public GameObject PauseScreen;
	public GameObject ResultScreen;
	public GameObject Pony;
	public GameObject Pause;
	public GameObject PauseObj;
	private AudioScript mAudioScript;
	private bool isonewin = true;
	private bool oneTimeAd = true;
	private bool oneLevelFailed;

	//Opponent
	public GameObject[] Opponent;

	//TEXTURE
	public Material[] positionTextures;
	/// <summary>
	/// Maps each material index to whether that material is still free; Awake fills it with one
	/// true entry per material.
	/// </summary>
	public Dictionary<int, bool> EnemyTexturePositionDictionary = new Dictionary<int, bool>();

	public GameObject Player;
	private int PositionIndex;
	private int PositionIndexDictionary;


	void Awake()
	{
		AdNetwork.PreLoad_AdMobInterstitial();
		for (int i=0; i<positionTextures.Length; i++) 
		{
			EnemyTexturePositionDictionary.Add(i,true);
		}
		Player.transform.GetChild(0).renderer.material = positionTextures[StaticVariables.PonyId];
		// Marks the player's material as taken so no opponent can draw it.
		EnemyTexturePositionDictionary[StaticVariables.PonyId]=false;
		for (int i=0; i<Opponent.Length; i++) 
		{

			PositionIndex = UnityEngine.Random.Range(0, positionTextures.Length);

			// Redraws until a free index comes up; the loop only ends while one remains, so
			// positionTextures must hold more entries than Opponent.
			while(	!EnemyTexturePositionDictionary[PositionIndex])
			{
				PositionIndex = UnityEngine.Random.Range(0, EnemyTexturePositionDictionary.Count);
			}
			Opponent[i].transform.GetChild(0).renderer.material = positionTextures[PositionIndex];
			EnemyTexturePositionDictionary[PositionIndex]=false;
		}
	}

	void Start () 
	{
		// Restores normal speed, because the pause and result screens leave timeScale at 0.
		Time.timeScale = 1f;
		StaticVariables.reset();
		 mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript >();
		 Pause.GetComponent<DialogButton>().TouchDown_Click_Event += PauseClickListener;
		 Pause.GetComponent<DialogButton>().TouchUp_Click_Event += PauseUpClickListener;
		mAudioScript.playMusic(-1);
	}
	void PauseClickListener( GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void PauseUpClickListener( GameObject sender)
	{
		// A zero timeScale makes deltaTime zero, which freezes the countdown until Not Now sets it
		// back to 1.
		Time.timeScale = 0f;
		StartAppManager.ShowStartApp_Interstitial();
		PauseObj.SetActive(true);
	}
	
	
	
	void Update ()
	{
		if(ResultScreen.activeInHierarchy || PauseScreen.activeInHierarchy || (!StaticVariables.StartGame))
		{
			Buttons.SetActive(false);
		}
		else if(!ResultScreen.activeInHierarchy || !PauseScreen.activeInHierarchy || (StaticVariables.StartGame))
		{
			Buttons.SetActive(true);

		}

		LapStartTime-=Time.deltaTime;
		// The cast truncates, so 3.7 shows as 3 and 0.9 already counts as GO.
		int Seconds=(int)LapStartTime;
		TimeText.text=Seconds.ToString();

		if(Seconds <=0)
		{
		
			TimeText.text="GO";
			Invoke("TimeTextVanish",2f);

		}

		if(NoofLaps<= StaticVariables.LapCounter)
		{
			//Unlock level
			int ChosenLevel =PlayerPrefs.GetInt("SelectedLevel")+1;
			int AchievedLevel = PlayerPrefs.GetInt("UnlockedLevels");
			if(ChosenLevel <= StaticVariables.MaxLevels && AchievedLevel < ChosenLevel)
			{
				
				PlayerPrefs.SetInt("UnlockedLevels",ChosenLevel);
				
			}
			else
			{
				
			}
			//Unlock level

			Invoke("WinAnimPlay",2f);
		}
			
	}


	void WinAnimPlay ()
	{
		Time.timeScale=0f;
		ResultScreen.SetActive(true);



		// Keeps the interstitial to a single showing even if WinAnimPlay is scheduled more than
		// once.
		if (oneTimeAd) 
		{
			oneTimeAd=false;
			AdNetwork.showAdMobInterstitial();
			
		}

	}

	void TimeTextVanish ()
	{
		TimeText.text=" ";
		// Clearing the text alone still leaves the renderer active, so it is switched off too.
		this.TimeText.GetComponent<MeshRenderer>().enabled=false;
	}
}
