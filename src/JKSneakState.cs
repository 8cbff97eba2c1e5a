/*
 * Grounded sneak state: begin stops the player, sets SneakSpeed and counts a sneak. Leaving the
 * ground with sneak held goes to JKFallSneakState, and releasing sneak goes to JKRunState. Update
 * shows the warning only while the player is inside a sneak zone, and end hides it and restores
 * RunningSpeed.
 */
using UnityEngine;

using Melmetra.GearJackBH;

public class JKSneakState : SKState<PlayerController> 
{
	public override void begin()
	{
		_context.Stop();
		_context.SetSpeed(_context.SneakSpeed, false);

        _context.Animator.SetBool("Sneak", true);
        _context.Animator.SetBool("FallSneak", true);
	 
        SaveSystem.Stats.Add("sneaks", 1, StatsType.Run);
		_context.Sneaking = true;
	}

	public override void reason()
	{
        if (!_context.CachedController.isGrounded && GameManager.Input.Sneaking)
        {
            _context.Machine.changeState<JKFallSneakState>();
        }
		else if (!GameManager.Input.Sneaking)
		{
			_context.Sneaking = false;

            _context.Machine.changeState<JKRunState>();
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
        _context.SetSpeed(_context.RunningSpeed, true);

        _context.Animator.SetBool("Sneak", false);
        _context.Animator.SetBool("FallSneak", false);
    }
}
