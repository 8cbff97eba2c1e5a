/// <summary>
/// What a SmartTrigger does when it fires.
/// </summary>
public enum TriggerAction
{
    Normal,
    Animate,
    Deactivate
}
