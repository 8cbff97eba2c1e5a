/*
 * On every player entry, plays the worm sound and attack animation, raises a trap event with a
 * 2-second reset, and queues the idle animation after the attack.
 */
using UnityEngine;

public class WormTrap : MonoBehaviour 
{
	public float ResetTime = 1;
	public Animation Target;
	public string Attack = "Triggered";
	public string Idle = "Idle";
	
	void Start()
	{
		// The attack clip always plays at 1.3 times speed.
		Target[Attack].speed = 1.3f;
	}

	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player"))
		{
			GameManager.Audio.PlaySE(SoundEffect.Worm, 1.0f);
			Target.CrossFade(Attack);
			Events.instance.Raise(new TrapTriggered(DeathType.Normal, 2.0f, Vector3.zero));
			Target.CrossFadeQueued(Idle);
		}
	}
}
