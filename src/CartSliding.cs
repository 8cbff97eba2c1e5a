/*
 * Carries the player in a cart. Entering counts a stat, starts this object's audio and a trick
 * sound, hides the sprite, parents the player to the animated anchor and plays the cart's default
 * clip. Update notices when that clip stops, pauses the audio, detaches the player and returns it
 * to running.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class CartSliding : MonoBehaviour 
{
	public GameObject Sprite;
	public Animation Anim;
	public Transform Anchor;
	
	private bool started = false;
	private string animName;
	
	void Start()
	{
		// Caches the default clip's name so Update can poll that clip.
		animName = Anim.clip.name;
		Anim[animName].speed = 1;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// Every player entry restarts the ride and counts the stat again, even during a ride.
		if(hit.CompareTag("Player"))
		{
			SaveSystem.Stats.Add("m_cart", 1, StatsType.Pickup);
			
			PlayAudio();
			
			GameManager.Audio.PlaySE(SoundEffect.Trick, 0.3f);
			
			Sprite.SetActive(false);
			
			GameManager.Player.Machine.changeState<JKCartSlidingState>();
			GameManager.Player.CachedTransform.parent = Anchor;
			GameManager.Player.PlaceTo(Anchor.position);
			
			Anim.Play();
			
			started = true;
		}
	}
	
	void Update()
	{
		if(started && !Anim.IsPlaying(animName))
		{
			StopAudio();
			
			GameManager.Player.CachedTransform.parent = null;
			GameManager.Player.Machine.changeState<JKRunState>();
			GameManager.Player.CachedTransform.rotation = Quaternion.identity;
			
			started = false;
		}
	}
	
	/// <summary>
	/// Pauses the source rather than stopping it. Neither audio call does anything while audio is
	/// off in settings.
	/// </summary>
	public void StopAudio()
	{
		if(SaveSystem.Settings.AudioEnabled)
		{
			GetComponent<AudioSource>().Pause();
		}
	}
	
	public void PlayAudio()
	{
		if(SaveSystem.Settings.AudioEnabled)
		{
			GetComponent<AudioSource>().Play();
		}
	}
}
