/*
 * Measures average frame time over windows of about one second and draws it in a fixed-size GUI
 * box at GUIPosition.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	
	public Vector2 GUIPosition = Vector2.zero;

	private float currentFrameTime;
	private float currentTime;
	private int frameCount;

	private void Start() {
		Application.targetFrameRate = 1000;
		
		this.currentFrameTime = 0;
		this.currentTime = 0;
		this.frameCount = 0;
	}
	
	private void Update()
	{
		this.currentTime += Time.deltaTime;
		if (this.currentTime > 1)
		{
			// Example: 60 frames counted in a window gives 1000 / 60 ≈ 16.7 ms. A window closes on
			// the first frame after currentTime passes 1 second.
			this.currentFrameTime = 1000.0f / this.frameCount;
			this.currentTime = 0;
			this.frameCount = 0;
		}
		// The count is bumped after the check, so the frame that closes a window begins the next
		// count at 1.
		this.frameCount++;
	}
  
	private void OnGUI()
	{
		GUI.Box(new Rect(GUIPosition.x, GUIPosition.y, 200, 25), "Current frametime: "+this.currentFrameTime+" ms");
	}   

}
