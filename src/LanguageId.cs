/// <summary>
/// None is zero; Chinese is 1001 and each later entry counts up by one, so Korean is 1011.
/// </summary>
public enum LanguageId
{
    None = 0,
    Chinese = 1001,
    ChineseTraditional,
    English,
    Japanese,
    German,
    French,
    Spanish,
    Alien,
    Portuguese,
    Russian,
    Korean,
} ;
