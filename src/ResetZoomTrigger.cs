/*
 * Delay seconds after the first entry by any collider, resets the camera's custom zoom. Later
 * entries do nothing.
 */
using UnityEngine;
using System.Collections;

public class ResetZoomTrigger : MonoBehaviour
{
	public float Delay;
	private bool triggered;

	IEnumerator OnTriggerEnter ()
	{
		if(!triggered)
		{
			triggered = true;
			yield return new WaitForSeconds(Delay);
			PlatformCamera.Instance.ResetCustomZoom();
		}
	}
}
