/// <summary>
/// The on-screen controls.
/// </summary>
public enum ButtonType
{
    Jump,
    Roll,
    Sneak
}
