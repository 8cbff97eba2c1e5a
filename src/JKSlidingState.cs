/*
 * Slide state that crossfades to the sliding animation and marks a trick; end clears the trick,
 * calls ReduceGravity(0.5f) and fires TrickEnd.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKSlidingState : SKState<PlayerController> 
{
	public override void begin()
	{
        _context.Animator.CrossFade("Sliding", 0.5f);
		_context.Trick = true;
	}

	public override void end()
	{
		_context.Trick = false;
		_context.ReduceGravity(0.5f);
        _context.Animator.SetTrigger("TrickEnd");
	}

	public override void update(float deltaTime)
	{

	}
}
