/*
 * Starts the Facebook SDK if it is not yet initialized, asks for profile and friends read
 * permissions on login, and hands the current access token to the PlayFab login when the result
 * has no error and was not cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FBTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init();
        }
    }

    public void FBLogIn()
    {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, AuthCallBack);
    }

    void AuthCallBack(IResult result)
    {
        if(result.Error != null || result.Cancelled)
        {
            Debug.Log(result.Error);
        }
        else if (FB.IsLoggedIn)
        {
            PlayerManager.Instance.playFab.LoginWithFacebook(AccessToken.CurrentAccessToken.TokenString);
        }
    }
}
