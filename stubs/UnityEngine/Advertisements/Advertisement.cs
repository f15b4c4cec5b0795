// Stand-in for Unity Ads (UnityEngine.Advertisements, no ad network here): every placement is ready; a shown ad is printed.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId = null)
        {
            return true;
        }

        public static void Show()
        {
            Debug.Log("[ads] Unity ad shown");
        }
    }
}
