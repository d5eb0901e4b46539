/// <summary>
/// MULTI means the device language; it is also the language of the key row in LocalizationData.
/// </summary>
public enum Languages
{
    MULTI,
    Ru,
    En,
    Cn,
    Ge,
    Fr,
    It,
    Jp,
    Ko,
    Sp
}
