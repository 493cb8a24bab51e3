/*
 * Wraps a fixed, hand-entered table of 36 achievement rows, each built from an id, two further
 * strings and an integer in the order named by labels. The rows exist only after Init replaces the
 * placeholder array, so Init must run before any lookup. Callers reach rows through foreach via
 * the nested enumerator, the integer or string indexer, the raw array from ToArray, a random pick,
 * or a named property bound to a fixed position. The named properties and the row order in Init
 * must stay in step, since each property reads a hard-coded index.
 */
namespace DataTypes
{
	using System;
	using System.Collections;
	
	public class SheetAchievements : IEnumerable
	{
		/// <summary>
		/// Timestamp set when the sheet is constructed; nothing in this class reads it.
		/// </summary>
		public DateTime updated = new DateTime(2016,10,12,0,47,00);
		/// <summary>
		/// Column names, one for each constructor argument passed to every row in Init, in the same
		/// order.
		/// </summary>
		public string[] labels = {"id","string idGooglePlay","string idApple","valueToUnlock"};
      
		/// <summary>
		/// Starts as 36 null slots, so before Init the named getters and the integer indexer return
		/// null, and the string indexer dereferences a null row when it reads its id.
		/// </summary>
		Achievements[] _rows = new Achievements[36];

		public SheetAchievements(){}
		/// <summary>
		/// Builds a new array of new row objects on every call, so references obtained before a
		/// repeat call still point at the old rows.
		/// </summary>
		public void Init ()
		{
			_rows = new Achievements[] {
				new Achievements("Finish_01","GOOGLE_PLAY_ACHIEVEMENT_FINISH_01", "com.zentatix.onemorebounce.finish_01", 1),
				new Achievements("Finish_10","GOOGLE_PLAY_ACHIEVEMENT_FINISH_10", "com.zentatix.onemorebounce.finish_10", 10),
				new Achievements("Finish_25","GOOGLE_PLAY_ACHIEVEMENT_FINISH_25", "com.zentatix.onemorebounce.finish_25", 25),
				new Achievements("Finish_All","GOOGLE_PLAY_ACHIEVEMENT_FINISH_ALL", "com.zentatix.onemorebounce.finish_all", 1),
				new Achievements("Perfect_01","GOOGLE_PLAY_ACHIEVEMENT_PERFECT_01", "com.zentatix.onemorebounce.perfect_level", 1),
				new Achievements("Perfect_All","GOOGLE_PLAY_ACHIEVEMENT_PERFECT_ALL", "com.zentatix.onemorebounce.perfect_all", 1),
				new Achievements("Daily_01","GOOGLE_PLAY_ACHIEVEMENT_DAILY_01", "com.zentatix.onemorebounce.complete_daily", 1),
				new Achievements("Daily_10","GOOGLE_PLAY_ACHIEVEMENT_DAILY_10", "com.zentatix.onemorebounce.complete_10_daily", 10),
				new Achievements("Daily_25","GOOGLE_PLAY_ACHIEVEMENT_DAILY_25", "com.zentatix.onemorebounce.complete_25_daily", 25),
				new Achievements("Daily_DontDie","GOOGLE_PLAY_ACHIEVEMENT_DAILY_DONTDIE", "com.zentatix.onemorebounce.complete_first", 1),
				new Achievements("DailyEndless_100","GOOGLE_PLAY_ACHIEVEMENT_DAILYENDLESS_100", "com.zentatix.onemorebounce.reach_100_dailyEndless", 50),
				new Achievements("DailyEndless_500","GOOGLE_PLAY_ACHIEVEMENT_DAILYENDLESS_500", "com.zentatix.onemorebounce.reach_500_dailyEndless", 500),
				new Achievements("Finish_25Deaths","GOOGLE_PLAY_ACHIEVEMENT_FINISH_25DEATHS", "com.zentatix.onemorebounce.25_deaths", 25),
				new Achievements("Endless_50","GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_50", "com.zentatix.onemorebounce.score_50", 50),
				new Achievements("Endless_250","GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_250", "com.zentatix.onemorebounce.score_250", 250),
				new Achievements("Endless_500","GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_500", "com.zentatix.onemorebounce.score_500", 1000),
				new Achievements("Endless_9001","GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_9001", "com.zentatix.onemorebounce.score_9001", 9001),
				new Achievements("Endless_100000","GOOGLE_PLAY_ACHIEVEMENT_ENDLESS_100000", "com.zentatix.onemorebounce.score_100000", 100000),
				new Achievements("Die_5","GOOGLE_PLAY_ACHIEVEMENT_DIE_5", "com.zentatix.onemorebounce.die_5", 10),
				new Achievements("Die_50","GOOGLE_PLAY_ACHIEVEMENT_DIE_50", "com.zentatix.onemorebounce.die_50", 50),
				new Achievements("Die_100","GOOGLE_PLAY_ACHIEVEMENT_DIE_100", "com.zentatix.onemorebounce.die_100", 100),
				new Achievements("Die_1000","GOOGLE_PLAY_ACHIEVEMENT_DIE_1000", "com.zentatix.onemorebounce.die_1000", 1000),
				new Achievements("ShareSocial","GOOGLE_PLAY_ACHIEVEMENT_SHARESOCIAL", "com.zentatix.onemorebounce.share_social", 1),
				new Achievements("Under10","GOOGLE_PLAY_ACHIEVEMENT_UNDER10", "com.zentatix.onemorebounce.under_10", 5),
				new Achievements("Bounce_100","GOOGLE_PLAY_ACHIEVEMENT_BOUNCE_100", "com.zentatix.onemorebounce.bounce_100", 100),
				new Achievements("Bounce_500","GOOGLE_PLAY_ACHIEVEMENT_BOUNCE_500", "com.zentatix.onemorebounce.bounce_500", 500),
				new Achievements("Bounce_1000","GOOGLE_PLAY_ACHIEVEMENT_BOUNCE_1000", "com.zentatix.onemorebounce.bounce_1000", 1000),
				new Achievements("Bounce_5000","GOOGLE_PLAY_ACHIEVEMENT_BOUNCE_5000", "com.zentatix.onemorebounce.bounce_5000", 5000),
				new Achievements("Bounce_10000","GOOGLE_PLAY_ACHIEVEMENT_BOUNCE_10000", "com.zentatix.onemorebounce.bounce_10000", 10000),
				new Achievements("Community_Pickups","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_PICKUPS", "com.zentatix.onemorebounce.community_pickups", 1000000),
				new Achievements("Community_Deaths","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_DEATHS", "com.zentatix.onemorebounce.community_deaths", 10000000),
				new Achievements("Community_Bounces","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_BOUNCES", "com.zentatix.onemorebounce.community_bounces", 100000000),
				new Achievements("Community_Distance","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_DISTANCE", "com.zentatix.onemorebounce.community_distance", 1000000000),
				new Achievements("Community_Level_01","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_LEVEL_01", "com.zentatix.onemorebounce.Community_Level_01", 1),
				new Achievements("Community_Level_02","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_LEVEL_02", "com.zentatix.onemorebounce.Community_Level_02", 1),
				new Achievements("Community_Level_03","GOOGLE_PLAY_ACHIEVEMENT_COMMUNITY_LEVEL_03", "com.zentatix.onemorebounce.Community_Level_03", 1)
			};
		}
		
