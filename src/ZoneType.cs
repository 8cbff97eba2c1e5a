/// <summary>
/// The world zone a level belongs to.
/// </summary>
public enum ZoneType
{
    Japan,
    Ice,
    Desert,
    Jungle,
    Volcan,
    WH_Engine
}
