/*
 * Start sets up language, purchases, ads and recording, then server data and play services; the
 * static helpers open links and pause music.
 */
using UnityEngine;

// The game's start: sets the game's services going once the run scene is awake
public class Main : MonoSingleton<Main>
{
    private void Start()
    {
        DTranslation.SetLanguage(DTranslation.Language);

        DIap.InitIapLocal();
        DIap.InitPlugins();

        AdsManager.Init();
        MomentsRecorder.SetupRecorder();

        CALVAVEXAdServer.GetDataFromServer(null);
        PlayServicesManager.Connect(null);
    }

    public static void OpenExternalURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void OpenExternalURL(DataTypes.Links link)
    {
        OpenExternalURL(link.url);
    }

    public static void OnRewardVideoOpen(bool open)
    {
        AudioManager.Instance.PauseMusic(open);
    }
}
