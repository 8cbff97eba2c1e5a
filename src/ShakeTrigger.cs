/*
 * Shakes the camera with Power for Duration the first time the player enters. A quake sound plays
 * first unless SoundVolume is zero or below.
 */
using UnityEngine;

public class ShakeTrigger : MonoBehaviour 
{
	public Vector3 Power;
	public float Duration;
	public float SoundVolume = 1;
	private bool triggered = false;
	
	public void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !triggered)
		{
			triggered = true;
			
			if(SoundVolume > 0)
			{
				GameManager.Audio.PlaySE(SoundEffect.Quake, SoundVolume);
			}
			
			PlatformCamera.Instance.Shake(Power, Duration);
		}
	}
}
