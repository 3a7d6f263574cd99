/// <summary>
/// none is zero and therefore the default; show is one.
/// </summary>
public enum TagType
{
    none = 0,
    show,
}
