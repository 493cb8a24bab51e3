/*
 * Holds one localized string in several language fields and, statically, the chosen language and
 * its TextMesh Pro font. SetLanguage resolves the language and saves it to the "language" pref. It
 * loads the matching font from Resources when that differs from the loaded one, then refreshes
 * every TranslationElement (and, after a font change, every TextMeshProUGUI) under the "UI"
 * object. Instances return their text for the current language through copy, the implicit string
 * conversion, the format helpers and comma-split accessors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class DTranslation
{
    public DTranslation()
    {

    }

    public DTranslation(string id, string en, string es, string zh_CN,
        string ja, string ko, string fr, string de, string it, string pt_PT,
        string ru, string zh_TW, string ar)
    {
        this.id = id;
        this.en = en;
        this.es = es;
        this.zh_CN = zh_CN;
        this.ja = ja;
        this.ko = ko;
        this.fr = fr;
        this.de = de;
        this.it = it;
        this.pt_PT = pt_PT;
        this.ru = ru;
        this.zh_TW = zh_TW;
        this.ar = ar;
    }

    /// <summary>
    /// None marks a player who has never chosen a language; LENGTH counts the real languages (11)
    /// and is used as the cycle bound.
    /// </summary>
    public enum eLanguage
    {
        None = -1,
        en,
        es,
        zh_CN,
        ja,
        ko,
        fr,
        de,
        it,
        pt_PT,
        ru,
        zh_TW,

        LENGTH
    }

    public static eLanguage Language
    {
        get
        {
            return GameSettings.GetPrefs<eLanguage>("language", eLanguage.None);
        }

        private set
        {
            GameSettings.SetPrefs("language", value);
        }
    }

    /// <summary>
    /// Loaded lazily: the first read runs SetLanguage with the saved language, which also detects
    /// the system language when none is saved.
    /// </summary>
    public static TMP_FontAsset FontAsset { get { if (fontAsset == null) SetLanguage(Language); return fontAsset; } }
    static TMP_FontAsset fontAsset;

    public static void SetLanguage(eLanguage language)
    {
        if (language == eLanguage.None) //User has never played 
        {
            // Maps the device language to a supported one and saves it; any unsupported language
            // falls back to en.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Spanish:
                    Language = eLanguage.es;
                    break;
                case SystemLanguage.ChineseSimplified:
                    Language = eLanguage.zh_CN;
                    break;
                case SystemLanguage.Japanese:
                    Language = eLanguage.ja;
                    break;
                case SystemLanguage.Korean:
                    Language = eLanguage.ko;
                    break;
                case SystemLanguage.French:
                    Language = eLanguage.fr;
                    break;
                case SystemLanguage.German:
                    Language = eLanguage.de;
                    break;
                case SystemLanguage.Italian:
                    Language = eLanguage.it;
                    break;
                case SystemLanguage.Portuguese:
                    Language = eLanguage.pt_PT;
                    break;
                case SystemLanguage.Russian:
                    Language = eLanguage.ru;
                    break;
                case SystemLanguage.ChineseTraditional:
                    Language = eLanguage.zh_TW;
                    break;

                default:
                    Language = eLanguage.en;
                    break;
            }
        }
        else
        {
            Language = language;
        }

        // Data.Languages is keyed by the enum name, so es looks up the entry "es" for its font
        // name.
        string fontName = Data.Languages[Enum.GetName(typeof(eLanguage), Language)].fontName;
        // The font is reloaded only when none is loaded or its asset name differs from the
        // configured font name.
        if (fontAsset == null || fontName != fontAsset.name)
        {
            TMP_FontAsset newAsset = Resources.Load<TMP_FontAsset>("Fonts/" + fontName);
            if (newAsset != null)
            {
                fontAsset = newAsset;
                RefreshTranslationElements(true);
                // Unloading runs after the new font is in use, so the previous font can be
                // released.
                Resources.UnloadUnusedAssets();
            }
            else
            {
                Debug.LogError("Could not find font asset " + fontName);
                // On a missing font the old asset is kept and only the text is refreshed.
                RefreshTranslationElements(false);
            }
        }
        else //still need to update as language has likely changed
        {
            RefreshTranslationElements(false); //only update language, as we already did font assets in previous if
        }
    }

    public string copy { get { return GetCopy(Language); } }

    /// <summary>
    /// Returns the field matching the language; None, LENGTH or any other value gives an empty
    /// string.
    /// </summary>
    public string GetCopy(eLanguage language)
    {
        if (language == eLanguage.en)
            return en;
        if (language == eLanguage.es)
            return es;
        if (language == eLanguage.zh_CN)
            return zh_CN;
        if (language == eLanguage.ja)
            return ja;
        if (language == eLanguage.ko)
            return ko;
        if (language == eLanguage.fr)
            return fr;
        if (language == eLanguage.de)
            return de;
        if (language == eLanguage.it)
            return it;
        if (language == eLanguage.pt_PT)
            return pt_PT;
        if (language == eLanguage.ru)
            return ru;
        if (language == eLanguage.zh_TW)
            return zh_TW;

        return string.Empty;
    }

    /// <summary>
    /// Without arguments the text is returned as is, so braces in it are not treated as format
    /// items.
    /// </summary>
    public string Vars(params object[] args)
    {
        if (args == null || args.Length == 0)
            return copy;

        return string.Format(copy, args);
    }

    public string ListVars(List<string> args)
    {
        if (args == null || args.Count == 0)
            return copy;

        return string.Format(copy, args.ToArray());
    }

    public string this[int idx]
    {
        get
        {
            // Example: copy "Red, Green" with idx 1 gives "Green"; an idx past the last piece
            // returns the whole copy.
            string[] split = copy.Split(',');
            if (idx < split.Length)
                return split[idx].Trim();

            return copy;
        }
    }

    public string[] ToArray()
    {
        return copy.Split(',').Select(p => p.Trim()).ToList().ToArray();
    }

    static void RefreshTranslationElements(bool alsoUpdateFont)
    {
        // Does nothing when no "UI" object is present.
        GameObject ui = GameObject.Find("UI");
        if (ui == null)
            return;
        Transform main = ui.transform;

        if (alsoUpdateFont)
        {
            foreach (var text in main.GetComponentsInChildren<TextMeshProUGUI>(true))
            {
                text.UpdateFontAsset();
            }
        }
        
        foreach (var element in main.GetComponentsInChildren<TranslationElement>(true))
        {
            element.RefreshElement();
        }
    }

    public static void DEBUG_CycleLanguages()
    {
        for (int i = 0; i < (int)eLanguage.LENGTH; ++i)
        {
            // Advances to the next language and wraps after zh_TW to en; when the saved language
            // is None no index matches and nothing changes.
            if ((int)Language == i)
            {
                ++i;
                if (i >= (int)eLanguage.LENGTH)
                    i = 0;

                SetLanguage((eLanguage)i);
                break;
            }
        }
    }

    /// <summary>
    /// Lets a translation be used directly where a string is expected, giving copy for the current
    /// language.
    /// </summary>
    public static implicit operator string(DTranslation t) { return t.copy; }

    public string id;
    public string en;
    public string es;
    public string zh_CN;
    public string ja;
    public string ko;
    public string fr;
    public string de;
    public string it;
    public string pt_PT;
    public string ru;
    public string zh_TW;
    public string ar;

}
