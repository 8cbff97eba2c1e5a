/*
 * Turns on rigidbody gravity when the object becomes visible. When the object leaves view it is
 * deactivated, unless UpdateOfScreen is set.
 */
using UnityEngine;

public class OnRendererVisibility : MonoBehaviour
{
	public bool EnableGravity;
	public bool UpdateOfScreen;
	
	public void OnBecameVisible ()
	{
		if(EnableGravity && GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().useGravity = true;
		}
	}

	public void OnBecameInvisible()
	{
		if(!UpdateOfScreen)
		{
			gameObject.SetActive(false);
		}
	}
}
