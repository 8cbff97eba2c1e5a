/// <summary>
/// The store the Android build is published on.
/// </summary>
public enum AndroidStore
{
    GooglePlay,
    Amazon
}
