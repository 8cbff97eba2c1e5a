/// <summary>
/// Phases of the game, raised through GameStateChanged.
/// </summary>
public enum GameState
{
    Idle,
    Started,
    Pause,
    Resume,
    Death,
    Saved,
    Over,
    Teleporting,
    Teleported
}
