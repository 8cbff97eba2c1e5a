/*
 * Sets the Landing animator flag while active and hands over to JKRunState once the character
 * controller is grounded.
 */
using UnityEngine;


public class JKLandingState : SKState<PlayerController> 
{
	public override void begin()
	{
		_context.Animator.SetBool("Landing", true);
	}

	public override void reason()
	{
		if (_context.CachedController.isGrounded)
		{
            _context.Machine.changeState<JKRunState>();
		}
	}
	
	public override void update(float deltaTime)
	{
	}

	public override void end()
	{
		_context.Animator.SetBool("Landing", false);
	}
}
