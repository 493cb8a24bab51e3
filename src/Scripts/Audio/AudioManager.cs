/*
 * Plays music and effects through two AudioSources added to its own object in Awake. Each is
 * scaled by a 0-or-1 volume from the prefs, and Start loops the music track from Assets.
 */
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    private AudioSource sfxSource;
    private AudioSource musicSource;

    public float sfxVolume { get; private set; }
    public float musicVolume { get; private set; }

    protected override void Awake()
    {
        base.Awake();

        sfxSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();

        // Only on or off is saved, so a volume between 0 and 1 does not survive a restart.
        sfxVolume = GameSettings.GetPrefs<bool>("soundOn", true) ? 1f : 0f;
        musicVolume = GameSettings.GetPrefs<bool>("musicOn", true) ? 1f : 0f;
    }

    private void Start()
    {
        PlaySound(Assets.Instance.musicTrack, 1f, true, true);
    }

    public void PlaySound(AudioClip clip, float volume, bool loop, bool music)
    {
        if (music)
        {
            musicSource.clip = clip;
            musicSource.loop = loop;
            musicSource.volume = volume * musicVolume;
            musicSource.Play();
        }
        else
        {
            // One-shots let effects overlap; a volume change affects only effects started
            // afterwards.
            sfxSource.PlayOneShot(clip, volume * sfxVolume);
        }
    }

    public void PauseMusic(bool paused)
    {
        if (paused)
            musicSource.Pause();
        else
            musicSource.UnPause();
    }

    public void SetSFXVolume(float volume)
    {
        sfxVolume = volume;
        GameSettings.SetPrefs("soundOn", volume > 0f);
    }

    public void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        // This replaces the track's volume outright, dropping the volume factor PlaySound applied.
        musicSource.volume = volume;
        GameSettings.SetPrefs("musicOn", volume > 0f);
    }
}
