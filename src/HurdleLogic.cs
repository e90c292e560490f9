/*
 * Reacts to the pony at a hurdle. A collision sends a BarValue message to the SpeedBarManager on
 * Bar, and the first trigger entry advances the shared waypoint counters.
 */
using UnityEngine;

public class HurdleLogic : MonoBehaviour {
	
	public GameObject Bar;
	public bool OneCollision = true;
	// Use this for initialization
	void Start () {
	
	}
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "PonyCollider")
		{
			Bar.GetComponent<SpeedBarManager>().SendMessage("BarValue");
		}
	}
	void OnTriggerEnter(Collider other)
	{		
		
		if(other.gameObject.tag == "PonyCollider" && OneCollision == true)
		{
			// Once OneCollision is cleared, later entries add nothing.
			OneCollision = false;
			StaticVariables.currentWaypoint += 1;
			StaticVariables.WaypointReset += 1;
			print ("Hurdle Collide " + StaticVariables.currentWaypoint);
		}
	}
}
