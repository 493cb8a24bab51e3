/*
 * Builds a mailto link with the localised help text in its subject and the platform and language
 * in its body. Both parts are escaped with Uri.EscapeDataString, and the link is opened with
 * Application.OpenURL.
 */
using System;
using UnityEngine;

public static class SupportEmail
{
    const string address = "support@studio.example";

    public static void SendSupportEmail()
    {
        string subject = "One More Bounce - " + Data.Copy.settings_supportHelp.copy;
        string body = "Platform: " + Application.platform + "\nLanguage: " + DTranslation.Language + "\n\n";
        Application.OpenURL("mailto:" + address + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }
}
