/*
 * Cycles a lava sprout while visible. Show runs every Duration seconds, starting after StartDelay,
 * and toggles state each time. On the calls that turn state on, it starts the particles and
 * enables Collider, but only if Interval has passed since the last burst. Leaving view stops the
 * cycle.
 */
using UnityEngine;

public class VolcanSprout : MonoBehaviour {
	
	public ParticleSystem Particles;
	public float StartDelay = 1.0f;
	public float Duration = 2.0f;
	public float Interval = 5.0f;
	public Collider Collider;
	
	private bool state = false;
	private float timer = 0.0f;
	
	public void OnBecameVisible ()
	{
		InvokeRepeating("Show", StartDelay, Duration);
	}

	public void OnBecameInvisible ()
	{
		CancelInvoke("Show");
	}
	
	public void Show () 
	{
		state = !state;
		
		// With StartDelay 1, Duration 2 and Interval 5: a burst at 1 s, off at 3, skipped at 5
		// because the timer is 6, off at 7, and a burst again at 9.
		if(state && timer <= Time.time)
		{
			GameManager.Audio.PlaySE(SoundEffect.LavaSprouts, 1.0f);
			Particles.Play();
			timer = Time.time + Interval;
			
			Collider.enabled = true;
		}
		else
		{
			Particles.Stop();
			Collider.enabled = false;
		}
	}
}
