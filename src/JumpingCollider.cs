/*
 * While a PlayerSidePony collider is inside this trigger, HurdleComes stays true, and entering
 * also plays Pony's Jump clip.
 */
using UnityEngine;

public class JumpingCollider : MonoBehaviour {

	public GameObject Pony;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "PlayerSidePony")
		{
			Pony.animation.Play("Jump");	
			StaticVariables.HurdleComes = true;
		}		
	}
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "PlayerSidePony")
		{
			StaticVariables.HurdleComes = false;
		}		
	}
}
