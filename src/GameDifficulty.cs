/// <summary>
/// Level difficulty, in ascending order (compared as ints).
/// </summary>
public enum GameDifficulty
{
    Easy,
    Medium,
    Hard,
    Impossible
}
