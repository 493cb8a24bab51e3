/*
 * Holds a fixed table of ten named animation curve rows and the sheet wrapper that serves them.
 * Curves only copies its constructor arguments into fields it inherits from DAnimationCurve. The
 * sheet builds all rows in Init and then exposes them by enumeration, by position, by id, as the
 * raw array, at random, or through named getters tied to fixed positions. Init must run first,
 * because until then the ten slots are null.
 */
namespace DataTypes
{
	using System;
	using System.Collections;

	/// <summary>
	/// Adds only constructors; every field it sets is inherited from DAnimationCurve.
	/// </summary>
	public class Curves : DAnimationCurve
	{
		public Curves () {}
		public Curves (
			string id,
			string[] labels,
			float inDuration,
			float outDuration,
			float delay,
			string data)
		{
			this.id = id;
			this.labels = labels;
			this.inDuration = inDuration;
			this.outDuration = outDuration;
			this.delay = delay;
			this.data = data;
		}
	}
	
	public class SheetCurves : IEnumerable
	{
		public DateTime updated = new DateTime(2016,10,12,0,47,00);
		/// <summary>
		/// Column names, listed in the order the six constructor arguments appear for each row.
		/// </summary>
		public string[] labels = {"id","string[] labels","float inDuration","float outDuration","float delay","string data"};
      
		Curves[] _rows = new Curves[10];

		public SheetCurves(){}
		public void Init ()
		{
			// In each row the data string has as many '#'-separated parts as the labels array has
			// entries; Tutorial, for instance, lists three labels and its data splits into three
			// parts.
			_rows = new Curves[] {
				new Curves("CoinSpin",new string[] {"ScaleX"},1.3f,1.3f,0f,"3,0,0,5.300891,5.300891,0.4962476,0.9917355,0.02591139,0.02591139,1,0,-5.579618,-5.579618,2,2"),
				new Curves("DiamondPickup",new string[] {"Scale"},1,1,0f,"2,0,0,2,2,1,1,0,0,2,2"),
				new Curves("Tutorial",new string[] {"Alpha","MoveToStart","DrawLine"},0.51f,0.82f,0.33f,"2,0,0,1.567598,1.567598,1,0.75,0,0,8,8#2,0,0,1.984764,1.984764,1,1,0,0,8,8#3,0.25,0,0.07842652,0.07842652,0.6412611,0.46528,2.835533,2.835533,1.00469,1.008265,0,0,8,8"),
				new Curves("ButtonTween",new string[] {"Translate","Scale","CanvasGroup","PulseScale"},0.4f,0.3f,0f,"2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,4,4"),
				new Curves("ModeSelectButton",new string[] {"Translate","Scale","CanvasGroup","PulseScale"},0.3f,0.3f,0f,"2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,4,4"),
				new Curves("PulsingButton",new string[] {"Scale"},0.75f,1,0f,"2,0,0,2.387419,2.387419,1,1,0,0,4,4"),
				new Curves("ButtonPush",new string[] {"ScaleIn","ScaleOut"},0.5f,0.5f,0f,"2,0,0,2,2,1,1,0,0,8,8#2,0,0,2,2,1,1,0,0,8,8"),
				new Curves("UnpauseTimer",new string[] {"ScaleIn","AlphaIn","ScaleOut","AlphaOut"},0.3f,0.2f,0f,"2,0,1,0,0,1,0,0,0,8,8#2,0,0,0,0,1,1,0,0,8,8#2,0,1,0,0,1,0,0,0,8,8#2,0,1,0,0,1,0,0,0,8,8"),
				new Curves("PlayerLine_Clear",new string[] {"LineShrink","EndsShrink"},0.2f,0.2f,0f,"2,0,1,0,0,1,0,-2.55184,-2.55184,8,8#2,0.4,1,0,0,1,0,-3.631048,-3.631048,8,8"),
				new Curves("PlayerLine_Bounce",new string[] {"ScaleX","ScaleY"},0.15f,0.15f,0f,"2,0,0,2,2,1,1,0,0,8,8#2,0,1,0,0,1,0,0,0,8,8")
			};
		}
		
		#region IEnumerable implementation
		public IEnumerator GetEnumerator ()
		{
			return new SheetEnumerator(this);
		}
		/// <summary>
		/// Uses the same cursor scheme as the other sheets: idx starts at -1 and stops at Length -
		/// 1, so ten rows yield ten true results from MoveNext.
		/// </summary>
		class SheetEnumerator : IEnumerator
		{
			private SheetCurves t;
			private int idx = -1;
			public SheetEnumerator(SheetCurves t) 
			{
				this.t = t;
			}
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
		public Curves this[int idx] 
		{
			get { return _rows[idx]; }
		}
		
		/// <summary>
		/// Returns the first row whose id matches exactly, case included, or null; "ButtonPush" is
		/// found at position 6.
		/// </summary>
		public Curves this[string id]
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
		/// Returns the live array, so callers share the rows and can overwrite them.
		/// </summary>
		public Curves[] ToArray()
		{
			return _rows;
		}
		
		/// <summary>
		/// Picks an index from 0 to 9, because the upper bound of the integer Range is exclusive.
		/// </summary>
		public Curves Random()
		{
			return _rows[UnityEngine.Random.Range(0,_rows.Length)];
		}
		
		/// <summary>
		/// The getters for positions 0 to 9 follow the row order in Init exactly.
		/// </summary>
		public Curves CoinSpin
		{
			get { return _rows[0]; }
		}
		public Curves DiamondPickup
		{
			get { return _rows[1]; }
		}
		public Curves Tutorial
		{
			get { return _rows[2]; }
		}
		public Curves ButtonTween
		{
			get { return _rows[3]; }
		}
		public Curves ModeSelectButton
		{
			get { return _rows[4]; }
		}
		public Curves PulsingButton
		{
			get { return _rows[5]; }
		}
		public Curves ButtonPush
		{
			get { return _rows[6]; }
		}
		public Curves UnpauseTimer
		{
			get { return _rows[7]; }
		}
		public Curves PlayerLine_Clear
		{
			get { return _rows[8]; }
		}
		public Curves PlayerLine_Bounce
		{
			get { return _rows[9]; }
		}
	}
}
