/// <summary>
/// Kinds of notification, each with its own look.
/// </summary>
public enum NotificationType
{
    Trophy,
    Mission,
    Classic,
    Shop
}
