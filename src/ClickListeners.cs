using UnityEngine;
using System.Collections;

public class ClickListeners : MonoBehaviour {

	bool isjumped;
	public Transform player;
	private int JumpAudioCount;
	public bool isJoyStickTouched;
	
	
	public GameObject JumpButton;
	public GameObject Pause;
	
	public GameObject PauseObj;
	
	public GameObject MainCamera;
	
	
	CharacterController controller;
	
	private Vector3 mainCameraActualPosition;
	
	AudioScript mAudioScript;
	
	// Use this for initialization
	void Start () 
	{
		
		controller=transform.GetComponent<CharacterController>();
		
		//listener added for jump button, a click listener
		JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event+=JumpButtonClickListener;
		
		//for pause button down and up listener
		Pause.GetComponent<DialogButton>().TouchDown_Click_Event+=PauseClickListener;
		// The click sound plays on press, while the ad and the pause screen wait for release.
		Pause.GetComponent<DialogButton>().TouchUp_Click_Event+=PauseUpClickListener;
		
		// Needs an object named HudCamera carrying AudioScript, or the call below throws.
		mAudioScript= GameObject.Find("HudCamera").GetComponent<AudioScript>();
		
		//play background sound
		mAudioScript.playMusic (-1);
		
		
	}
	//called when jump animation ends
	public void JumpAnimStop ()
	{
		JumpButton.GetComponent<BoxCollider>().enabled=true;
	}
	IEnumerator JumpContinue()
	{
		// AnimationState.length is not scaled by speed. A 1.0 s clip at speed 1.3 ends after about
		// 0.77 s, but this waits 0.8 s.
		yield return new WaitForSeconds(animation["Jump"].length - 0.2f);
		JumpAnimStop();
		isjumped = false;
	}
	
	/// <summary>
	/// Called when jumped button clicked
	/// </summary>
	/// <param name="Sender">Sender.</param>
	public void JumpButtonClickListener(GameObject Sender)
	{
		
		//all jump animation or all animation stopped
		animation.Stop ();
		//just jump
		animation["Jump"].speed =1.3f;
		animation.Play ("Jump");
		// Disabling the collider stops the touch button from retriggering mid-jump. The space key
		// calls this listener directly, and only while Jump is not playing.
		JumpButton.GetComponent<BoxCollider>().enabled=false;
		isjumped = true;
		
		StartCoroutine(JumpContinue());
		
	}
	
	void PauseClickListener (GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	void PauseUpClickListener (GameObject sender)
	{
		//show startapp ads
		StartAppManager.ShowStartApp_Interstitial();
		//activate pause screen
		PauseObj.SetActive(true);
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
		// isjumped stays true only until the next Update.
		if(isjumped)
			isjumped = false;
		
		
		if (Input.GetKeyDown("space"))
		{
			if(!animation.IsPlaying("Jump"))
			{
				isjumped=true;
				JumpButtonClickListener(JumpButton);
			}
			isJoyStickTouched=true;
			
		}
	}
}
