/// <summary>
/// How the player died; picks the death effect and sound.
/// </summary>
public enum DeathType
{
    Normal,
    Water,
    Swamp,
    Acid,
    Lava,
    Sand,
    Monster,
    Bridge
}
