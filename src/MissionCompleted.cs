/*
 * Event raised through Events that carries the mission just completed.
 */
using UnityEngine;

using Melmetra.GearJackBH;

public class MissionCompleted : GameEvent
{
    public Mission Mission;
    public MissionCompleted(Mission mission)
    {
        Mission = mission;
    }
}
