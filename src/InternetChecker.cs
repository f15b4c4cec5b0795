/*
 * Probes a URL with Unity's WWW inside a coroutine and reports the result through the
 * OnInternetCheckerStatus event, which carries an INTERNET_STATUS and a message in
 * InternetCheckerArgs. A caller subscribes to the event, then calls checkInternetConnectivity or
 * checkInternetConnectivityWithIP, which resets the shared elapsedTime and starts CheckConnection.
 * The coroutine polls once per frame until the request succeeds, reports an error, or runs past
 * timeOutDuration seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Read-only payload for status events; the message argument is optional.
/// </summary>
public class InternetCheckerArgs : System.EventArgs
{
    INTERNET_STATUS _eventType;
    string _eventString;

    public InternetCheckerArgs(INTERNET_STATUS eventType, string eventString = "")
    {
        _eventType = eventType;
        _eventString = eventString;
    }

    public INTERNET_STATUS EventType
    {
        get
        {
            return _eventType;
        }
    }

    public string EventString
    {
        get
        {
            return _eventString;
        }
    }
}

public class InternetChecker : MonoBehaviour
{
    float elapsedTime = 0;
    public float timeOutDuration = 20.00f;
    bool checkingTrigger = false;

    public delegate void InternetCheckerStatusHandler(object sender, InternetCheckerArgs e);

    public event InternetCheckerStatusHandler OnInternetCheckerStatus;

    public void checkInternetConnectivity()
    {
        checkInternetConnectivityWithIP("http://www.google.com");
    }

    public void checkInternetConnectivityWithIP(string _ip)
    {
        // A null or empty address falls back to the default URL.
        if (_ip == string.Empty || _ip == null)
        {
            _ip = "http://www.google.com";
        }

        // Reset here so the CHECKING notice of the new check waits about one second from this
        // start.
        elapsedTime = 0;
        StartCoroutine("CheckConnection", _ip);
    }

    IEnumerator CheckConnection(string _ip)
    {
        WWW www = new WWW(_ip);
        float startTime = Time.timeSinceLevelLoad;
        Debug.Log("===== WWW for url: " + _ip + " =====");
        while (true)
        {
            elapsedTime += Time.deltaTime;

            // elapsedTime is never reset inside the loop, so after one second this sets the
            // trigger on every later frame, and CHECKING is raised each frame until the loop ends.
            if (elapsedTime >= 1.00f)
            {
                checkingTrigger = true;
            }

            if (checkingTrigger == true)
            {
                if (OnInternetCheckerStatus != null)
                {
                    OnInternetCheckerStatus(this, new InternetCheckerArgs(INTERNET_STATUS.CHECKING, "Connecting..."));
                }
                checkingTrigger = false;
            }

            // Success is tested before the timeout, so a request that completes on the same frame
            // the timeout passes still reports INTERNET_AVAILABLE.
            if (www.isDone && www.error == null)
            {
                Debug.Log("===== WWW for url: " + _ip + " ===== DONE =====");
                if (OnInternetCheckerStatus != null)
                {
                    OnInternetCheckerStatus(this, new InternetCheckerArgs(INTERNET_STATUS.INTERNET_AVAILABLE, "Network available."));
                }
                www.Dispose();
                yield break;
            }
            else if (Time.timeSinceLevelLoad - startTime > timeOutDuration || www.error != null)
            {
                Debug.Log("===== WWW for url: " + _ip + " ===== FAILED =====");
                if (OnInternetCheckerStatus != null)
                {
                    OnInternetCheckerStatus(this, new InternetCheckerArgs(INTERNET_STATUS.INTERNET_UNAVAILABLE, "No network."));
                }
                www.Dispose();
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
