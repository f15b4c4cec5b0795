// The PopUp prefab (Resources path "Prefab/PopUp"): PopUpManager with its loading indicator, notification, disconnected,
// confirmation and rate-us panels, as PopUpManager's inspector fields and SetPopUpPanelText's child names want them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This builds the pop-up hierarchy and hands its parts to PopUpManager. Create returns the root,
/// which is how Scenes.RegisterAll registers it under "Prefab/PopUp".
/// </summary>
public static class PopUpPrefab
{
    public static GameObject Create()
    {
        GameObject root = Build.Go(null, "PopUp");
        PopUpManager manager = root.AddComponent<PopUpManager>();

        // Panels created with false are the ones PopUpManager opens later. The error panel inside
        // the disconnected panel is the one panel built without it, so it shows whenever its
        // parent does.
        GameObject loading = Build.Panel(root, "LoadingIndicator", false);
        Build.Text(loading, "LoadingText", "Sila tunggu...");

        GameObject notification = Build.Panel(root, "NotificationPanel", false);
        // Both notification panels sit under one NotificationPanel parent, so each OK button must
        // hide its own panel and that parent as well.
        GameObject correct = NotificationPanel(notification, "NotificationCorrectPanel", "Berjaya", "SuccessOkButton");
        GameObject error = NotificationPanel(notification, "NotificationErrorPanel", "Ralat", "ErrorOkButton");

        GameObject disconnected = Build.Panel(root, "DisconnectedPanel", false);
        GameObject errorPanel = Build.Panel(disconnected, "ErrorPanel");
        Build.Text(errorPanel, "NotificationText", "Tiada Internet");
        Build.Text(errorPanel, "NotificationSubText");
        // Try Again and Give Up call the same retryConnection method, passing true and false
        // respectively.
        Button tryAgain = Build.Button(errorPanel, "TryAgainButton", () => manager.retryConnection(true), "Cuba Lagi");
        Build.Button(errorPanel, "GiveUpButton", () => manager.retryConnection(false), "Log Keluar");

        GameObject popUp = Build.Panel(root, "PopUpPanel", false);
        Text title = Build.Text(popUp, "TitleText");
        Text message = Build.Text(popUp, "MessageText");
        // Yes and No are built with no listener (null). Only their references reach PopUpManager
        // below.
        Button yes = Build.Button(popUp, "PopUpYesButton", null, "Ya");
        Button no = Build.Button(popUp, "PopUpNoButton", null, "Tidak");

        GameObject rateUs = Build.Panel(root, "RateUsPanel", false);
        Build.Text(rateUs, "TitleText", "Suka permainan ini?");
        Build.Text(rateUs, "MessageText", "Sila beri kami penilaian di Play Store!");
        // Rate calls OpenStorePage and then, through a second persistent listener, hides the rate
        // panel. Later only hides it.
        Build.Button(rateUs, "RateButton", manager.OpenStorePage, "Nilai").onClick.AddPersistentListener(() => rateUs.SetActive(false));
        Build.Button(rateUs, "LaterButton", () => rateUs.SetActive(false), "Nanti");

        // Each string names the PopUpManager field that receives the part built above.
        Build.Set(manager, "loadingIndicator", loading);
        Build.Set(manager, "notificationPanel", notification);
        Build.Set(manager, "notificationCorrectPanel", correct);
        Build.Set(manager, "notificationErrorPanel", error);
        Build.Set(manager, "disconnectedPanel", disconnected);
        Build.Set(manager, "errorPanel", errorPanel);
        Build.Set(manager, "tryAgainButton", tryAgain);
        Build.Set(manager, "popUpPanel", popUp);
        Build.Set(manager, "popUpTitle", title);
        Build.Set(manager, "popUpMessage", message);
        Build.Set(manager, "popUpYesBtn", yes);
        Build.Set(manager, "popUpNoBtn", no);
        Build.Set(manager, "rateUsPanel", rateUs);
        return root;
    }

    // A success or error panel: its title and message texts, and an OK button that closes the notification.
    static GameObject NotificationPanel(GameObject notification, string name, string title, string okName)
    {
        // Each panel gets a NotificationText holding the title and an empty NotificationSubText.
        // Its OK button hides the panel first and then the shared notification parent, so one
        // press closes both.
        GameObject panel = Build.Panel(notification, name, false);
        Build.Text(panel, "NotificationText", title);
        Build.Text(panel, "NotificationSubText");
        Build.Button(panel, okName, () => panel.SetActive(false), "OK").onClick.AddPersistentListener(() => notification.SetActive(false));
        return panel;
    }
}
