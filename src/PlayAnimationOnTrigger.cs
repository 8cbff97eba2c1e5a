/*
 * Plays an animation when the player enters, either a legacy Animation clip or, when mecanim is
 * set, an Animator state.
 */
using UnityEngine;

public class PlayAnimationOnTrigger : MonoBehaviour
{
	public Animation anim;
	public string animName;
	public bool mecanim = false;
	public Animator _animator;
	public float speed = 1;
	public string stateName = string.Empty;
	
	void Start()
	{
		// Speed is applied only to the legacy default clip, and only when it differs from 1.
		if(speed != 1 && !mecanim)
		{
			anim[anim.clip.name].speed = speed;
		}
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !mecanim)
		{
			// An empty animName plays the default clip.
			if(animName != string.Empty)
			{
				anim.Play(animName);
			}
			else
			{
				anim.Play();
			}
		}
		else if(hit.CompareTag("Player") && mecanim)
		{
			_animator.Play(stateName);
		}	
	}
}
