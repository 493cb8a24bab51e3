/*
 * Character record plus a static Current that persists the selected character as an index into
 * Data.Characters under the "character" pref, defaulting to index 0.
 */
using UnityEngine;

public class DCharacter
{
    public string id;
    public string prefabName;
    public string specialUnlockID;
    public string specialUnlockName;
    public string specialUnlockLinkAndroid;

    public DCharacter()
    {

    }

    public DCharacter(string id, string prefabName)
    {
        this.id = id;
        this.prefabName = prefabName;
    }

    public bool isUnlockedViaSpecialUnlock { get { return !string.IsNullOrEmpty(specialUnlockName); } }

    public static DCharacter Current
    {
        get
        {
            return Data.Characters[GameSettings.GetPrefs<int>("character", 0)];
        }

        set
        {
            // Matching is by reference; a value not in Data.Characters leaves the stored index
            // unchanged.
            for (int i = 0; i < Data.Characters.Length; ++i)
            {
                if (Data.Characters[i] == value)
                {
                    GameSettings.SetPrefs("character", i);
                    return;
                }
            }
        }
    }
}
