/*
 * Sets StaticVariables.NoTranslation to true while a PonyCollider-tagged collider is inside this
 * trigger, and false when it leaves.
 */
using UnityEngine;

public class NoTranslationPlz : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="PonyCollider") 
		{
			StaticVariables.NoTranslation=true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="PonyCollider") 
			
		{
			StaticVariables.NoTranslation=false;
		}
	}

}
