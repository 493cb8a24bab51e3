using UnityEngine;

namespace DataTypes 
{
    /// <summary>
    /// This is a custom class for the AudioSet sheet that gives more readable code
    /// </summary>
    public class AudioSet : DAudioSet
	{
		/// <summary>
		/// Leaves id, firstInSet and lastInSet at their default values.
		/// </summary>
		public AudioSet () { }
		public AudioSet(string id, Audio firstInSet, Audio lastInSet) {
			this.id = id;
			this.firstInSet = firstInSet;
			this.lastInSet = lastInSet;
		}
	}
}
