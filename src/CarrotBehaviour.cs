using UnityEngine;

public class CarrotBehaviour : MonoBehaviour {

	/// <summary>
	/// Sounds play through the HudCamera's AudioScript instead of on the carrot, so destroying the
	/// carrot does not cut the pickup sound.
	/// </summary>
	AudioScript mAudioScript;
	// Use this for initialization
	void Start () 
	{
		//referencing to the script of the audio
		mAudioScript= GameObject.Find("HudCamera").GetComponent<AudioScript>();
	}
	
	/// <summary>
	/// called when the collider attached with the carrot intersects with another collider
	/// </summary>
	/// <param name="collide">Other collider.</param>
	void OnTriggerEnter(Collider collide )
	{
		//If player+ the collider part with the carrots intersects
		if(collide.gameObject.tag=="PonyCollider")
		{
			//increase points of the total coin(carrot) taken
			StaticVariables.CoinCounter++;
			//play music element_get
			mAudioScript.playMusic(11);
			
			//delete the carrot
			Destroy(gameObject);
			
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This runs in every carrot's Update. While the counter sits at 3, each remaining carrot
		// sends BarValueIncrease every frame.
		if(StaticVariables.CoinCounter>=3)
		{
			StaticVariables.CoinCounter=3;
			
			//when user gets a full bar and another coin, send a message to speed bar object ( which is the speedometer)
			GameObject.Find ("bar").GetComponent<SpeedBarManager>().SendMessage("BarValueIncrease");
		}
	}
}
