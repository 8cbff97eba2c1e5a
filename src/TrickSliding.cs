/*
 * Slides the player along an animated anchor. On the player's entry it counts StatsName, switches
 * the suit to ball form, hides the sprite, sets the sliding state, disables the player component,
 * parents the player to the anchor and plays Anim. Update waits for AnimName to stop, then
 * detaches and restores the player, switches to falling and leaves ball form.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class TrickSliding : MonoBehaviour 
{
	public GameObject Sprite;
	public Animation Anim;
	public string AnimName;
	public string StatsName;
	public Transform Anchor;
	public float Speed = 1;
	
	private bool started = false;
	
	void Start()
	{
		// AnimName must name a clip on Anim.
		Anim[AnimName].speed = Speed;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !started)
		{
			SaveSystem.Stats.Add(StatsName, 1, StatsType.Normal);
			GameManager.Player.SuitController.SwitchToBall(true);
			
			GameManager.Audio.PlaySE(SoundEffect.Trick, 0.3f);
			
			Sprite.SetActive(false);
			
			GameManager.Player.Machine.changeState<JKSlidingState>();
			GameManager.Player.enabled = false;
			GameManager.Player.CachedTransform.parent = Anchor;
			GameManager.Player.PlaceTo(Anchor.position);
			
			// Play() starts the default clip while Update polls AnimName, so they must be the same
			// clip for the ride to end when expected.
			Anim.Play();
			
			started = true;
		}
	}
	
	void Update()
	{
		if(started && !Anim.IsPlaying(AnimName))
		{
			GameManager.Player.CachedTransform.parent = null;
			GameManager.Player.enabled = true;
			GameManager.Player.CachedTransform.rotation = Quaternion.identity;
			GameManager.Player.Machine.changeState<JKFallingState>();
			GameManager.Player.SuitController.SwitchToBall(false);
			
			started = false;
		}
	}
}
