/// <summary>
/// How rarely a piece, item or reward is drawn, from most to least common.
/// </summary>
public enum ItemRarity
{
    Common,
    Uncommon,
    Rare,
    Epic
}
