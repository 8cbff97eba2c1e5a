/*
 * Carries the player along a cable. On the player's entry it records a stat, hides the pickup
 * sprite, puts the player in the sliding state, disables its component, parents it to the anchor
 * and plays the animation. Update waits for the "Move" clip to stop, then detaches the player,
 * restores control and upright rotation, and switches to falling.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class CableSliding : MonoBehaviour {
	
	public GameObject Sprite;
	public Animation Anim;
	public Transform Anchor;
	public float Speed = 1;
	
	private bool started = false;
	
	// Use this for initialization
	void Start () {
		// A clip named "Move" must exist on Anim.
		Anim["Move"].speed = Speed;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		// started blocks re-entry during a ride and clears when the ride ends, so the cable can be
		// used again.
		if(hit.CompareTag("Player") && !started)
		{
			SaveSystem.Stats.Add("c_slide", 1, StatsType.Pickup);
			
			GameManager.Audio.PlaySE(SoundEffect.Trick, 0.3f);
			
			Sprite.SetActive(false);
			
			GameManager.Player.Machine.changeState<JKSlidingState>();
			GameManager.Player.enabled = false;
			GameManager.Player.CachedTransform.parent = Anchor;
			GameManager.Player.PlaceTo(Anchor.position);
			
			// Play() starts the default clip while Update polls "Move", so the default clip must
			// be "Move" for the ride to end when expected.
			Anim.Play();
			
			started = true;
		}
	}
	
	void Update()
	{
		if(started && !Anim.IsPlaying("Move"))
		{
			GameManager.Player.CachedTransform.parent = null;
			GameManager.Player.enabled = true;
			GameManager.Player.CachedTransform.rotation = Quaternion.identity;
			GameManager.Player.Machine.changeState<JKFallingState>();
			
			started = false;
		}
	}
}
