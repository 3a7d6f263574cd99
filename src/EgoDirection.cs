/// <summary>
/// Four directions plus none, which is zero and therefore the default value.
/// </summary>
public enum EgoDirection
{
    none = 0,
    left,
    right,
    up,
    down,
}
