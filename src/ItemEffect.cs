/// <summary>
/// Idle animation of a collectable.
/// </summary>
public enum ItemEffect
{
    None,
    Rotate,
    Scale
}
