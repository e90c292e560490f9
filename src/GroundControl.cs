/*
 * Drives the player's pony. Three seconds after Start, the shared StartGame flag is set, and from
 * then on Update steers by device tilt and moves the CharacterController forward each frame. The
 * jump button plays the Jump clip, and a coroutine restores Idle and re-enables the button near
 * the clip's end. While a jump is running, isjumped keeps Update from switching back to Gallop.
 */
using UnityEngine;
using System.Collections;

public class GroundControl : MonoBehaviour {

	public GameObject JumpButton;

	float rotateSpeed = 100f;
	
	bool isjumped;
	
	private Vector3 moveDirection = Vector3.zero;
	
	void Start()
	{
		JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event += JumpButtonClickListener;
		// StartingGame sets StartGame, which gates all steering and motion in Update.
		Invoke ("StartingGame", 3);
	}
	public void JumpAnimStop()
	{
		JumpButton.GetComponent<BoxCollider>().enabled = true;
		gameObject.animation.Play("Idle");
	}
    IEnumerator JumpContinue() {
        // Waits 0.2 s less than the Jump clip's length before handing control back.
        yield return new WaitForSeconds(animation["Jump"].length-0.2f);
		JumpAnimStop();
		isjumped = false;
	}

	public void JumpButtonClickListener(GameObject Sender)
	{

		gameObject.animation.Stop();
		animation["Jump"].speed = 1.3F;
		gameObject.animation.Play("Jump");
		// With its collider disabled, the button cannot start another jump until JumpAnimStop
		// re-enables it.
		JumpButton.GetComponent<BoxCollider>().enabled = false;
		isjumped = true;		
		StartCoroutine(JumpContinue());
	}
	void GameStart()
	{
		StaticVariables.StartGame = true;
	}
	
	void Update ()
	{
		
		if(StaticVariables.StartGame == true)
		{
			float newRotateSpeed = rotateSpeed * Time.smoothDeltaTime;
			
			// Tilt bands: an x of magnitude in (0.1, 0.3] turns at 20% of rotateSpeed, in (0.3,
			// 0.6] at 50%, and in (0.6, 1] at full speed; negative x turns one way and positive x
			// the other. Example: rotateSpeed 100 with smoothDeltaTime 0.0167 at 60 fps gives
			// 1.67° per frame at full speed, so x = -0.4 turns -0.83°. Values within ±0.1 or
			// beyond ±1 do not turn.
			if(Input.acceleration.x < -0.1 && Input.acceleration.x >= -0.3)
			{
				transform.Rotate(0f, -newRotateSpeed *0.2f, 0f);
			}			
			else if(Input.acceleration.x < -0.3 && Input.acceleration.x >= -0.6)
			{
				transform.Rotate(0f, -newRotateSpeed*0.5f, 0f);
			}
			else if(Input.acceleration.x < -0.6 && Input.acceleration.x >= -1f)
			{
				transform.Rotate(0f, -newRotateSpeed, 0f);
			}
			
			
			if(Input.acceleration.x > 0.1 && Input.acceleration.x <= 0.3)
			{
				transform.Rotate(0f, newRotateSpeed*0.2f, 0f);
			}			
			else if(Input.acceleration.x > 0.3 && Input.acceleration.x <= 0.6)
			{
				transform.Rotate(0f, newRotateSpeed*0.5f, 0f);
			}
			else if(Input.acceleration.x > 0.6 && Input.acceleration.x <= 1f)
			{
				transform.Rotate(0f, newRotateSpeed, 0f);
			}
			
			if(Input.acceleration.x == 0f &&  Input.acceleration.x <= 0.1 && Input.acceleration.x >= -0.1)
			{
				transform.Rotate(0f, 0, 0f);
			}
			
			CharacterController controller = GetComponent<CharacterController>();			
			
			// The forward step is 800 / 60 ≈ 13.3 units a second, scaled once by smoothDeltaTime:
			// at 60 fps, about 0.22 units per frame.
			moveDirection = new Vector3(0, 0, 800 / 60f);		   
		    moveDirection = transform.TransformDirection(moveDirection);			
			controller.Move(moveDirection * Time.smoothDeltaTime);

			if(!isjumped)
			{
				gameObject.animation.Play("Gallop");
			}
		}
	}
	void StartingGame()
	{
		StaticVariables.StartGame = true;
	}
}
