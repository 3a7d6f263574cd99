/// <summary>
/// Keys are numbered explicitly from 1 to 8, so no member equals zero.
/// </summary>
public enum UserKey
{
    PushNotification = 1,
    CurrentLevel = 2,
    CurrentLanguage = 3,
    HasData = 4,
    RandomSeed = 5,
    ReplayCount = 6,
    CoinCount = 7,
    FullGameUnlocked = 8,
}
