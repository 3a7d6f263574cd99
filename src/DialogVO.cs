/// <summary>
/// Holds an id and a dialog string, plus an inited flag that is false by default.
/// </summary>
public struct DialogVO
{
    public bool inited;
    public string id;
    public string dialog;
} ;
