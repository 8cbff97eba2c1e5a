/*
 * Rolling state: begin shrinks the controller to a 0.4 ball, adds RollGravity, switches the suit
 * to ball form and starts the step particles, and end reverses each of these. While grounded,
 * releasing roll goes to the jump state if jump is held, otherwise to landing.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKRollState : SKState<PlayerController> 
{
	Vector3 controllerRollCenter = new Vector3(0, 0.52f, 0);
	Vector3 controllerRobotCenter = new Vector3(0, 0.98f, 0);
	
	public override void begin() 
	{
		_context.Rolling = true;
        _context.CachedController.ChangeShape(controllerRollCenter, 0.4f, 0.4f);

		_context.Gravity = _context.Gravity + _context.RollGravity;
        _context.SuitController.SwitchToBall(true);
      
        SaveSystem.Stats.Add("rolls", 1, StatsType.Game);

        _context.Steps.startSpeed = 0.35f;
        // Emission scales with RunningSpeed; end sets it to RunningSpeed - 5, and JKRunState later
        // overwrites it with half the speed.
        _context.Steps.emissionRate = _context.RunningSpeed + 4f;
        _context.Steps.Play();
	}
	
	public override void reason()
	{
		if (_context.CachedController.isGrounded)
		{
			if (GameManager.Input.Jumping && !GameManager.Input.Rolling)
			{
                _context.Machine.changeState<JKJumpState>();
			}
            else if (!GameManager.Input.Rolling)
			{
                _context.Machine.changeState<JKLandingState>();
			}
		}
	}
	
	public override void update(float deltaTime)
	{
        // The particles stop while GroundChecker reports falling and play again once they are
        // stopped and falling has ended.
        if (GroundChecker.Falling && _context.Steps.isPlaying)
        {
            _context.Steps.Stop();
        }
        else if (_context.Steps.isStopped)
        {
            _context.Steps.Play();
        }
	}
	
	public override void end()
	{
		_context.Rolling = false;
		
        _context.CachedController.ChangeShape(controllerRobotCenter, 1.7f, 0.35f);

		_context.Gravity = _context.Gravity - _context.RollGravity;

		_context.SuitController.SwitchToBall(false);

        _context.Steps.emissionRate = _context.RunningSpeed - 5f;
        _context.Steps.Stop();
	}
}
