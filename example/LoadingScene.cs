// The LoadingScene (build index 0) as the editor holds it: the managers kept across loads, each on a root of its own
// (PlayerManager with PlayfabManager; AdManager with GoogleAnalyticsV4 and its in-house banner; SoundManager with its
// clips; SceneController, which goes on to mainmenu, with the push-notification, OneSignal and connection checks;
// FacebookManager; DownloadAssetBundle reading the shipped "AssetBundle" folder).
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create builds the loading scene's canvas and the managers it needs, wiring their fields in code.
/// </summary>
public static class LoadingScene
{
    /// <summary>
    /// These are the clip names, one per sound. Create builds the clips in this order, so a clip's
    /// position in SoundManager.audioClips matches its name's position here.
    /// </summary>
    static readonly string[] Sounds = { "BGM", "Wheel", "Correct", "Wrong", "WrongSolve", "Bankrupt", "Aww", "Jackpot", "Button", "Positive", "Negative", "Reward", "Purchase", "Daily" };

    public static void Create()
    {
        // The canvas holds only a background and a loading text. Every manager gets a separate
        // object created after it.
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");
        Build.Text(canvas, "LoadingText", "Memuatkan...");

        GameObject player = Build.Go(null, "PlayerManager");
        // PlayfabManager and PlayerManager share one object, and the PlayFab game ID is set as
        // soon as its component is added.
        player.AddComponent<PlayfabManager>().playFabGameID = "5A1C";
        player.AddComponent<PlayerManager>();

        GameObject ads = Build.Go(null, "AdManager");
        ads.AddComponent<GoogleAnalyticsV4>();
        AdManager adManager = ads.AddComponent<AdManager>();
        // The three Android ad units are set by field name through Build.Set rather than by direct
        // assignment.
        Build.Set(adManager, "androidBannerAdUnit", "ca-app-pub-3940256099942544/6300978111");
        Build.Set(adManager, "androidInterstitialAdUnit", "ca-app-pub-3940256099942544/1033173712");
        Build.Set(adManager, "androidMediatedAdUnit", "ca-app-pub-3940256099942544/5224354917");
        // The in-house banner is itself a button that calls OpenAdLink. Its close button is
        // created as its child, so it sits on the banner and calls HideInHouseBanner.
        GameObject banner = Build.Button(ads, "InHouseBannerImage", adManager.OpenAdLink, null, false).gameObject;
        Build.Button(banner, "InHouseBannerCloseButton", adManager.HideInHouseBanner, "X");

        GameObject sound = Build.Go(null, "SoundManager");
        AudioClip[] clips = new AudioClip[Sounds.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i] = new AudioClip(Sounds[i]);
        }
        sound.AddComponent<SoundManager>().audioClips = clips;

        GameObject controller = Build.Go(null, "SceneController");
        SceneController sceneController = controller.AddComponent<SceneController>();
        // SceneController gets both shield sprites. PushNotification, OneSignalManager and
        // InternetChecker then join it on the same object.
        sceneController.ultiShield = Build.Sprite("UltiShield");
        sceneController.normalShield = Build.Sprite("NormalShield");
        PushNotification push = controller.AddComponent<PushNotification>();
        push.mNotificationMessages = new string[]
        {
            "Roda sedang menunggu anda! Jom putar dan teka perkataan hari ini.",
            "Bonus harian anda sudah sedia. Jom tuntut sekarang!",
            "Kawan-kawan anda sedang mengumpul koin. Jangan ketinggalan!"
        };
        // There are three intervals, the same count as the three messages above.
        push.mTimeIntervals = new float[] { 86400000f, 259200000f, 604800000f };
        controller.AddComponent<OneSignalManager>();
        controller.AddComponent<InternetChecker>();

        Build.Go(null, "FacebookManager").AddComponent<FacebookManager>();
        // FacebookManager and DownloadAssetBundle each get an object of their own. The bundle path
        // is assigned after the component is added.
        Build.Go(null, "DownloadAssetBundle").AddComponent<DownloadAssetBundle>().bundlePath = "AssetBundle";
    }
}
