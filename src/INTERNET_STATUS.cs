/// <summary>
/// What InternetChecker reports about the connection.
/// </summary>
public enum INTERNET_STATUS
{
    CHECKING,
    INTERNET_AVAILABLE,
    INTERNET_UNAVAILABLE
}
