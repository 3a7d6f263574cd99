/// <summary>
/// Ties a hint id to a DialogId, a resource id string and a HintType.
/// </summary>
public struct HintVO
{
    public bool inited;
    public string id;
    public DialogId dialogId;
    public string resourceId;
    public HintType type;
} ;
