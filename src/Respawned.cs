/*
 * Game event carrying the world position where the player should reappear.
 */
using UnityEngine;

public class Respawned : GameEvent {

    public Vector3 Position;

    public Respawned (Vector3 pos)
    {
        this.Position = pos;
    }
}
