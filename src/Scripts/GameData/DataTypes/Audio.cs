/*
 * Holds one sound entry's id, sound name, index and volume, filled field by field after the empty
 * constructor or all at once by the other one.
 */
namespace DataTypes
{
	public class Audio
	{
		public string id; 
                public string soundName; 
                public int index; 
                public float volume; 
    	
		public Audio() {}
		public Audio(
                string id,
                string soundName,
                int index,
                float volume)
		{
			this.id = id;
                        this.soundName = soundName;
                        this.index = index;
                        this.volume = volume;
		}
	}
}
