/*
 * Makes the target's material fully transparent black when the player enters the trigger.
 */
using UnityEngine;

public class AlphaTrigger : MonoBehaviour
{
	public GameObject Target;
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player"))
		{
			// Reading material gives this renderer its own material instance.
			Target.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		}
	}
}
