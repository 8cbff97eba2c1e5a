/*
 * Death state: begin clears the alive, trick and sneaking flags, disables the magnet and shield
 * only if they are enabled, hides the player and zooms the camera.
 */
using UnityEngine;

using Melmetra.GearJackBH;

public class JKDeathState : SKState<PlayerController> 
{
	public override void begin()
	{
        _context.Alive = false;
		_context.Trick = false;
		_context.Sneaking = false;

        if (_context.Magnet.IsEnabled)
        {
            _context.Magnet.Disable();
        }

        if (_context.Shield.IsEnabled)
        {
            _context.Shield.Disable();
        }

        _context.Hide();

		PlatformCamera.Instance.CustomZoom(Vector3.up, 10f, 2);
	}
	
	public override void update (float deltaTime)
	{
	}
}
