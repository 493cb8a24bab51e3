/*
 * Drives the settings menu: the version label, language, support and credit links, the ad-removal
 * purchase and restore, and a full data reset. Purchase and restore requests go through DIap with
 * callbacks. These log analytics, show a result dialog after a restore, and call
 * RefreshPurchaseState, which keeps the remove-ads button enabled only while that purchase is not
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreen : UIScreenBase
{
    [SerializeField] TMPro.TextMeshProUGUI version;

    [SerializeField] UIButton restorePurchases;
    [SerializeField] UIButton removeAds;

    [Header("Sound and Music")]
    [SerializeField] GameObject musicOn;
    [SerializeField] GameObject musicOff;
    [SerializeField] GameObject soundOn;
    [SerializeField] GameObject soundOff;

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Home;
    }

    protected override void Init()
    {
        base.Init();

        version.text = "v1.0.2.106";

        // The restore button starts hidden, and remove-ads is centred horizontally at x 0 with its
        // y kept.
        restorePurchases.gameObject.SetActive(false);

        RectTransform rectTransform = removeAds.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(0f, rectTransform.anchoredPosition.y);
    }

#region Button Events
    public void OnClickLanguages()
    {
        UIScreenManager.SwitchScreen(UIMenus.Languages, 2f);
    }

    public void OnClickRemoveAds()
    {
        //once user attempts to convert into an iap purchase, count that as an click
        Data.Analytics.IAP_Clicked.LogEvent(1L, string.Empty, string.Empty, Data.Iap.RemoveAds.id);

        // The result arrives in OnPurchaseComplete, which refreshes the button state before
        // logging.
        Data.Iap.RemoveAds.AttemptPurchase(OnPurchaseComplete);
    }

    private void OnPurchaseComplete(DIap.PurchaseState state, int error)
    {
        RefreshPurchaseState();
        if (state == DIap.PurchaseState.Success)
        {
            // Both outcomes log the error code as the value and append it in brackets to the
            // product id.
            Data.Analytics.IAP_Success.LogEvent(error, string.Empty, string.Empty, Data.Iap.RemoveAds.id + "[" + error + "]");
        }
        else
        {
            Data.Analytics.IAP_Error.LogEvent(error, string.Empty, string.Empty, Data.Iap.RemoveAds.id + "[" + error + "]");
        }
    }

    public void OnClickRestorePurchases()
    {
        // Disabled while the restore runs. OnRestorePurchasesComplete re-enables it only when the
        // restore failed, so a successful restore leaves it off.
        restorePurchases.SetInteractable(false);
        Data.Analytics.RestorePurchases_Clicked.Log(1L);
        DIap.RestorePurchases(OnRestorePurchasesComplete);
    }

    private void OnRestorePurchasesComplete(bool success, int error)
    {
        restorePurchases.SetInteractable(success == false);

        if (success)
        {
            //present user with success in restore purchases!
            Data.Analytics.RestorePurchases_Success.Log(error);
            IOSMessage.Create(Data.Copy.restorePurchases_Title.copy, Data.Copy.restorePurchases_Success.copy);
        }
        else
        {
            Data.Analytics.RestorePurchases_Error.Log(error);

            // Error code 6 selects the restorePurchases_None copy; any other failure shows the
            // general failure copy.
            if (error == 6)
            {
                IOSMessage.Create(Data.Copy.restorePurchases_Title.copy, Data.Copy.restorePurchases_None.copy);
            }
            else
            {
                IOSMessage.Create(Data.Copy.restorePurchases_Title.copy, Data.Copy.restorePurchases_Fail.copy);
            }
        }

        RefreshPurchaseState();
    }

    private void RefreshPurchaseState()
    {
        removeAds.SetInteractable(Data.Iap.RemoveAds.IsPurchased == false);
        RefreshBannerState();
    }

    public void OnClickSupport()
    {
        SupportEmail.SendSupportEmail();
    }

    public void ResetGameData()
    {
        //User has clicked on the Reset Data Button in the settings menu
        GameSettings.DeleteAll();
        // After prefs are wiped, the footer coin count, server data and purchase buttons are
        // refreshed. The server request passes no callback and true as its second argument.
        FooterBar.Instance.RefreshCoinCount(false);
        CALVAVEXAdServer.GetDataFromServer(null, true);
        RefreshPurchaseState();
    }

    public void DEBUG_RemoveAds()
    {
    }
#endregion
#region CreditsLinks
    public void OnClickTwitter()
    {
        Main.OpenExternalURL(Data.Links.SocialTwitter);
    }

    public void OnClickFacebook()
    {
        Main.OpenExternalURL(Data.Links.SocialFacebook);
    }

    public void OnClickWeb()
    {
        Main.OpenExternalURL(Data.Links.CalvavexSite);
    }

    public void OnClickBGS()
    {
        Main.OpenExternalURL(Data.Links.MusicLink);
    }

    public void OnClickCredits()
    {
        Main.OpenExternalURL("http://studio.example/press/sheet.php?p=one_more_bounce#credits");
    }
#endregion

#region Screen Events
    protected override void ScreenOpening()
    {
        base.ScreenOpening();
        // Both the interactable field and SetInteractable(true) are set, so restore is enabled
        // again on every opening.
        restorePurchases.interactable = true;
        RefreshPurchaseState();
        restorePurchases.SetInteractable(true);
    }

    protected override void ScreenClosed()
    {
        base.ScreenClosed();

        //Clean up unused references when the screen closes
        Resources.UnloadUnusedAssets();
    }
#endregion
}
