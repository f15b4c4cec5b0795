using UnityEngine;

/// <summary>
/// Loads the game's asset bundle (tips, prizes, in-house ads, word lists) from bundlePath when it
/// starts, and keeps it across scenes. bundle stays null when it can't be loaded.
/// </summary>
public class DownloadAssetBundle : MonoBehaviour
{
    public static DownloadAssetBundle instance;

    public string bundlePath;
    public AssetBundle bundle;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        if (!string.IsNullOrEmpty(bundlePath))
            bundle = AssetBundle.LoadFromFile(bundlePath);

        if (bundle == null)
            Debug.LogWarning("Asset bundle not loaded from " + bundlePath);
    }
}
