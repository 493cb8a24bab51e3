/*
 * Holds a fixed table of nineteen share-message rows, each built from an id, a message string and
 * a suffix string that may be empty. One private array backs every accessor: the integer and id
 * indexers, the st1 to st19 properties, Random, ToArray and the nested enumerator. Init fills the
 * array and must run before any read, because the constructor leaves nineteen null slots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataTypes {
public class SheetShareText: IEnumerable
{
	public DateTime updated = new DateTime(2016,10,12,0,47,0);
	public string[] labels = new string[]{ "id", "string shareString", "string shareSuffix" };
	/// <summary>
	/// Sized to match the nineteen rows Init supplies. The size only matters before Init, since
	/// Init swaps in a new array.
	/// </summary>
	private ShareText[] _rows = new ShareText[19];
	public SheetShareText()
	{
	}
	public void Init()
	{
		// The order here fixes what each numbered property returns: st1 maps to index 0 and st19
		// to index 18.
		_rows = new ShareText[]{
			new ShareText("st1", "I just played #OneMoreBounce You should too ~", "by @zentatix Download: http://links.example/download"),
			new ShareText("st2", "Try and beat my score in #OneMoreBounce is awesome! ~", string.Empty),
			new ShareText("st3", "I love #OneMoreBounce so much I shared this! ~", string.Empty),
			new ShareText("st4", "The new game from @zentatix is awesome #OneMoreBounce ~", "Download: http://links.example/download"),
			new ShareText("st5", "Bounce is life in #OneMoreBounce ~", string.Empty),
			new ShareText("st6", "I think I'm addicted to #OneMoreBounce ~", string.Empty),
			new ShareText("st7", "Bouncing my way to the leaderboard in #OneMoreBounce ~", string.Empty),
			new ShareText("st8", "Check out #OneMoreBounce it's awesome ~", string.Empty),
			new ShareText("st9", "Play #OneMoreBounce because it's awesome ~", string.Empty),
			new ShareText("st10", "Try and beat my awesome score in #OneMoreBounce ~", string.Empty),
			new ShareText("st11", "Are you as awesome as me at #OneMoreBounce ? ~", string.Empty),
			new ShareText("st12", "#OneMoreBounce is my new go to poop game ~", string.Empty),
			new ShareText("st13", "I wasted half my phone battery on #OneMoreBounce ~", string.Empty),
			new ShareText("st14", "#OneMoreBounce is pretty good. Check it out ~", string.Empty),
			new ShareText("st15", "This is an automated message to say go play #OneMoreBounce ~", string.Empty),
			new ShareText("st16", "Who has two thumbs and loves #OneMoreBounce? ~", string.Empty),
			new ShareText("st17", "Playing #OneMoreBounce makes me happy. But sometimes angry ~", string.Empty),
			new ShareText("st18", "I just rage quit #OneMoreBounce because I suck at it ~", string.Empty),
			new ShareText("st19", "Addicted to #OneMoreBounce you should play it ~", string.Empty)
		};
	}
	public IEnumerator GetEnumerator()
	{
		return new SheetEnumerator(this);
	}
	public int Length { get { return _rows.Length; } }

	/// <summary>
	/// An out-of-range index throws IndexOutOfRangeException from the array rather than returning
	/// null, unlike the id lookup.
	/// </summary>
	public ShareText this [int idx]
	{
		get {return _rows[idx];}
	}

	public ShareText this [string id]
	{
		get {
			// Stops at the first row whose id matches exactly, using case-sensitive comparison, so
			// looking up st1 returns the row at index 0.
			for(int a=0; a<_rows.Length; a++)
			{
				if(_rows[a].id == id)
					return _rows[a];
			}
			return null;
		}
	}
	public ShareText[] ToArray()
	{
		return _rows;
	}
	public ShareText Random()
	{
		// Picks among all nineteen rows, index 0 to 18, because the integer Range excludes its
		// upper bound.
		return _rows[UnityEngine.Random.Range(0, _rows.Length)];
	}
	public ShareText st1 { get { return _rows[0]; } }
	public ShareText st2 { get { return _rows[1]; } }
	public ShareText st3 { get { return _rows[2]; } }
	public ShareText st4 { get { return _rows[3]; } }
	public ShareText st5 { get { return _rows[4]; } }
	public ShareText st6 { get { return _rows[5]; } }
	public ShareText st7 { get { return _rows[6]; } }
	public ShareText st8 { get { return _rows[7]; } }
	public ShareText st9 { get { return _rows[8]; } }
	public ShareText st10 { get { return _rows[9]; } }
	public ShareText st11 { get { return _rows[10]; } }
	public ShareText st12 { get { return _rows[11]; } }
	public ShareText st13 { get { return _rows[12]; } }
	public ShareText st14 { get { return _rows[13]; } }
	public ShareText st15 { get { return _rows[14]; } }
	public ShareText st16 { get { return _rows[15]; } }
	public ShareText st17 { get { return _rows[16]; } }
	public ShareText st18 { get { return _rows[17]; } }
	public ShareText st19 { get { return _rows[18]; } }

	#region Nested type: SheetEnumerator
	/// <summary>
	/// Reads t._rows on every call instead of copying it, so it follows whatever array the sheet
	/// holds at that moment.
	/// </summary>
	private class SheetEnumerator: IEnumerator
	{
		private SheetShareText t;
		private int idx = -1;
		public SheetEnumerator(SheetShareText t)
		{
			this.t = t;
		}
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
		/// <summary>
		/// Only valid after MoveNext has returned true. At the starting idx of -1, or after Reset,
		/// the array access throws.
		/// </summary>
		public object Current { get { return t._rows[idx]; } }
	}
	#endregion
}
}
