/// <summary>
/// When a SmartTrigger fires.
/// </summary>
public enum TriggerOn
{
    Start,
    Enter,
    Exit,
    Touch
}
