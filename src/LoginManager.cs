/*
 * The form this component serves is picked by which fields are assigned in the Inspector. OnEnable
 * fills the email fields from StorageManager and the profile fields from playerData. Each button
 * handler forwards the typed text to PlayerManager.Instance.playFab and answers success or failure
 * with a PopUpManager pop-up. The chosen avatar and gender live only in this component until Save
 * sends them.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The account forms' handler: on mainmenu the guest, email log-in, register and forgot-password forms; in the game
/// modes a profile form (the profile or the create-profile panel) and linking Facebook. A form fills itself when it
/// opens. Also keeps how the player logged in this session (PlayfabManager sets and reads it).
/// </summary>
public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the value outlives any single form and scene load.
    /// </summary>
    public static LoginType loginType = LoginType.NONE;

    // mainmenu
    public InputField emailInput, passwordInput;
    public InputField realNameInput, registerEmailInput, registerPasswordInput, phoneInput, displayNameInput;
    public InputField forgotEmailInput;

    // A profile form
    public InputField profileNameInput, contactEmailInput, profilePhoneInput;
    public Image avatarImage;

    /// <summary>
    /// Seeded from ProfilePicID when the profile form opens and changed only by NextAvatar.
    /// </summary>
    private int avatarID;
    private PlayerGender gender;

    void OnEnable()
    {
        // The null checks tell a mainmenu form from a profile form. A component with neither field
        // assigned does nothing on enable.
        if (emailInput != null)
        {
            emailInput.text = StorageManager.GetEmail();
            passwordInput.text = StorageManager.GetPassword();
        }
        if (profileNameInput != null)
        {
            PlayerData data = PlayerManager.Instance.playerData;
            profileNameInput.text = data.Name;
            // ProfilePicID is text and must hold a whole number, or int.Parse throws and the
            // avatar is left unset.
            avatarID = int.Parse(data.ProfilePicID);
            gender = data.Gender;
            avatarImage.sprite = SceneController.Instance.displayAvatar(avatarID);
        }
    }

    public void LoginAsGuest()
    {
        PlayerManager.Instance.playFab.LoginWithGuest();
    }

    public void LoginWithEmail()
    {
        // Credentials are stored before the log-in runs, so the form refills them on its next
        // opening even if the log-in fails.
        StorageManager.SaveEmailPassword(emailInput.text, passwordInput.text);
        PlayerManager.Instance.playFab.LoginWithEmail(emailInput.text, passwordInput.text);
    }

    public void Register()
    {
        PlayerManager.Instance.playFab.RegisterPlayFabUserWithEmail(realNameInput.text, registerEmailInput.text,
            registerPasswordInput.text, phoneInput.text, displayNameInput.text, () =>
            {
                // The register fields are read again when the callback runs, so the stored and
                // used credentials are what the fields hold at that moment.
                StorageManager.SaveEmailPassword(registerEmailInput.text, registerPasswordInput.text);
                PlayerManager.Instance.playFab.LoginWithEmail(registerEmailInput.text, registerPasswordInput.text);
            },
            () => PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Pendaftaran gagal. Sila cuba lagi!"));
    }

    public void ForgotPassword()
    {
        PlayerManager.Instance.playFab.ForgetPassword(forgotEmailInput.text,
            () => PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Berjaya", "Sila semak emel anda untuk menetapkan semula kata laluan."),
            () => PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Emel ini tidak berdaftar!"));
    }

    public void NextAvatar()
    {
        // Cycles through avatars 0 to 5, so 5 wraps to 0.
        avatarID = (avatarID + 1) % 6;
        avatarImage.sprite = SceneController.Instance.displayAvatar(avatarID);
    }

    public void SetGender(int _gender)
    {
        // The button's int is cast as it is, so 0 gives MALE and 1 gives FEMALE.
        gender = (PlayerGender)_gender;
    }

    public void SaveProfile()
    {
        Save(() => PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Berjaya", "Profil anda telah dikemas kini."));
    }

    // The new player's profile: once saved the account is no longer new, and the panel closes.
    public void SaveNewProfile()
    {
        Save(() =>
        {
            // The flag is cleared locally before UpdateNewlyCreated sends it, and the panel closes
            // only after a successful save.
            PlayerManager.Instance.playerData.NewlyCreatedAccount = 0;
            PlayerManager.Instance.playFab.UpdateNewlyCreated();
            gameObject.SetActive(false);
        });
    }

    private void Save(Action saved)
    {
        // The error argument is ignored, and every failure shows the same pop-up.
        PlayerManager.Instance.playFab.UpdatePlayerProfile(profileNameInput.text, contactEmailInput.text, gender, avatarID,
            profilePhoneInput.text, saved, error => PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Profil gagal dikemas kini."));
    }

    public void LinkFacebook()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
        {
            // The callback runs whatever the result, so FB.IsLoggedIn decides whether linking goes
            // ahead.
            if (FB.IsLoggedIn)
            {
                PlayerManager.Instance.playFab.LinkFBAccount(FacebookManager.Instance.accessToken);
            }
        });
    }
}
