/*
 * A zone the player must sneak through. On entry it plays the target's active animation, marks the
 * player as inside and polls Check every 0.1 s. The first Check that finds the player not sneaking
 * fires once: it hides the signal, activates and plays the triggered animation with an optional
 * idle queued after it, plays a sound and records a stat by death type. Leaving stops polling and,
 * if nothing fired, stops the animation or switches it to idle.
 */
using UnityEngine;

public class SneakZone : MonoBehaviour 
{
	public DeathType Death;
	public Animation Target;
	public string ActiveAnimation;
	public string TriggeredAnimation;
	public string FinalIdleAnimation;
	public GameObject Signal;
	public SoundEffect SoundEffect = SoundEffect.Worm;
	public bool StopOnExit = true;
	/// <summary>
	/// Speeds for the active, triggered and final idle animations, in that order. The array needs
	/// at least three entries.
	/// </summary>
	public float[] AnimSpeed = new float[3] { 1f, 1f, 1f };
	public float GameOverDelay = 2;
	
	private bool triggered = false;
	private bool started = false;
	
	void Start()
	{
		// Each speed is set only for a named animation, so blank names are skipped.
		if(ActiveAnimation != string.Empty)
		{
			Target[ActiveAnimation].speed = AnimSpeed[0];
		}
		
		if(TriggeredAnimation != string.Empty)
		{			
			Target[TriggeredAnimation].speed = AnimSpeed[1];
		}
		
		if(FinalIdleAnimation != string.Empty)
		{			
			Target[FinalIdleAnimation].speed = AnimSpeed[2];
		}
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// started is never cleared, so only the first player entry starts polling.
		if(!started && hit.CompareTag("Player"))
		{
			started = true;
			
			if(!triggered && ActiveAnimation != string.Empty)
			{
				Target.CrossFade(ActiveAnimation);
			}
			
			InvokeRepeating("Check", 0, 0.1f);
			GameManager.Player.InsideSneakZone = true;
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.CompareTag("Player"))
		{
			CancelInvoke("Check");
			
			// The active animation is stopped or replaced only if it is still playing, StopOnExit
			// is on and the zone hasn't fired.
			if(!triggered && StopOnExit && Target.IsPlaying(ActiveAnimation))
			{
				if(FinalIdleAnimation == string.Empty)
				{
					Target.Stop();
				}
				else
				{
					Target.CrossFade(FinalIdleAnimation);
				}
			}
			
			GameManager.Player.InsideSneakZone = false;
		}
	}
	
	void Check()
	{
		if(!triggered && !GameManager.Player.Sneaking)
		{
			if(Signal != null) { Signal.SetActive(false); }
			
			GameManager.Player.InsideSneakZone = false;
			Target.gameObject.SetActive(true);
			
			Target.Play(TriggeredAnimation);
			
			// Queues the idle to follow the triggered clip once that clip finishes.
			if(Target.IsPlaying(TriggeredAnimation) && FinalIdleAnimation != string.Empty)
			{
				Target.CrossFadeQueued(FinalIdleAnimation);
			}
			
			GameManager.Audio.PlaySE(SoundEffect, 1.0f);
			
			if(Death == DeathType.Monster)
			{
				SaveSystem.Stats.Add("w_monsters", 1, Melmetra.GearJackBH.StatsType.Pickup);
			} 
			else if(Death == DeathType.Bridge)
			{
				SaveSystem.Stats.Add("f_bridges", 1, Melmetra.GearJackBH.StatsType.Pickup);
			} 
			
			// Marks the zone as fired, so later Check calls and exits leave the animations alone.
			triggered = true;
		}
	}
}
