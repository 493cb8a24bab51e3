/*
 * Sets a TextMeshPro label from the copy entry named by translationID, in the current language and
 * upper-cased. This runs whenever the object is enabled, including in the editor.
 */
using UnityEngine;
using TMPro;
using System;

[ExecuteInEditMode]
public class TranslationElement : MonoBehaviour
{
    protected TextMeshProUGUI text;

    [SerializeField]
    protected string translationID;

    protected void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
        if (text == null)
        {
            Debug.LogError(gameObject.name + " does not have a TMPro component attached for translation");
        }
    }

    protected void OnEnable()
    {
        RefreshElement();
    }

    /// <summary>
    /// Can be called again to re-read the copy for the current language. It does nothing when no
    /// TextMeshPro component was found.
    /// </summary>
    public void RefreshElement()
    {
        if (text == null)
        {
            return;
        }
        text.text = Data.Copy[translationID].GetCopy(DTranslation.Language).ToUpper();
    }
}
