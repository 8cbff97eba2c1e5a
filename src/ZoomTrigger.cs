/*
 * Delay seconds after the first entry by any collider, applies a custom camera zoom with the given
 * offset, zoom and speed. Later entries are ignored.
 */
using UnityEngine;
using System.Collections;

public class ZoomTrigger : MonoBehaviour
{
	public float Zoom = 6;
	public float Speed = 1.5f;
	public Vector3 Offset = Vector3.zero;
	public float Delay;
	private bool triggered;

	IEnumerator OnTriggerEnter ()
	{
		if(!triggered)
		{
			triggered = true;
			yield return new WaitForSeconds (Delay);
			PlatformCamera.Instance.CustomZoom(Offset, Zoom, Speed);
		}
	}
}
