/*
 * Builds thirteen named audio sets from the clip fields of Data.Audio and serves them by id or by
 * fixed position. Init must run once Data.Audio is filled; before that the array holds thirteen
 * null entries, so each named property returns null. Every set names the first and last clip of a
 * run, and a single clip is given as both ends.
 */
namespace DataTypes {
  /// <summary>Each set plays one of a run of rows in the Audio sheet, from its first row to its last.</summary>
  public class SheetAudioSet {

    AudioSet[] _rows = new AudioSet[13];

    public void Init() {
      SheetAudio audio = Data.Audio;
      // UI_CrownAnim reuses the unlock clip and Bounce_Smashy_Broken reuses the smashy range, so
      // those sets sound the same as their neighbours.
      _rows = new AudioSet[]{
        new AudioSet(@"GameStart", audio.GameStart1, audio.GameStart1),
        new AudioSet(@"Death", audio.Death1, audio.Death1),
        new AudioSet(@"Pickup", audio.Pickup1, audio.Pickup1),
        new AudioSet(@"Checkpoint", audio.Checkpoint1, audio.Checkpoint1),
        new AudioSet(@"Finishline", audio.Finishline1, audio.Finishline1),
        new AudioSet(@"OutOfBounces", audio.OutOfBounces, audio.OutOfBounces),
        new AudioSet(@"UI_ButtonFail", audio.UI_ButtonFail1, audio.UI_ButtonFail1),
        new AudioSet(@"UI_Unlock", audio.UI_Unlock1, audio.UI_Unlock1),
        new AudioSet(@"UI_CrownAnim", audio.UI_Unlock1, audio.UI_Unlock1),
        new AudioSet(@"Bounce_Normal", audio.Bounce1, audio.Bounce149),
        new AudioSet(@"Bounce_Bouncy", audio.Bouncy1, audio.Bouncy35),
        new AudioSet(@"Bounce_Smashy", audio.Smashy1, audio.Smashy35),
        new AudioSet(@"Bounce_Smashy_Broken", audio.Smashy1, audio.Smashy35)
      };
    }

    /// <summary>
    /// Linear search by exact, case-sensitive id; an id that matches no set returns null.
    /// </summary>
    public AudioSet this[string id] { get { 
        for (int i = 0; i < _rows.Length; i++) {
          if (_rows[i].id == id) return _rows[i];
        }
        return null;
      } 
    }

    /// <summary>
    /// These properties index by position, so they depend on the order of the array built in Init;
    /// reordering that array changes what each one returns.
    /// </summary>
    public AudioSet GameStart { get { return _rows[0]; } }
    public AudioSet Death { get { return _rows[1]; } }
    public AudioSet Pickup { get { return _rows[2]; } }
    public AudioSet Checkpoint { get { return _rows[3]; } }
    public AudioSet Finishline { get { return _rows[4]; } }
    public AudioSet OutOfBounces { get { return _rows[5]; } }
    public AudioSet UI_ButtonFail { get { return _rows[6]; } }
    public AudioSet UI_Unlock { get { return _rows[7]; } }
    public AudioSet UI_CrownAnim { get { return _rows[8]; } }
    public AudioSet Bounce_Normal { get { return _rows[9]; } }
    public AudioSet Bounce_Bouncy { get { return _rows[10]; } }
    public AudioSet Bounce_Smashy { get { return _rows[11]; } }
    public AudioSet Bounce_Smashy_Broken { get { return _rows[12]; } }
  }
}
