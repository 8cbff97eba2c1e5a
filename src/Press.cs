/*
 * A pressing hazard that sets its press animation speed and shakes the camera, playing its sound,
 * when PlaySound is called. It is enabled only while visible.
 */
using UnityEngine;

public class Press : MonoBehaviour 
{
	public float Speed = 1;
	private Animation _animation;
	public Vector3 Power = Vector3.one;
	public string AnimationName = "Press-Close";
	public float Duration = 0.5f;
	
	public void Start()
	{	
		// _animation is fetched only when Speed differs from 1, so otherwise it stays unassigned.
		if(Speed != 1)
		{
			_animation = GetComponent<Animation>();
			_animation[AnimationName].speed = Speed;
		}
	}
	
	public void PlaySound()
	{
		if(SaveSystem.Settings.AudioEnabled)
		{
			GetComponent<AudioSource>().Play();
		}
		
		// The shake happens even when audio is off.
		PlatformCamera.Instance.Shake(Power, Duration);
	}

	public void OnBecameVisible ()
	{
		enabled = true;
	}

	public void OnBecameInvisible()
	{
		enabled = false;
	}
}
