// Stand-in for Google Analytics for Unity's GoogleAnalyticsV4 component (no analytics service here): each screen logged is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("[analytics] screen: " + title);
    }
}
