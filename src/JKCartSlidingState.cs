/*
 * Player state for riding a mine cart. Begin marks a trick, plays the cart animation and counts a
 * mission stat. Update switches the character controller between a low roll shape and the upright
 * shape as the roll input changes, and end restores the upright shape.
 */
using UnityEngine;



using Melmetra.GearJackBH;


public class JKCartSlidingState : SKState<PlayerController> 
{
	Vector3 controllerRollCenter = new Vector3(0, 0.52f, 0);
	Vector3 controllerRobotCenter = new Vector3(0, 0.98f, 0);

	/// <summary>
	/// Records whether the low shape is applied, so ChangeShape runs only when the input flips, not
	/// on every frame.
	/// </summary>
	bool crouched;
	
	public override void begin()
	{
		crouched = false;

		_context.Trick = true;
		_context.Animator.CrossFade("CartIdle", 1f);	
		SaveSystem.Stats.Add("mine_cart", 1, StatsType.Mission);
	}
	
	public override void update(float deltaTime)
	{
		if (GameManager.Input.Rolling)
		{
			_context.Animator.SetBool("CartRoll", true);

			if (!crouched)
			{
				crouched = true;

				_context.CachedController.ChangeShape(
					controllerRollCenter, 
					0.6f, 
					0.6f);
			}
		}
		else
		{
			_context.Animator.SetBool("CartRoll", false);

			if (crouched)
			{
				crouched = false;

				_context.CachedController.ChangeShape(
					controllerRobotCenter, 
					1.7f, 
					0.35f);
			}
		}
	}
	
	public override void end()
	{
		crouched = false;

		_context.CachedController.ChangeShape(
			controllerRobotCenter, 
			1.7f, 
			0.35f);

		_context.Trick = false;
		_context.Animator.CrossFade("Running", 0.5f);
		_context.Animator.SetBool("CartRoll", false);
	}
}
