using UnityEngine;

/// <summary>
/// A touch button: press and release raise their events with the button's own object. A button whose
/// collider is disabled takes no touch.
/// </summary>
public class DialogButton : MonoBehaviour {
	public event System.Action<GameObject> TouchDown_Click_Event;
	public event System.Action<GameObject> TouchUp_Click_Event;

	void OnMouseDown()
	{
		if(TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}
	void OnMouseUp()
	{
		if(TouchUp_Click_Event != null)
			TouchUp_Click_Event(gameObject);
	}
}
