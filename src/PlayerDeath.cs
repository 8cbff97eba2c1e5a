/*
 * Game event carrying the trap information that caused a player death.
 */
using UnityEngine;

public class PlayerDeath : GameEvent
{
    public TrapTriggered Info;

    public PlayerDeath(TrapTriggered data)
    {
        this.Info = data;
    }
}
