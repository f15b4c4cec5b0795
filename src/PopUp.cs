/// <summary>
/// The kinds of pop-up that PopUpManager.OpenPopUp shows.
/// </summary>
public enum PopUp
{
    LOADING,
    SUCCESS,
    ERROR,
    CONFIRMATION,
    DISCONNECTED,
    RATEUS,
    CLOSE
}
