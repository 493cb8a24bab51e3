/*
 * Holds a fixed table of eight id-and-url link rows, read the same ways as the other sheet
 * classes: by position, by id, by named property, at random or through foreach. Init must run
 * before any read, because the array starts as eight null slots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataTypes {
public class Links
{
	public string id;
	public string url;

	public Links() {}
	public Links(string id, string url)
	{
		this.id = id;
		this.url = url;
	}
}
}
namespace DataTypes {
public class SheetLinks: IEnumerable
{
	public DateTime updated = new DateTime(2016,10,12,0,47,0);
	public string[] labels = new string[]{ "id", "url" };
	private Links[] _rows = new Links[8];
	public SheetLinks()
	{
	}
	public void Init()
	{
		_rows = new Links[]{
			new Links("CalvavexSite", "http://links.example/site"),
			new Links("HowToPlay", "http://links.example/howtoplay"),
			new Links("MusicLink", "http://links.example/music"),
			new Links("Credits", "http://links.example/credits"),
			new Links("MoreGames", "http://links.example/moregames"),
			new Links("SocialTwitter", "http://links.example/twitter"),
			new Links("SocialFacebook", "http://links.example/facebook"),
			new Links("Social Youtube", "http://links.example/youtube")
		};
	}
	public IEnumerator GetEnumerator()
	{
		return new SheetEnumerator(this);
	}
	public int Length { get { return _rows.Length; } }

	public Links this [int idx]
	{
		get {return _rows[idx];}
	}

	/// <summary>
	/// Scans the rows in order, comparing ids with ordinal string equality. The first match wins,
	/// and an unknown id gives null.
	/// </summary>
	public Links this [string id]
	{
		get {
			for(int a=0; a<_rows.Length; a++)
			{
				if(_rows[a].id == id)
					return _rows[a];
			}
			return null;
		}
	}
	public Links[] ToArray()
	{
		return _rows;
	}
	public Links Random()
	{
		return _rows[UnityEngine.Random.Range(0, _rows.Length)];
	}
	/// <summary>
	/// Each named property is tied to a fixed position, so it stays correct only while Init keeps
	/// this row order.
	/// </summary>
	public Links CalvavexSite { get { return _rows[0]; } }
	public Links HowToPlay { get { return _rows[1]; } }
	public Links MusicLink { get { return _rows[2]; } }
	public Links Credits { get { return _rows[3]; } }
	public Links MoreGames { get { return _rows[4]; } }
	public Links SocialTwitter { get { return _rows[5]; } }
	public Links SocialFacebook { get { return _rows[6]; } }
	public Links SocialYoutube { get { return _rows[7]; } }

	#region Nested type: SheetEnumerator
	private class SheetEnumerator: IEnumerator
	{
		private SheetLinks t;
		private int idx = -1;
		public SheetEnumerator(SheetLinks t)
		{
			this.t = t;
		}
		/// <summary>
		/// idx starts at -1, so the first call moves it to 0. With eight rows it returns true eight
		/// times, ending at 7, then returns false.
		/// </summary>
		public bool MoveNext()
		{
			if(idx < t._rows.Length-1)
			{
				idx ++;
				return true;
			}
			return false;
		}
		public void Reset()
		{
			idx = -1;
		}
		public object Current { get { return t._rows[idx]; } }
	}
	#endregion
}
}
