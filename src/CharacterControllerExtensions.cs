/*
 * Adds a single call that sets a CharacterController's center, height and radius together.
 */
using UnityEngine;

public static class CharacterControllerExtensions 
{
	public static void ChangeShape(this CharacterController character, Vector3 center, float height, float radius)
	{
			character.center = center;
			character.height = height;
			character.radius = radius;
	}
}
