/// <summary>
/// Holds an id and string value pair, with inited false by default.
/// </summary>
public struct FenvebexCfgVo
{
    public bool inited;
    public string id;
    public string value;
} ;
