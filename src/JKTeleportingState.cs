/*
 * Teleport state: begin clears sneaking and the warning, calls ReduceGravity, makes the player
 * immortal, detaches it from any parent transform and hides it. Update returns to running once the
 * controller is grounded.
 */
using UnityEngine;


using Melmetra.GearJackBH;

public class JKTeleportingState : SKState<PlayerController>
{
    public override void begin()
    {
        _context.ShowWarning(false);
        _context.Sneaking = false;

        _context.ReduceGravity(0.5f);

        _context.Immortal = true;

        if (_context.CachedTransform.parent != null)
            _context.CachedTransform.parent = null;

        _context.Hide();
    }

    public override void update(float deltaTime)
    {
        if (_context.CachedController.isGrounded)
        {
            _context.Machine.changeState<JKRunState>();
        }
    }

    public override void end()
    {
      
    }
}
