/// <summary>
/// What a pickup or reward does when taken.
/// </summary>
public enum ActionType
{
    None,
    ChangeGears,
    ChangeStars,
    ChangeKeys,
    ChangeScore,
    Teleport,
    Magnet,
    Shield,
    GearDoubler,
    MeterDoubler
}
