/*
 * Defines a leaderboard row type that copies an id and two strings into fields inherited from
 * DLeaderboard, plus a sheet of 23 such rows created in Init. Rows are read through enumeration,
 * the integer or string indexer, the shared array from ToArray, a random pick, or named getters
 * that each return a fixed position. Those positions depend on the order in which rows are listed
 * in Init, so both must be edited together.
 */
namespace DataTypes
{
	using System;
	using System.Collections;

	/// <summary>
	/// Constructor-only subclass; the fields id, idGooglePlay and idApple come from DLeaderboard.
	/// </summary>
	public class Leaderboards : DLeaderboard
	{
		public Leaderboards () {}
		public Leaderboards (
			string id,
			string idGooglePlay,
			string idApple)
		{
			this.id = id;
			this.idGooglePlay = idGooglePlay;
			this.idApple = idApple;
		}
	}
	
	public class SheetLeaderboards : IEnumerable
	{
		public DateTime updated = new DateTime(2016,10,12,0,47,00);
		/// <summary>
		/// Three column names, matching the three arguments each row passes.
		/// </summary>
		public string[] labels = {"id","string idGooglePlay","string idApple"};
      
		/// <summary>
		/// Holds 23 null slots until Init replaces the whole array, so lookups before then see null
		/// rows.
		/// </summary>
		Leaderboards[] _rows = new Leaderboards[23];

		public SheetLeaderboards(){}
		public void Init ()
		{
			// Rows are grouped as follows: Crowns and Marathon at 0 and 1, DailyChallenge Sunday
			// to Saturday at 2 to 8, DailyEndless Sunday to Saturday at 9 to 15, Community
			// distance and time pairs alternating from 16 to 21, and Survival last at 22.
			_rows = new Leaderboards[] {
				new Leaderboards("Crowns","GOOGLE_PLAY_LEADERBOARD_CROWNS", "com.zentatix.onemorebounce.crowns"),
				new Leaderboards("Marathon","GOOGLE_PLAY_LEADERBOARD_MARATHON", "com.zentatix.onemorebounce.marathon"),
				new Leaderboards("DailyChallengeSun","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGESUN", "com.zentatix.onemorebounce.dailychallengesun"),
				new Leaderboards("DailyChallengeMon","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGEMON", "com.zentatix.onemorebounce.dailychallengemon"),
				new Leaderboards("DailyChallengeTue","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGETUE", "com.zentatix.onemorebounce.dailychallengetue"),
				new Leaderboards("DailyChallengeWed","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGEWED", "com.zentatix.onemorebounce.dailychallengewed"),
				new Leaderboards("DailyChallengeThu","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGETHU", "com.zentatix.onemorebounce.dailychallengethu"),
				new Leaderboards("DailyChallengeFri","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGEFRI", "com.zentatix.onemorebounce.dailychallengefri"),
				new Leaderboards("DailyChallengeSat","GOOGLE_PLAY_LEADERBOARD_DAILYCHALLENGESAT", "com.zentatix.onemorebounce.dailychallengesat"),
				new Leaderboards("DailyEndlessSun","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSSUN", "com.zentatix.onemorebounce.dailyendlesssun"),
				new Leaderboards("DailyEndlessMon","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSMON", "com.zentatix.onemorebounce.dailyendlessmon"),
				new Leaderboards("DailyEndlessTue","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSTUE", "com.zentatix.onemorebounce.dailyendlesstue"),
				new Leaderboards("DailyEndlessWed","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSWED", "com.zentatix.onemorebounce.dailyendlesswed"),
				new Leaderboards("DailyEndlessThu","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSTHU", "com.zentatix.onemorebounce.dailyendlessthu"),
				new Leaderboards("DailyEndlessFri","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSFRI", "com.zentatix.onemorebounce.dailyendlessfri"),
				new Leaderboards("DailyEndlessSat","GOOGLE_PLAY_LEADERBOARD_DAILYENDLESSSAT", "com.zentatix.onemorebounce.dailyendlesssat"),
				new Leaderboards("Community_Distance_01","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_DISTANCE_01", "com.zentatix.onemorebounce.community_distance_01"),
				new Leaderboards("Community_Time_01","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_TIME_01", "com.zentatix.onemorebounce.community_time_01"),
				new Leaderboards("Community_Distance_02","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_DISTANCE_02", "com.zentatix.onemorebounce.community_distance_02"),
				new Leaderboards("Community_Time_02","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_TIME_02", "com.zentatix.onemorebounce.community_time_02"),
				new Leaderboards("Community_Distance_03","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_DISTANCE_03", "com.zentatix.onemorebounce.community_distance_03"),
				new Leaderboards("Community_Time_03","GOOGLE_PLAY_LEADERBOARD_COMMUNITY_TIME_03", "com.zentatix.onemorebounce.community_time_03"),
				new Leaderboards("Survival","GOOGLE_PLAY_LEADERBOARD_SURVIVAL", "com.zentatix.onemorebounce.survival")
			};
		}
		
