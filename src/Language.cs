/// <summary>
/// English is 0, Russian 1 and Ukrainian 2, so the default is English.
/// </summary>
public enum Language
{
    English,
    Russian,
    Ukrainian,
}
