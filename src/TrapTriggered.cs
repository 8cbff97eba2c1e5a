/*
 * Event payload that carries a trap's death type, time and offset to listeners.
 */
using UnityEngine;

public class TrapTriggered : GameEvent
{
	public DeathType Death;
	public float Time;
	public Vector3 Offset;
	
	public TrapTriggered (DeathType death, float time, Vector3 offset)
	{
		this.Death = death;
		this.Time = time;
		this.Offset = offset;
	}
}
