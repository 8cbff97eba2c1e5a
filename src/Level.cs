/*
 * Serializable description of a level: its name, zone type and flags for mini game, start level
 * and locked state.
 */
using System;

[Serializable]
public class Level
{
	public string Name;
	public ZoneType Type;
	public bool IsMiniGame;
	public bool IsStartLevel;
	public bool IsLocked;
}
