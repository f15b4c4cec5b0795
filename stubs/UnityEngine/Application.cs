// Stand-in for Unity's Application, RuntimePlatform and SystemInfo (no Unity here): the platform is Android;
// OpenURL prints the address; Quit ends the player; the device has a fixed id of its own.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Player.Print("OpenURL " + url);
        }

        public static void Quit()
        {
            Player.Print("Application.Quit");
            Player.Quitted = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("device:" + Environment.MachineName))).ToLowerInvariant(); }
        }

        public static string operatingSystem
        {
            get { return "Android OS 9 / API-28"; }
        }

        public static string deviceModel
        {
            get { return "Stand-in Android phone"; }
        }
    }
}
