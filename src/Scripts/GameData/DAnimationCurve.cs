/*
 * Serializes a set of labeled Unity AnimationCurves, including their pre- and post-wrap modes, to
 * and from one string. The data property joins one encoded curve per entry with '#'. On assignment
 * it splits the string back into curves that line up by index with labels, so labels must be set
 * before data. Each curve is encoded as a comma list: the key count, four invariant-culture floats
 * per key, then the two wrap modes as ints. GetCurve then looks curves up by label.
 */
using System.Globalization;
using UnityEngine;

// This exists because we wanted to serialize preWrapMode and postWrapMode for animation curves

public class DAnimationCurve
{
    public const char encodingSplitChar = ',';
    public string id;
    public float inDuration;
    public float outDuration;
    public float delay;

    public string[] labels = new string[0];

    public string data
    {
        get
        {
            string[] datas = new string[curves.Length];
            for (int i = 0; i < curves.Length; ++i)
            {
                datas[i] = Encode(curves[i]);
            }

            return string.Join("#", datas);
        }

        set
        {
            var keys = value.Split('#');
            // The array is sized by labels, not by the string: encoded curves past labels.Length
            // are dropped, and labels without an encoded entry get an empty curve.
            curves = new AnimationCurve[labels.Length];

            for (int i = 0; i < curves.Length; ++i)
            {
                if (i < keys.Length)
                {
                    curves[i] = Decode(keys[i]);
                }
                else
                {
                    curves[i] = new AnimationCurve();
                }
            }
        }
    }

    public AnimationCurve[] curves = new AnimationCurve[0];

    /// <summary>
    /// Linear search over the parallel labels and curves arrays; returns the first match, or logs
    /// and returns null when no label equals id.
    /// </summary>
    public AnimationCurve GetCurve(string id)
    {
        for (int i = 0; i < labels.Length; ++i)
        {
            if (labels[i] == id)
                return curves[i];
        }

        Debug.LogError("Curve " + id + " could not be found inside " + this.id);
        return null;
    }

    private AnimationCurve Decode(string data)
    {
        if (data == string.Empty)
            return new AnimationCurve();

        string[] allKeys = data.Split(encodingSplitChar);
        int i = 0;

        var count = int.Parse(allKeys[i++]);
        Keyframe[] kfs = new Keyframe[count];

        for (int j = 0; j < count; ++j)
        {
            float time = float.Parse(allKeys[i++], CultureInfo.InvariantCulture);
            float val = float.Parse(allKeys[i++], CultureInfo.InvariantCulture);
            float inT = float.Parse(allKeys[i++], CultureInfo.InvariantCulture);
            float outT = float.Parse(allKeys[i++], CultureInfo.InvariantCulture);

            kfs[j] = new Keyframe(time, val, inT, outT);
        }

        AnimationCurve curve = new AnimationCurve(kfs);

        // Wrap modes are read only when fields remain after the keys, so strings without them
        // still decode, keeping the curve's default wrap modes.
        if (i < allKeys.Length)
        {
            curve.preWrapMode = (WrapMode)int.Parse(allKeys[i++]);
            curve.postWrapMode = (WrapMode)int.Parse(allKeys[i++]);
        }

        return curve;
    }

    string Encode(AnimationCurve curve)
    {
        // Example: one key at time 0, value 1, both tangents 0 gives "1,0,1,0,0" followed by the
        // two wrap-mode ints; an empty curve gives "0" plus the wrap modes.
        string key = curve.keys.Length.ToString();
        foreach (var kf in curve.keys)
        {
            key += encodingSplitChar.ToString() + kf.time.ToString(CultureInfo.InvariantCulture);
            key += encodingSplitChar.ToString() + kf.value.ToString(CultureInfo.InvariantCulture);
            key += encodingSplitChar.ToString() + kf.inTangent.ToString(CultureInfo.InvariantCulture);
            key += encodingSplitChar.ToString() + kf.outTangent.ToString(CultureInfo.InvariantCulture);
        }

        key += encodingSplitChar.ToString() + (int)curve.preWrapMode;
        key += encodingSplitChar.ToString() + (int)curve.postWrapMode;
        return key;
    }
}