		#region IEnumerable implementation
		public IEnumerator GetEnumerator ()
		{
			return new SheetEnumerator(this);
		}
		/// <summary>
		/// The cursor starts before the first row and reads the sheet's current array on each step,
		/// so it reflects a later Init.
		/// </summary>
		class SheetEnumerator : IEnumerator
		{
			private SheetLeaderboards t;
			private int idx = -1;
			public SheetEnumerator(SheetLeaderboards t) 
			{
				this.t = t;
			}
			/// <summary>
			/// Returns true 23 times for 23 rows, with idx running 0 to 22, then returns false.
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
			public void Reset()
			{
				idx = -1;
			}
			public object Current
			{
				get { return t._rows[idx]; }
			}
		}
		#endregion
		
		public int Length
		{
			get { return _rows.Length; }
		}
		public Leaderboards this[int idx] 
		{
			get { return _rows[idx]; }
		}
		
		/// <summary>
		/// Ordinal, case-sensitive linear scan that returns the first id match or null; "Survival"
		/// is found only after all 22 earlier rows have been checked.
		/// </summary>
		public Leaderboards this[string id]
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
		/// No copy is made, so changes to the returned array are visible through every accessor.
		/// </summary>
		public Leaderboards[] ToArray()
		{
			return _rows;
		}
		
		/// <summary>
		/// The integer Range excludes its maximum, so indices 0 to 22 are possible.
		/// </summary>
		public Leaderboards Random()
		{
			return _rows[UnityEngine.Random.Range(0,_rows.Length)];
		}
		
		public Leaderboards Crowns
		{
			get { return _rows[0]; }
		}
		public Leaderboards Marathon
		{
			get { return _rows[1]; }
		}
		/// <summary>
		/// The seven daily challenge getters run Sunday first at 2 to 8, so Wednesday sits at 2 + 3
		/// = 5.
		/// </summary>
		public Leaderboards DailyChallengeSun
		{
			get { return _rows[2]; }
		}
		public Leaderboards DailyChallengeMon
		{
			get { return _rows[3]; }
		}
		public Leaderboards DailyChallengeTue
		{
			get { return _rows[4]; }
		}
		public Leaderboards DailyChallengeWed
		{
			get { return _rows[5]; }
		}
		public Leaderboards DailyChallengeThu
		{
			get { return _rows[6]; }
		}
		public Leaderboards DailyChallengeFri
		{
			get { return _rows[7]; }
		}
		public Leaderboards DailyChallengeSat
		{
			get { return _rows[8]; }
		}
		/// <summary>
		/// The daily endless getters repeat the weekday order seven places later, at 9 to 15;
		/// Wednesday is at 9 + 3 = 12.
		/// </summary>
		public Leaderboards DailyEndlessSun
		{
			get { return _rows[9]; }
		}
		public Leaderboards DailyEndlessMon
		{
			get { return _rows[10]; }
		}
		public Leaderboards DailyEndlessTue
		{
			get { return _rows[11]; }
		}
		public Leaderboards DailyEndlessWed
		{
			get { return _rows[12]; }
		}
		public Leaderboards DailyEndlessThu
		{
			get { return _rows[13]; }
		}
		public Leaderboards DailyEndlessFri
		{
			get { return _rows[14]; }
		}
		public Leaderboards DailyEndlessSat
		{
			get { return _rows[15]; }
		}
		/// <summary>
		/// Distance and time rows alternate by set number, so set n's distance row is at 16 + 2(n -
		/// 1) and its time row follows it; set 02 gives 18 and 19.
		/// </summary>
		public Leaderboards Community_Distance_01
		{
			get { return _rows[16]; }
		}
		public Leaderboards Community_Time_01
		{
			get { return _rows[17]; }
		}
		public Leaderboards Community_Distance_02
		{
			get { return _rows[18]; }
		}
		public Leaderboards Community_Time_02
		{
			get { return _rows[19]; }
		}
		public Leaderboards Community_Distance_03
		{
			get { return _rows[20]; }
		}
		public Leaderboards Community_Time_03
		{
			get { return _rows[21]; }
		}
		/// <summary>
		/// Survival is the last slot, 22, and no named getter reads beyond it.
		/// </summary>
		public Leaderboards Survival
		{
			get { return _rows[22]; }
		}
	}
}
