/*
 * Fills in the text of an overlay drawn onto recorded GIF frames: just before each overlay render
 * the recorder calls UpdateScore, which shows deaths and a score whose form depends on the game
 * type.
 */
using TMPro;
using UnityEngine;

public class GifOverlay : MonoBehaviour {

    [SerializeField]
    private GameObject deathsIcon;

    [SerializeField]
    private TextMeshProUGUI deaths, score, milliseconds;
    
    private void Awake() {
        TextMeshProUGUI[] txts = GetComponentsInChildren<TextMeshProUGUI>();
        foreach (TextMeshProUGUI txt in txts) {
            txt.autoFindFont = false;
        }
    }

    private void Start() {
        // This is an assignment, not +=, so it replaces any handler set on the recorder before.
        MomentsRecorder.Recorder.OnOverlayWillRender = UpdateScore;
    }

    private void UpdateScore() {
        if (LevelCommon.CurrentGameType != GameType.Switching) {
            deathsIcon.SetActive(true);
            deaths.text = LevelCommon.CurrentLevel.GetDeaths().ToString();
        } else {
            deathsIcon.SetActive(false);
        }

        // Timed modes show MM:SS with the milliseconds separate, Switching shows the bounce count,
        // and other modes show distance times ten with no decimals, e.g. 12.34 becomes "123".
        if (LevelCommon.CurrentLevel.GameType == GameType.Survival || LevelCommon.CurrentLevel.GameType == GameType.DailySetLevel) {
            score.text = StringHelpers.FormatTimeMMSS(ScoreManager.CurrentTime);
            milliseconds.text = StringHelpers.FormatTimeMS(ScoreManager.CurrentTime);
        } else {
            if (LevelCommon.CurrentGameType == GameType.Switching) {
                score.text = SwitchingLevel.bounces.ToString();
                milliseconds.text = string.Empty;
            } else {
                milliseconds.text = string.Empty;
                score.text = (ScoreManager.CurrentDistance * 10).ToString("#0");
            }
        }
    }

}