		#region IEnumerable implementation
		/// <summary>
		/// Each call makes a new enumerator, so separate foreach loops over the same sheet keep
		/// independent positions.
		/// </summary>
		public IEnumerator GetEnumerator ()
		{
			return new SheetEnumerator(this);
		}
		/// <summary>
		/// Walks _rows by index and reads t._rows on every step rather than holding the array, so a
		/// call to Init during iteration moves it onto the new array.
		/// </summary>
		class SheetEnumerator : IEnumerator
		{
			private SheetAchievements t;
			/// <summary>
			/// -1 places the cursor before the first row; Current is only usable after MoveNext has
			/// returned true.
			/// </summary>
			private int idx = -1;
			public SheetEnumerator(SheetAchievements t) 
			{
				this.t = t;
			}
			/// <summary>
			/// Advances only while a next row exists: with 36 rows it returns true 36 times,
			/// leaving idx at 0 through 35, then returns false without moving past 35.
			/// </summary>
			public bool MoveNext()
			{
				if (idx < t._rows.Length - 1)
				{
					idx++;
					return true;
				}
				return false;
			}
			/// <summary>
			/// Puts the cursor back before the first row, so the next MoveNext yields row 0.
			/// </summary>
			public void Reset()
			{
				idx = -1;
			}
			public object Current
			{
				// Indexes the array directly, so reading Current before the first MoveNext uses
				// index -1 and the array access throws.
				get { return t._rows[idx]; }
			}
		}
		#endregion
		
