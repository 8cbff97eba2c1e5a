/*
 * On player entry, plays either a given clip or a sound effect after Delay seconds, at Volume.
 */
using UnityEngine;

public class PlayAudioOnTrigger : MonoBehaviour 
{
	public AudioClip Audio;
	public SoundEffect Effect;
	public float Delay = 0;
	public float Volume = 1;
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player"))
		{
			Invoke("Play", Delay);
		}
	}
	
	void Play()
	{
		// A set clip takes precedence, and Effect is used only when Audio is unset.
		if(Audio)
		{
			GameManager.Audio.PlayOneShot(Audio, Volume);
		}
		else
		{
			GameManager.Audio.PlaySE(Effect, Volume);
		}
	}
}
