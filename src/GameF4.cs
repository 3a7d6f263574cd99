/// <summary>
/// Uses GameP0A's behaviour unchanged and adds no members of its own.
/// </summary>
public class GameF4 : GameP0A 
{
    
}
