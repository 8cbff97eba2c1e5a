/// <summary>
/// The four effect channels of AudioManager.
/// </summary>
public enum AudioChannel
{
    CH1,
    CH2,
    CH3,
    CH4
}
