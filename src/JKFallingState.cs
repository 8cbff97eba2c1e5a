/*
 * Airborne state that sets the Falling animator flag for its duration and moves to JKLandingState
 * once the character controller reports ground.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKFallingState : SKState<PlayerController> 
{
	public override void reason()
	{	
		if (_context.CachedController.isGrounded)
		{
            _context.Machine.changeState<JKLandingState>();
		}
	}

    public override void update(float deltaTime)
    {

    }

    public override void begin()
    {
        _context.Animator.SetBool("Falling", true);
    }

    public override void end()
    {
        _context.Animator.SetBool("Falling", false);
    }
}
