/// <summary>
/// none, first and twice, numbered 0 to 2, with none as the default.
/// </summary>
public enum TwicePlayType
{
    none = 0,
    first,
    twice
}
