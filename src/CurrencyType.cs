/// <summary>
/// The currency a costume or taunt costs.
/// </summary>
public enum CurrencyType
{
    Credits,
    Stars,
    Tokens
}
