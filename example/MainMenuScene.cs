// The mainmenu scene (build index 1) as the editor holds it: the log-in choices (guest through CheckNewGuest's page,
// Facebook through FBTest, email), registering and password recovery (LoginManager's forms) and the exit dialog, with
// NavigationManager for its no-internet pop-up, exit and more-info. The kept SceneController goes on to GameModeScene
// once a log-in completes.
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    public static void Create()
    {
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");
        Build.Text(canvas, "TitleText", "Teka Kata");
        NavigationManager nav = Build.Add<NavigationManager>(null, "NavigationManager");
        FBTest fb = Build.Add<FBTest>(null, "FBTest");

        GameObject login = Build.Panel(canvas, "LoginPanel");
        GameObject email = Build.Panel(canvas, "EmailLoginPanel", false);
        GameObject register = Build.Panel(canvas, "RegisterPanel", false);
        GameObject forgot = Build.Panel(canvas, "ForgotPasswordPanel", false);

        // LoginManager handles the account forms; it sits on the email form, which fills itself when it opens.
        LoginManager forms = email.AddComponent<LoginManager>();
        forms.emailInput = Build.Input(email, "EmailInputField");
        forms.passwordInput = Build.Input(email, "PasswordInputField");
        // A guest passes NavigationManager.CheckNewGuest, which opens the guest page for a new guest.
        GameObject guest = Build.Panel(canvas, "GuestPanel", false);
        Build.Text(guest, "MessageText", "Kemajuan tetamu disimpan pada peranti ini sahaja.");
        Build.Button(guest, "GuestPlayButton", forms.LoginAsGuest, "Main");
        Build.Button(guest, "GuestCloseButton", () => guest.SetActive(false), "X");
        Build.Button(login, "GuestButton", () => nav.CheckNewGuest(guest), "Main Sebagai Tetamu");
        Build.Button(login, "FacebookButton", fb.FBLogIn, "Log Masuk Facebook");
        Build.Button(login, "EmailButton", () => email.SetActive(true), "Log Masuk Emel");
        Build.Button(login, "MoreInfoButton", nav.MoreInfo, "Info Lanjut");
        Image back = Build.Button(canvas, "ExitButton", () => nav.Back("Gamemode")).GetComponent<Image>();

        Build.Text(email, "TitleText", "Log Masuk Emel");
        Build.Button(email, "EmailLoginButton", forms.LoginWithEmail, "Log Masuk");
        Build.Button(email, "ForgotPasswordButton", () => forgot.SetActive(true), "Lupa Kata Laluan?");
        Build.Button(email, "OpenRegisterButton", () => register.SetActive(true), "Daftar Akaun");
        Build.Button(email, "EmailCloseButton", () => email.SetActive(false), "X");

        Build.Text(register, "TitleText", "Daftar Akaun");
        forms.realNameInput = Build.Input(register, "RealNameInputField");
        forms.registerEmailInput = Build.Input(register, "RegisterEmailInputField");
        forms.registerPasswordInput = Build.Input(register, "RegisterPasswordInputField");
        forms.phoneInput = Build.Input(register, "PhoneInputField");
        forms.displayNameInput = Build.Input(register, "DisplayNameInputField");
        Build.Button(register, "SubmitRegisterButton", forms.Register, "Daftar");
        Build.Button(register, "RegisterCloseButton", () => register.SetActive(false), "X");

        Build.Text(forgot, "TitleText", "Lupa Kata Laluan");
        forms.forgotEmailInput = Build.Input(forgot, "ForgotEmailInputField");
        Build.Button(forgot, "SendRecoveryButton", forms.ForgotPassword, "Hantar");
        Build.Button(forgot, "ForgotCloseButton", () => forgot.SetActive(false), "X");

        Build.ExitPanel(canvas, nav);
        nav.gameModeUI = login;
        nav.backButton = back;
        nav.backSprite = Build.Sprite("BackButton");
        nav.exitSprite = Build.Sprite("ExitButton");
    }
}
