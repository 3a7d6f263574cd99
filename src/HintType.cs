/// <summary>
/// Three hint kinds numbered implicitly 0 to 2, with prop as the default.
/// </summary>
public enum HintType
{
    prop,
    game,
    randomGame,
}
