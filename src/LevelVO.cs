/// <summary>
/// Holds a level id with an enable flag; both bools default to false.
/// </summary>
public struct LevelVO
{
    public bool inited;
    public string id;
    public bool enable;
} ;
