/*
 * Counts a lap when the pony enters this trigger while WrongWay is true and WaypointReset has
 * reached Lap.Length hurdle passes. It then zeroes WaypointReset and shows the new count.
 */
using UnityEngine;

public class LapDetection : MonoBehaviour {
	
	public TextMesh LapCounterText;
	
	public GameObject[] Lap;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "PonyCollider")
		{
			if(StaticVariables.WrongWay == true && 
			   StaticVariables.WaypointReset >= Lap.Length)
		    {
				if(StaticVariables.WaypointReset >= Lap.Length)
				{
					StaticVariables.WaypointReset = 0;
				}				
				StaticVariables.LapCounter += 1;				
				LapCounterText.text = StaticVariables.LapCounter.ToString();				
			}
		}		
	}	
}
