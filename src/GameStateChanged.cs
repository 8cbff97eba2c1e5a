/*
 * Event carrying the new state, raised by GameManager.ChangeGameState.
 */
using UnityEngine;

public class GameStateChanged : GameEvent
{
    public GameState State;

    public GameStateChanged(GameState state)
    {
        State = state;
    }
}
