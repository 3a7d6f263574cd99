/// <summary>
/// None comes first, then five F4PropPlace keys and four P0APropPlace keys, numbered implicitly
/// from zero.
/// </summary>
public enum ExtraKey
{
    None,
    F4PropPlace1,
    F4PropPlace2,
    F4PropPlace3,
    F4PropPlace4,
    F4PropPlace5,
    P0APropPlace1,
    P0APropPlace2,
    P0APropPlace3,
    P0APropPlace4,
} ;
