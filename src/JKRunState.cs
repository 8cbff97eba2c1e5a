/*
 * Grounded running state that starts the step particles and, on each reason call, picks the next
 * state from input and GroundChecker. It falls when neither the controller nor GroundChecker
 * reports ground.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKRunState : SKState<PlayerController> 
{
	public override void begin()
	{
        _context.Steps.emissionRate = _context.RunningSpeed * 0.5f;  
        _context.Steps.startSpeed = 0.01f;
        _context.Steps.Play();
	}

	public override void reason()
	{
        if (_context.CachedController.isGrounded)
        {
            // The four checks are separate ifs, so when several conditions hold, more than one
            // changeState call is made in the same pass, in this order.
            if (GameManager.Input.Rolling)
            {
                _context.Machine.changeState<JKRollState>();
            }
            if (GroundChecker.Grinding > 0.25f)
            {
                _context.Machine.changeState<JKGrindState>();
            }
            if (GameManager.Input.Jumping && _context.CanJump())
            {
                _context.Machine.changeState<JKJumpState>();
            }
            if (GameManager.Input.Sneaking && GroundChecker.Grinding < 0.2f)
            {
                _context.Machine.changeState<JKSneakState>();
            }
        }
        else if (!GroundChecker.Grounded)
		{
			_context.Machine.changeState<JKFallingState>();
		}

        if (GroundChecker.Falling && _context.Steps.isPlaying)
        {
            _context.Steps.Stop();
        }
        else if (_context.Steps.isStopped)
        {
            _context.Steps.Play();
        }
    }
	
	public override void update(float deltaTime)
	{
	}

	public override void end()
	{
        _context.Steps.Stop();
	}
}
