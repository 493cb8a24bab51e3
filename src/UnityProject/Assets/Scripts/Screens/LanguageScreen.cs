using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

/// <summary>
/// Screen with one label per language. Labels are found by their text, and their fonts are loaded
/// only while the screen is open.
/// </summary>
public class LanguageScreen : UIScreenBase
{
    private TextMeshProUGUI[] languageLabels = null;

    protected override void Init()
    {
        base.Init();

        //store reference to all of the language label text components
        languageLabels = new TextMeshProUGUI[(int)DTranslation.eLanguage.LENGTH];

        // Every child label's text must be exactly an eLanguage name when Init runs. Enum.Parse
        // throws on any other text, so any other TextMeshProUGUI under this screen stops Init.
        TextMeshProUGUI[] labelText = GetComponentsInChildren<TextMeshProUGUI>();
        for (int i = 0; i < labelText.Length; i++)
        {
            //disable the behaviour that loads the font immediately so we have control later on when the screen opens
            labelText[i].autoFindFont = false;

            //find out which language the current text component is in
            DTranslation.eLanguage thisLanguage = (DTranslation.eLanguage)Enum.Parse(typeof(DTranslation.eLanguage), labelText[i].text);

            //put this text component in the languageLabels array in the appropriate spot
            if ((int)thisLanguage >= 0 && (int)thisLanguage < (int)DTranslation.eLanguage.LENGTH)
            {
                // Slots with no matching label stay null, which ScreenOpening and ScreenClosed
                // check for.
                languageLabels[(int)thisLanguage] = labelText[i];

                //set the text to the language copy
                languageLabels[(int)thisLanguage].text = Data.Copy.languages_languageNames.GetCopy(thisLanguage);
            }
        }
    }

    public void OnLanguageClick(int languageIndex)
    {
        // The button's int is cast straight to eLanguage, so button indices must follow the enum
        // order.
        DTranslation.SetLanguage((DTranslation.eLanguage)languageIndex);

        //log analytics
        Data.Analytics.Language_Changed.LogEvent(1L, string.Empty, Enum.GetName(typeof(DTranslation.eLanguage), DTranslation.Language));

        UIScreenManager.SwitchScreen(UIMenus.Settings, 2f);

        //refresh the translations on the footer
        FooterBar.Instance.RefreshCoinCount(true);
    }

    public void RefreshLanguageButtons()
    {
        for (int i = 0; i < languageLabels.Length; i++)
        {
            if ((int)DTranslation.Language == i)
            {
                // The nearest parent Image is the button background. The current language gets the
                // superButton colour and every other one the plain button colour.
                languageLabels[i].GetComponentInParent<Image>().color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_superButton);
            }
            else
            {
                languageLabels[i].GetComponentInParent<Image>().color = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_button);
            }
        }
    }

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.Settings;
    }

    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        //Load each language font when the screen opens
        for (int i = 0; i < languageLabels.Length; i++)
        {
            if (languageLabels[i] != null)
            {
                // The font name comes from Data.Languages at the same index, so Data.Languages
                // must be in eLanguage order.
                languageLabels[i].SetFontAsset(Resources.Load<TMP_FontAsset>("Fonts/" + Data.Languages[i].fontName));
                languageLabels[i].UpdateFontAsset();
            }
        }

        //also refresh button state (to make sure they all start highlighted correctly)
        RefreshLanguageButtons();
    }

    protected override void ScreenClosed()
    {
        base.ScreenClosed();

        //clear the fonts when screen closes
        if (languageLabels != null)
        {
            for (int i = 0; i < languageLabels.Length; i++)
            {
                if (languageLabels[i] != null)
                {
                    // Fonts are dropped before UnloadUnusedAssets runs, so these font assets are
                    // no longer referenced when it does.
                    languageLabels[i].SetFontAsset(null);
                    languageLabels[i].UpdateFontAsset();
                }
            }
        }

        Resources.UnloadUnusedAssets();
    }
}
