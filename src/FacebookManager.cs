/*
 * This keeps one Facebook helper alive across scenes and exposes the current token, user id and
 * cached profile. The token and id are read live from the SDK. The name and email come from a /me
 * request that GetProfile sends once per new user id, triggered from Update and from the
 * profileName and facebookEmail getters. Invite and Share report successes to MissionCenter.
 * takeScreenshot has to run before Share, because Share encodes the texture that takeScreenshot
 * stores.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Kept across scenes: the logged-in Facebook user (token, id, name, email) that the PlayFab
/// log-in reads, friend invites, and sharing a screenshot.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    public static FacebookManager Instance { get; private set; }

    /// <summary>
    /// fetchedUserId records whose profile was last requested. fbName and fbEmail start empty, so
    /// the getters return empty until a reply arrives.
    /// </summary>
    private string fetchedUserId, fbName = string.Empty, fbEmail = string.Empty;
    private Texture2D screenshotTexture;

    public bool fbLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public string accessToken
    {
        // This returns empty while logged out, so callers never touch the current token then.
        get { return fbLoggedIn ? AccessToken.CurrentAccessToken.TokenString : string.Empty; }
    }

    public string profileID
    {
        get { return fbLoggedIn ? AccessToken.CurrentAccessToken.UserId : string.Empty; }
    }

    public string profileName
    {
        // The getter may start a request but returns the cached value, so a name requested now
        // appears only on a later read.
        get { GetProfile(); return fbName; }
    }

    public string facebookEmail
    {
        get { GetProfile(); return fbEmail; }
    }

    void Awake()
    {
        if (Instance == null)
        {
            // The first instance persists across loads, and later copies destroy their own object.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        GetProfile();
    }

    // Asks for the profile of a newly logged-in user once.
    void GetProfile()
    {
        // The id is stored before the reply arrives, so calls made while the request is running
        // send no duplicate. An error clears it so a later call retries. Logging in as another
        // user changes profileID and triggers a new fetch.
        if (!fbLoggedIn || fetchedUserId == profileID)
            return;

        fetchedUserId = profileID;
        FB.API("/me?fields=name,email", HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.Log(result.Error);
                fetchedUserId = null;
                return;
            }
            object value;
            // A field missing from the reply becomes empty instead of throwing.
            fbName = result.ResultDictionary.TryGetValue("name", out value) ? value.ToString() : string.Empty;
            fbEmail = result.ResultDictionary.TryGetValue("email", out value) ? value.ToString() : string.Empty;
        });
    }

    public void Invite(GameObject failPanel, GameObject successPanel, Text inviteText)
    {
        if (!fbLoggedIn)
        {
            failPanel.SetActive(true);
            return;
        }

        FB.AppRequest("Jom sertai saya dalam Karnival Roda Kaya!", null, null, null, null, string.Empty, "Jemput Kawan", result =>
        {
            // An error, a cancel or no recipients leaves both panels and the mission untouched.
            if (result.Error != null || result.Cancelled || result.To == null)
            {
                Debug.Log(result.Error);
                return;
            }
            // The mission advances by the number of friends invited, so three recipients add 3.
            int invited = result.To.Count();
            inviteText.text = invited + " kawan telah dijemput!";
            successPanel.SetActive(true);
            MissionCenter.UpdateMission("MissionInvites", invited);
        });
    }

    public void Share(string message, GameObject screenshotPanel)
    {
        // The photo goes as its PNG in base64, since the form of FB.API holds strings.
        Dictionary<string, string> photo = new Dictionary<string, string>
        {
            { "message", message },
            { "source", System.Convert.ToBase64String(screenshotTexture.EncodeToPNG()) }
        };
        FB.API("me/photos", HttpMethod.POST, result =>
        {
            if (result.Error != null)
            {
                Debug.Log(result.Error);
                return;
            }
            MissionCenter.UpdateMission("MissionScreenshots", 1);
        }, photo);
        // The panel closes straight away, without waiting for the upload. The mission counts only
        // a post that succeeds.
        screenshotPanel.SetActive(false);
    }

    public IEnumerator takeScreenshot(Image screenshot, GameObject screenshotPanel, GameObject failPanel)
    {
        if (!fbLoggedIn)
        {
            failPanel.SetActive(true);
            yield break;
        }

        // The capture waits for the end of the frame so the finished frame is read. The sprite
        // covers the whole texture with a centred pivot.
        yield return new WaitForEndOfFrame();
        screenshotTexture = ScreenCapture.CaptureScreenshotAsTexture();
        screenshot.sprite = Sprite.Create(screenshotTexture, new Rect(0, 0, screenshotTexture.width, screenshotTexture.height), new Vector2(0.5f, 0.5f));
        screenshotPanel.SetActive(true);
    }
}
