/*
 * Plays the recorder's captured frames as a looping animation in a RawImage using unscaled time,
 * and builds a random share message for subclasses.
 */
using UnityEngine;

public class GifPlayer : MonoBehaviour
{
	[SerializeField]
	protected UnityEngine.UI.RawImage previewImage;

	private Texture[] frameTextures;

	private float frameSpeed;

	private float frameCounter;

	private int frame;

	public bool Playing
	{
		get;
		private set;
	}

	public virtual void PlayGif()
	{
		Playing = true;
		frameTextures = MomentsRecorder.Recorder.GetFrames();
		frameSpeed = MomentsRecorder.Recorder.FramesPerSecond;
		frame = MomentsRecorder.Recorder.GetFirstFrame();
		frameCounter = frame;
		UpdatePreviewImage();
	}

	public virtual void StopGif()
	{
		Playing = false;
		MomentsRecorder.AbortSave();
	}

	protected virtual void Update()
	{
		if (Playing)
		{
			// The counter advances in frames; at 10 fps with a 0.05 s frame it gains 0.5. Once it
			// passes the shown frame, the next index is its floor plus one, restarting at 0 past
			// the end or at an empty slot.
			frameCounter += Time.unscaledDeltaTime * frameSpeed;
			if (frameCounter > frame)
			{
				frame = (int)frameCounter + 1;
				if (frame >= frameTextures.Length || frameTextures[frame] == null)
				{
					frameCounter = 0f;
					frame = 0;
				}

				UpdatePreviewImage();
			}
		}
	}

	private void UpdatePreviewImage()
	{
		if (frameTextures.Length == 0)
		{
			return;
		}

		if (frameTextures[frame] == null)
		{
			frame = 0;
			frameCounter = 0f;
		}

		previewImage.texture = frameTextures[frame];
	}

	protected static string ShareMessage()
	{
		int index = Random.Range(0, Data.ShareText.Length);
		if (string.IsNullOrEmpty(Data.ShareText[index].shareSuffix))
		{
			// An entry with no suffix borrows the first entry's suffix for its "~" placeholder.
			return Data.ShareText[index].shareString.Replace("~", Data.ShareText[0].shareSuffix);
		}

		return Data.ShareText[index].shareString.Replace("~", Data.ShareText[index].shareSuffix);
	}
}