		/// <summary>
		/// Counts slots in the current array; the placeholder is sized to 36, so this is 36 both
		/// before and after Init.
		/// </summary>
		public int Length
		{
			get { return _rows.Length; }
		}
		public Achievements this[int idx] 
		{
			get { return _rows[idx]; }
		}
		
		/// <summary>
		/// Linear scan using ordinal, case-sensitive string equality that returns the first match
		/// or null; "Die_50" is found at position 19, while "die_50" yields null.
		/// </summary>
		public Achievements this[string id]
		{
			get
			{
				for (int a = 0; a < _rows.Length; a++)
				{
					if (_rows[a].id == id) return _rows[a];
				}
				return null;
			}
		}
		
		/// <summary>
		/// Hands out the internal array itself, so writing into it changes what every other
		/// accessor returns.
		/// </summary>
		public Achievements[] ToArray()
		{
			return _rows;
		}
		
		/// <summary>
		/// The integer overload of Range excludes its upper bound, so the pick falls between 0 and
		/// Length - 1, here 0 to 35.
		/// </summary>
		public Achievements Random()
		{
			return _rows[UnityEngine.Random.Range(0,_rows.Length)];
		}
		
		/// <summary>
		/// Each named getter reads a hard-coded position that mirrors the row order in Init; for
		/// example Die_50 is the twentieth row listed, so its getter reads index 19.
		/// </summary>
		public Achievements Finish_01
		{
			get { return _rows[0]; }
		}
		public Achievements Finish_10
		{
			get { return _rows[1]; }
		}
		public Achievements Finish_25
		{
			get { return _rows[2]; }
		}
		public Achievements Finish_All
		{
			get { return _rows[3]; }
		}
		public Achievements Perfect_01
		{
			get { return _rows[4]; }
		}
		public Achievements Perfect_All
		{
			get { return _rows[5]; }
		}
		public Achievements Daily_01
		{
			get { return _rows[6]; }
		}
		public Achievements Daily_10
		{
			get { return _rows[7]; }
		}
		public Achievements Daily_25
		{
			get { return _rows[8]; }
		}
		public Achievements Daily_DontDie
		{
			get { return _rows[9]; }
		}
		public Achievements DailyEndless_100
		{
			get { return _rows[10]; }
		}
		public Achievements DailyEndless_500
		{
			get { return _rows[11]; }
		}
		public Achievements Finish_25Deaths
		{
			get { return _rows[12]; }
		}
		public Achievements Endless_50
		{
			get { return _rows[13]; }
		}
		public Achievements Endless_250
		{
			get { return _rows[14]; }
		}
		public Achievements Endless_500
		{
			get { return _rows[15]; }
		}
		public Achievements Endless_9001
		{
			get { return _rows[16]; }
		}
		public Achievements Endless_100000
		{
			get { return _rows[17]; }
		}
		public Achievements Die_5
		{
			get { return _rows[18]; }
		}
		public Achievements Die_50
		{
			get { return _rows[19]; }
		}
		public Achievements Die_100
		{
			get { return _rows[20]; }
		}
		public Achievements Die_1000
		{
			get { return _rows[21]; }
		}
		public Achievements ShareSocial
		{
			get { return _rows[22]; }
		}
		public Achievements Under10
		{
			get { return _rows[23]; }
		}
		public Achievements Bounce_100
		{
			get { return _rows[24]; }
		}
		public Achievements Bounce_500
		{
			get { return _rows[25]; }
		}
		public Achievements Bounce_1000
		{
			get { return _rows[26]; }
		}
		public Achievements Bounce_5000
		{
			get { return _rows[27]; }
		}
		public Achievements Bounce_10000
		{
			get { return _rows[28]; }
		}
		/// <summary>
		/// The community rows fill positions 29 to 35, so Community_Level_03 reads the final slot.
		/// </summary>
		public Achievements Community_Pickups
		{
			get { return _rows[29]; }
		}
		public Achievements Community_Deaths
		{
			get { return _rows[30]; }
		}
		public Achievements Community_Bounces
		{
			get { return _rows[31]; }
		}
		public Achievements Community_Distance
		{
			get { return _rows[32]; }
		}
		public Achievements Community_Level_01
		{
			get { return _rows[33]; }
		}
		public Achievements Community_Level_02
		{
			get { return _rows[34]; }
		}
		public Achievements Community_Level_03
		{
			get { return _rows[35]; }
		}
	}
}
