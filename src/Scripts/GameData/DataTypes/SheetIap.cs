/*
 * Defines an in-app purchase row type that fills the id and sku fields inherited from DIap, and a
 * sheet holding the single row built in Init. The sheet offers the same access routes as the other
 * sheets, with RemoveAds bound to position 0.
 */
namespace DataTypes
{
	using System;
	using System.Collections;

	public class Iap : DIap
	{
		public Iap () {}
		public Iap (
			string id,
			string sku)
		{
			this.id = id;
			this.sku = sku;
		}
	}
	
	public class SheetIap : IEnumerable
	{
		public DateTime updated = new DateTime(2016,10,12,0,47,00);
		public string[] labels = {"id","sku"};
      
		/// <summary>
		/// One null slot until Init runs, so RemoveAds returns null before then.
		/// </summary>
		Iap[] _rows = new Iap[1];

		public SheetIap(){}
		public void Init ()
		{
			_rows = new Iap[] {
				new Iap("RemoveAds","com.zentatix.onemorebounce.removeads")
			};
		}
		
		#region IEnumerable implementation
		public IEnumerator GetEnumerator ()
		{
			return new SheetEnumerator(this);
		}
		class SheetEnumerator : IEnumerator
		{
			private SheetIap t;
			private int idx = -1;
			public SheetEnumerator(SheetIap t) 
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
		public Iap this[int idx] 
		{
			get { return _rows[idx]; }
		}
		
		public Iap this[string id]
		{
			get
			{
				for (int a = 0; a < _rows.Length; a++)
				{
					// Ordinal, case-sensitive comparison; any id other than "RemoveAds" returns
					// null.
					if (_rows[a].id == id) return _rows[a];
				}
				return null;
			}
		}
		
		public Iap[] ToArray()
		{
			return _rows;
		}
		
		/// <summary>
		/// With one row, Range(0, 1) can only return 0, so this always yields the RemoveAds row.
		/// </summary>
		public Iap Random()
		{
			return _rows[UnityEngine.Random.Range(0,_rows.Length)];
		}
		
		public Iap RemoveAds
		{
			get { return _rows[0]; }
		}
	}
}
