// Stand-ins for the native dialog plugins (AndroidDialog, AndroidMessage, IOSMessage): they print what they show
// and, on the next frame, complete as if the player pressed the first button.
using System;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CLOSED }

public class AndroidMessage
{
    public event Action<AndroidDialogResult> ActionComplete = delegate { };

    public static AndroidMessage Create(string title, string message)
    {
        var m = new AndroidMessage();
        Console.WriteLine("[Message] " + title + ": " + message);
        SdkCallbacks.NextFrame(() => m.ActionComplete(AndroidDialogResult.CLOSED));
        return m;
    }
}

public class AndroidDialog
{
    public event Action<AndroidDialogResult> ActionComplete = delegate { };

    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        var d = new AndroidDialog();
        Console.WriteLine("[Dialog] " + title + ": " + message + " [" + yes + "] [" + no + "]");
        SdkCallbacks.NextFrame(() => d.ActionComplete(AndroidDialogResult.YES));
        return d;
    }
}

public class IOSMessage
{
    public static IOSMessage Create(string title, string message)
    {
        Console.WriteLine("[Message] " + title + ": " + message);
        return new IOSMessage();
    }
}
