/// <summary>
/// Product record pairing count and price with a DialogId name and description, several platform id
/// strings and a TagType.
/// </summary>
public struct ProductVO
{
    public bool inited;
    public string id;
    public int count;
    public int price;
    public DialogId itemName;
    public DialogId itemDesc;
    public string iosId;
    public string googleId;
    public string googleInappId;
    public string androidId;
    public TagType tagType;
}
