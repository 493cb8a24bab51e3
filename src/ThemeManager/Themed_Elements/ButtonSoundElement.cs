/*
 * Whenever the sibling Button is clicked, plays a random sound from the audio set named by
 * soundID; an empty soundID plays nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonSoundElement : MonoBehaviour {

    [SerializeField]
    private string soundID;

    private void Awake() {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(PlaySound);
    }

    private void PlaySound() {
        if (string.IsNullOrEmpty(soundID)) return;

        Data.AudioSet[soundID].PlayRandomSound();
    }

}
