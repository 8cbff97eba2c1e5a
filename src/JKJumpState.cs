/*
 * Jump state with an optional double jump and airflip: begin applies a full jump and sets two
 * deadlines from Time.time, and update watches the jump input. Releasing the button disables the
 * flip. Pressing again before the 0.4 s deadline gives a half-strength double jump, while holding
 * past 0.2 s triggers an airflip.
 */
using UnityEngine;

using System;

using Melmetra.GearJackBH;

public class JKJumpState : SKState<PlayerController> 
{
	private bool airflip;
	private bool doubleJump;
	/// <summary>
	/// True while the first press is still held; it is cleared on the first frame without jump
	/// input and is not set again in this state.
	/// </summary>
	private bool canFlip;
	private float flipTimer;
	private float doubleJumpTimer;

	public override void begin()
	{
        GameManager.Audio.PlaySE(SoundEffect.Jump, 1f);

        doubleJump = false;
		canFlip = true;

		var time = Time.time;
		// Small margin so the jump is not cancelled
		flipTimer = time + 0.2f;
		doubleJumpTimer = time + 0.4f;

        _context.Animator.SetBool("Jump", true);
		_context.Jumping = true;

		_context.Jump(1f);

        Spawner.Spawn(_context.JumpEffect, _context.CachedTransform.position, Quaternion.identity);

        SaveSystem.Stats.Add("jumps", 1, StatsType.Run);
	}

	public override void reason()
	{
        if (GameManager.Input.Rolling)
        {
            _context.Machine.changeState<JKRollState>();
        }

		if (_context.CachedController.isGrounded)
		{
            _context.Machine.changeState<JKLandingState>();
		}
        
	}

	public override void update(float deltaTime)
	{
		if (!GameManager.Input.Jumping)
		{
			canFlip = false;
		}

		// Example: jump at t=10, release at 10.1, press again at 10.3; canFlip is false and 10.4
		// >= 10.3, so one double jump fires.
		if (GameManager.Input.Jumping && !doubleJump && !canFlip && doubleJumpTimer >= Time.time)
		{
			doubleJump = true;

            SaveSystem.Stats.Add("d_jumps", 1, StatsType.Run);
            GameManager.Audio.PlaySE(SoundEffect.Jump, 1f);
			_context.Animator.SetTrigger("Double Jump");
			_context.Jump(0.5f);
            Spawner.Spawn(_context.JumpEffect, _context.CachedTransform.position, Quaternion.identity);
		}

		if (GameManager.Input.Jumping && !airflip && flipTimer < Time.time && canFlip)
		{
			airflip = true;
            _context.Animator.SetBool("Airflip", true);
			_context.Jump(0.3f);
		}
	}

	public override void end()
	{
		airflip = false;
		doubleJump = false;
		_context.Jumping = false;

        _context.Animator.SetBool("Jump", false);
		_context.Animator.SetBool("Airflip", false);
	}
}
