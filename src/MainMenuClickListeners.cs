/*
 * Runs the main menu. Start loads the ad networks, shows a Unity Ads advertisement, resets the
 * time scale and wires the Sound, Play and Rate Us buttons. It then starts music through the
 * AudioScript on HudCamera and picks the sound icon from the shared soundsEnabled flag. The sound
 * button flips that flag and swaps the icon and music, Play goes to pony selection, Rate Us opens
 * a store page, and Escape quits.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuClickListeners : MonoBehaviour {
	
	private AudioScript mAudioScript;
	public GameObject Sound;
	public GameObject Play;
	public GameObject RateUs;
	
	void Start()
	{
		AdNetworkID_Android.LoadAdNetworks();
		Advertisement.Show();
		Time.timeScale = 1;
		Sound.GetComponent<DialogButton>().TouchDown_Click_Event += SoundClickListener;
		Play.GetComponent<DialogButton>().TouchDown_Click_Event += PlayClickListener;
		Play.GetComponent<DialogButton>().TouchUp_Click_Event += PlayUpClickListener;
		
		RateUs.GetComponent<DialogButton>().TouchDown_Click_Event += RateUsClickListener;
		RateUs.GetComponent<DialogButton>().TouchUp_Click_Event += RateUsUpClickListener;
		
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		if(StaticVariables.soundsEnabled == true)
		{						
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("sound", typeof(Sprite)) as Sprite;
		}
		else
		{
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;
		}
	}
	void RateUsClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void RateUsUpClickListener(GameObject sender)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kids.pony.horse.race");
	}
	
	void SoundClickListener(GameObject sender)
	{		
		// soundsEnabled is static, so the choice carries into other scenes for as long as the app
		// runs.
		StaticVariables.soundsEnabled = !StaticVariables.soundsEnabled;
		
		if(StaticVariables.soundsEnabled == true)
		{						
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sound", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-1);
		}
		else
		{	
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("SoundOff", typeof(Sprite)) as Sprite;	
			mAudioScript.playMusic(-2);
		}
	}
	
	void PlayClickListener(GameObject sender)
	{
       	mAudioScript.playButtonClickSound();
	}
	void PlayUpClickListener(GameObject sender)
	{
		Application.LoadLevel("PonySelection");
	}
	
	void Update()
	{
		// On Android the back button is reported as KeyCode.Escape, so it quits from this menu.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}
}
