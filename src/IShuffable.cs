/// <summary>
/// Something a ShuffleBag can hold: drawn more or less often by its rarity.
/// </summary>
public interface IShuffable
{
    ItemRarity GetRarity();
}
