/// <summary>
/// Links a LanguageId to id, file and name strings, with an inited flag.
/// </summary>
public struct LanguageVO
{
    public bool inited;
    public string id;
    public string file;
    public string name;
    public LanguageId languageId;
} ;
