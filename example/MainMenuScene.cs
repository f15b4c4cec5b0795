// The mainmenu scene (build index 1) as the editor holds it: the log-in choices (guest through CheckNewGuest's page,
// Facebook through FBTest, email), registering, password recovery and the exit dialog, with NavigationManager for its no-internet pop-up,
// exit and more-info. The kept SceneController goes on to GameModeScene once a log-in completes.
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    public static void Create()
    {
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");
        Build.Text(canvas, "TitleText", "Roda Fantasi Hiburan");
        NavigationManager nav = Build.Add<NavigationManager>(null, "NavigationManager");
        FBTest fb = Build.Add<FBTest>(null, "FBTest");

        GameObject login = Build.Panel(canvas, "LoginPanel");
        GameObject email = Build.Panel(canvas, "EmailLoginPanel", false);
        GameObject register = Build.Panel(canvas, "RegisterPanel", false);
        GameObject forgot = Build.Panel(canvas, "ForgotPasswordPanel", false);
        GameObject exit = Build.Panel(canvas, "ExitPanel", false);

        InputField emailInput = Build.Input(email, "EmailInputField");
        InputField passwordInput = Build.Input(email, "PasswordInputField");
        // A guest passes NavigationManager.CheckNewGuest, which opens the guest page for a new guest.
        GameObject guest = Build.Panel(canvas, "GuestPanel", false);
        Build.Text(guest, "MessageText", "Kemajuan tetamu disimpan pada peranti ini sahaja.");
        Build.Button(guest, "GuestPlayButton", () => PlayerManager.Instance.playFab.LoginWithGuest(), "Main");
        Build.Button(guest, "GuestCloseButton", () => guest.SetActive(false), "X");
        Build.Button(login, "GuestButton", () => nav.CheckNewGuest(guest), "Main Sebagai Tetamu");
        Build.Button(login, "FacebookButton", fb.FBLogIn, "Log Masuk Facebook");
        Build.Button(login, "EmailButton", () =>
        {
            email.SetActive(true);
            emailInput.text = StorageManager.GetEmail();
            passwordInput.text = StorageManager.GetPassword();
        }, "Log Masuk Emel");
        Build.Button(login, "MoreInfoButton", nav.MoreInfo, "Info Lanjut");
        Image back = Build.Button(canvas, "ExitButton", () => nav.Back("Gamemode")).GetComponent<Image>();

        Build.Text(email, "TitleText", "Log Masuk Emel");
        Build.Button(email, "EmailLoginButton", () =>
        {
            StorageManager.SaveEmailPassword(emailInput.text, passwordInput.text);
            PlayerManager.Instance.playFab.LoginWithEmail(emailInput.text, passwordInput.text);
        }, "Log Masuk");
        Build.Button(email, "ForgotPasswordButton", () => forgot.SetActive(true), "Lupa Kata Laluan?");
        Build.Button(email, "OpenRegisterButton", () => register.SetActive(true), "Daftar Akaun");
        Build.Button(email, "EmailCloseButton", () => email.SetActive(false), "X");

        Build.Text(register, "TitleText", "Daftar Akaun");
        InputField realName = Build.Input(register, "RealNameInputField");
        InputField registerEmail = Build.Input(register, "RegisterEmailInputField");
        InputField registerPassword = Build.Input(register, "RegisterPasswordInputField");
        InputField phone = Build.Input(register, "PhoneInputField");
        InputField displayName = Build.Input(register, "DisplayNameInputField");
        Build.Button(register, "SubmitRegisterButton", () => PlayerManager.Instance.playFab.RegisterPlayFabUserWithEmail(
            realName.text, registerEmail.text, registerPassword.text, phone.text, displayName.text, () =>
            {
                StorageManager.SaveEmailPassword(registerEmail.text, registerPassword.text);
                PlayerManager.Instance.playFab.LoginWithEmail(registerEmail.text, registerPassword.text);
            },
            () => PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Pendaftaran gagal. Sila cuba lagi!")), "Daftar");
        Build.Button(register, "RegisterCloseButton", () => register.SetActive(false), "X");

        Build.Text(forgot, "TitleText", "Lupa Kata Laluan");
        InputField forgotEmail = Build.Input(forgot, "ForgotEmailInputField");
        Build.Button(forgot, "SendRecoveryButton", () => PlayerManager.Instance.playFab.ForgetPassword(forgotEmail.text,
            () => PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Berjaya", "Sila semak emel anda untuk menetapkan semula kata laluan."),
            () => PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Emel ini tidak berdaftar!")), "Hantar");
        Build.Button(forgot, "ForgotCloseButton", () => forgot.SetActive(false), "X");

        Build.Text(exit, "MessageText", "Anda pasti mahu keluar?");
        Build.Button(exit, "ExitYesButton", nav.Quit, "Ya");
        Build.Button(exit, "ExitNoButton", () => exit.SetActive(false), "Tidak");

        nav.gameModeUI = login;
        nav.exitUI = exit;
        nav.backButton = back;
        nav.backSprite = Build.Sprite("BackButton");
        nav.exitSprite = Build.Sprite("ExitButton");
    }
}
