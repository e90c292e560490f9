using UnityEngine;

/// <summary>
/// The speed bar, on the object named "bar": its fill is the transform's localScale.x.
/// </summary>
public class SpeedBarManager : MonoBehaviour {

	// Sent while three carrots are held: the bar shows full.
	void BarValueIncrease()
	{
		Fill(1f);
	}
	// Sent when the pony knocks a hurdle: the carrots are lost and the bar shows empty.
	void BarValue()
	{
		StaticVariables.CoinCounter = 0;
		Fill(0f);
	}
	void Fill(float value)
	{
		Vector3 scale = transform.localScale;
		scale.x = value;
		transform.localScale = scale;
	}
}
