/*
 * Plays a random sound from a contiguous, inclusive index range of the shared sfx list, avoiding
 * an immediate repeat when the range holds more than one sound.
 */
using UnityEngine;

public class DAudioSet
{
    public string id;
    public DataTypes.Audio firstInSet;
    public DataTypes.Audio lastInSet;

    int tempRand;
    int lastPulled;

    public void PlayRandomSound()
    {
        if (firstInSet.index == lastInSet.index)
        {
            tempRand = firstInSet.index;
        }
        else
        {
            tempRand = Random.Range(firstInSet.index, lastInSet.index + 1);
            // A repeat is bumped to the next index, wrapping to the first: with range 3..5 and
            // last pick 5, drawing 5 yields 3.
            if (tempRand == lastPulled)
            {
                tempRand++;
                if (tempRand > lastInSet.index)
                {
                    tempRand = firstInSet.index;
                }
            }
            lastPulled = tempRand;
        }

        AudioManager.Instance.PlaySound(Assets.Instance.sfx[tempRand], Data.Audio[tempRand].volume, false, false);
    }
}
