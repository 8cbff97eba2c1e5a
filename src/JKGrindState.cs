/*
 * Rail-grind state: begin adds GrindGravity, shrinks the controller and starts the smoke; end
 * subtracts the same amount, restores the upright shape and stops the smoke.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKGrindState : SKState<PlayerController> 
{
	public override void begin()
	{
        _context.Gravity = _context.Gravity + _context.GrindGravity;
        _context.CachedController.ChangeShape(new Vector3(0, 0.7f, 0), 0.5f, 0.5f);
        _context.SmokeEffect.Play();
	}
	
	public override void reason()
	{
		// Jump is tested first and returns, so a jump wins over leaving the rail in the same pass.
		if (GameManager.Input.Jumping && _context.CanJump())
		{
            _context.Machine.changeState<JKJumpState>();
            return;
		}

        // Grinding is left below 0.15 while JKRunState enters it above 0.25, so values between the
        // two keep whichever state is current.
        if (GroundChecker.Grinding < 0.15f || GroundChecker.Falling)
		{
            _context.Machine.changeState<JKRunState>();
		}
	}
	
	public override void update(float deltaTime)
	{
	}

    public override void end()
    {
        _context.CachedController.ChangeShape(new Vector3(0, 0.98f, 0), 1.7f, 0.35f);
        _context.Gravity = _context.Gravity - _context.GrindGravity;
        _context.ReduceGravity(0.5f);
        _context.SmokeEffect.Stop();
    }
}
