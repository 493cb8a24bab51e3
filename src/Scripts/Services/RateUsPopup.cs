/*
 * TryShowRateUsPopup reads a bool saved through GameSettings. If it is unset, it opens a native
 * dialog and returns true at once, before the player answers; the answer arrives later in
 * OnRateAnswered.
 */
using UnityEngine;

// Asks the player to rate the game, once they have answered it is not asked again
public static class RateUsPopup
{
    const string storeUrl = "market://details?id=com.zentatix.onemorebounce";

    static bool Answered
    {
        get { return GameSettings.GetPrefs<bool>("rateUs_answered", false); }
        set { GameSettings.SetPrefs("rateUs_answered", value); }
    }

    public static bool TryShowRateUsPopup()
    {
        if (Answered)
            return false;

        AndroidDialog.Create(Data.Copy.rateUs_title.copy, Data.Copy.rateUs_message.copy, Data.Copy.rateUs_yes.copy, Data.Copy.rateUs_decline.copy).ActionComplete += OnRateAnswered;
        return true;
    }

    static void OnRateAnswered(AndroidDialogResult result)
    {
        // Closing the dialog counts as no answer: the flag stays false, so the next call asks
        // again.
        if (result == AndroidDialogResult.CLOSED)
            return;

        Answered = true;
        if (result == AndroidDialogResult.YES)
        {
            Main.OpenExternalURL(storeUrl);
        }
        else
        {
            // Any answer other than yes or closed opens a second dialog, and only a yes there
            // sends a support email.
            AndroidDialog.Create(Data.Copy.rateUs_title.copy, Data.Copy.rateUs_feedbackMessage.copy, Data.Copy.rateUs_feedbackYes.copy, Data.Copy.rateUs_feedbackNo.copy).ActionComplete += OnFeedbackAnswered;
        }
    }

    static void OnFeedbackAnswered(AndroidDialogResult result)
    {
        if (result == AndroidDialogResult.YES)
            SupportEmail.SendSupportEmail();
    }
}
