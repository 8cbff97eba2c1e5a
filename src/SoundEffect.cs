/// <summary>
/// Effects AudioManager.PlaySE can play.
/// </summary>
public enum SoundEffect
{
    /// <summary>
    /// Members are numbered from 0 in the order listed, so inserting or removing one anywhere but
    /// the end changes the number of every later member.
    /// </summary>
    Menu,
    Quake,
    Jump,
    Worm,
    Monster,
    Crash,
    Impact,
    Squash,
    DeathExplosion,
    DeathWater,
    Rocks,
    Item,
    Notification,
    SpecialItem,
    Trick,
    Teleport,
    Steps,
    Money,
    Clothes,
    Error,
    Saw,
    ChestOpen,
    ChestClose,
    Reward,
    Fail,
    Blades,
    Shuriken,
    CollapsingRocks,
    LavaSprouts
}
