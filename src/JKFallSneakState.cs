/*
 * Airborne variant of sneaking: begin divides gravity by 16 and shows a copter. Landing with sneak
 * held moves to JKSneakState, while releasing sneak moves to JKFallingState.
 */
using UnityEngine;


public class JKFallSneakState : SKState<PlayerController> 
{	
	public override void begin()
	{
        _context.Animator.Play("Falling Sneak");
		_context.Sneaking = true;

		_context.Gravity = _context.Gravity / 16f;
        _context.SuitController.ShowCopter(true);
	}
	
	public override void reason()
	{
		if (GameManager.Input.Sneaking)
		{
			if (_context.CachedController.isGrounded)
			{
                _context.Machine.changeState<JKSneakState>();
			}
		}
		else
		{
			_context.Sneaking = false;
			_context.ShowWarning(false);
            _context.Machine.changeState<JKFallingState>();
		}
	}
	
	public override void update(float deltaTime)
	{
		if (GameManager.Player.InsideSneakZone)
		{
			_context.ShowWarning(true);
		}
		else
		{
			_context.ShowWarning(false);
		}
	}

	public override void end()
	{
		_context.ShowWarning(false);
		// Undoes the division by 16 from begin; the two must stay paired or gravity drifts after
		// each sneak fall.
		_context.Gravity = _context.Gravity * 16f;
		_context.SetSpeed(_context.RunningSpeed, true);
        _context.SuitController.ShowCopter(false);
    }
}
