// Stand-ins for the social sharing plugins (AndroidSocialGate, SPFacebook, Facebook.Unity.FB): they print what
// they share.
using System;

public static class AndroidSocialGate
{
    public static void ShareTwitterGif(string gifPath, string message) { Console.WriteLine("[Share] Twitter gif " + gifPath + ": " + message); }
    public static void StartShareIntent(string caption, string message, string packageFilter)
    {
        Console.WriteLine("[Share] " + caption + (string.IsNullOrEmpty(packageFilter) ? "" : " (" + packageFilter + ")") + ": " + message);
    }
}

public class SPFacebook
{
    public static event Action OnInitCompleteAction = delegate { };
    public static SPFacebook Instance { get; } = new SPFacebook();

    public void Init()
    {
        Facebook.Unity.FB.IsInitialized = true;
        OnInitCompleteAction();
    }
}

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<object> callback)
        {
            Console.WriteLine("[Share] Facebook " + contentURL + ": " + contentTitle);
            // The callback gets null here, where the Facebook SDK passes a share result.
            if (callback != null) callback(null);
        }
    }
}
