/*
 * A configurable trigger that runs one action (activating, deactivating or animating a target) and
 * then can play a sound, shake the camera and add to a stat. TriggerOn picks when DoTrigger runs:
 * at Start, on player enter or exit, or on click. Subclasses can override these hooks or DoTrigger
 * itself.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class SmartTrigger : MonoBehaviour 
{
	public TriggerAction Action = TriggerAction.Normal;
	public TriggerOn TriggerOn = TriggerOn.Enter;
	
	public GameObject GameObjectTarget;
	public Animation AnimationTarget;
	
	public float AnimationSpeed = 1;
	public bool SetAnimation = false;
	public string AnimationName;
	
	public SoundEffect SoundEffect = SoundEffect.Impact;
	public bool PlaySound = false;
	public float SoundVolume = 1;
	
	public bool ShakeCamera = false;
	public Vector3 ShakePower = Vector3.one;
	public float ShakeDuration = 1;
	
	public bool SetStat = false;
	public string StatName;
	public StatsType StatsType = StatsType.Normal;
	public int StatValue = 1;
	public bool WorksOnSneak = true;

	// Use this for initialization
	protected virtual void Start () 
	{
		if(TriggerOn == TriggerOn.Start)
		{
			DoTrigger();
		}
	}
	
	protected virtual void OnTriggerEnter(Collider hit)
	{
		if(TriggerOn == TriggerOn.Enter && hit.CompareTag("Player"))
		{
			DoTrigger();
		}
	}
	
	protected virtual void OnTriggerExit(Collider hit)
	{
		if(TriggerOn == TriggerOn.Exit && hit.CompareTag("Player"))
		{
			DoTrigger();
		}
	}
	
	protected virtual void OnClick()
	{
		if(TriggerOn == TriggerOn.Touch)
		{
			DoTrigger();
		}
	}
	
	protected virtual void DoTrigger()
	{
		// With WorksOnSneak off, nothing happens while the player is sneaking.
		if(!WorksOnSneak && GameManager.Player.Sneaking) { return; }
		
		if(Action == TriggerAction.Animate)
		{
			if(AnimationTarget == null)
			{
				// Returning early on a missing target also skips the sound, shake and stat below.
				return;
			}
			
			// The speed goes onto the default clip, not onto AnimationName.
			AnimationTarget[AnimationTarget.clip.name].speed = AnimationSpeed;
			
			// AnimationName is used only when SetAnimation is on and the name is not empty.
			// Otherwise the default clip plays.
			if(SetAnimation && AnimationName != string.Empty)
			{
				AnimationTarget.Play(AnimationName);
			}
			else
			{				
				AnimationTarget.Play();
			}
			
		}
		else if (Action == TriggerAction.Normal)
		{
			if(GameObjectTarget == null)
			{
				return;
			}
			
			GameObjectTarget.SetActive(true);
		}
		else if(Action == TriggerAction.Deactivate)
		{
			if(GameObjectTarget == null) { return; }
			GameObjectTarget.SetActive(false);
		}
		
		if(PlaySound)
		{
			GameManager.Audio.PlaySE(SoundEffect, SoundVolume);
		}
		
		if(ShakeCamera)
		{
			PlatformCamera.Instance.Shake(ShakePower, ShakeDuration);
		}
		
		// The stat is added only when StatName is not empty.
		if(SetStat && StatName != string.Empty)
		{
			SaveSystem.Stats.Add(StatName, StatValue, StatsType);
		}
	} 
}
