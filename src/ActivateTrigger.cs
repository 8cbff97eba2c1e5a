/*
 * Turns on a target object, or else a script, when something enters the trigger, and turns it back
 * off after disableInSeconds if that is above zero.
 */
using UnityEngine;

public class ActivateTrigger : MonoBehaviour 
{
	public GameObject Target;
	public MonoBehaviour Script;
	public float disableInSeconds = 5f;
	
	void OnTriggerEnter()
	{
		if(Target)
		{
			Target.SetActive(true);
		}
		else if(Script)
		{
			Script.enabled = true;
		}
		
		// Each entry schedules another DisableTarget call, and the first one to run cancels the
		// rest. Entries at 0 s and 3 s with a 5 s delay disable once, at 5 s.
		if(disableInSeconds > 0) {
			Invoke("DisableTarget", disableInSeconds);
		}
	}
	
	void DisableTarget()
	{
		if(Target)
		{
			Target.SetActive(false);
		}
		else if(Script)
		{
			Script.enabled = false;
		}
		
		CancelInvoke("DisableTarget");
	}
}
