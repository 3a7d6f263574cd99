// Animations that play in full only the first time; scenes set the numbers, UserData keeps the played ones.
public enum AnimationId
{
}
