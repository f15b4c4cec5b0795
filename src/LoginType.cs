/// <summary>
/// How the player signed in. StorageManager keeps it as an int, so 1 means a guest.
/// </summary>
public enum LoginType
{
    NONE = 0,
    GUEST = 1,
    FACEBOOK,
    EMAIL
}
