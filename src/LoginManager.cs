// How the player logged in to PlayFab this session (PlayfabManager sets and reads it).
public static class LoginManager
{
    public static LoginType loginType = LoginType.NONE;
}
