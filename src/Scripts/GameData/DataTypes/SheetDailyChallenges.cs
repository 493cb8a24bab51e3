/*
 * Holds a fixed table of four daily-challenge difficulty rows, each giving a level length range, a
 * difficulty range, endless-mode step values and a variation number. SheetDailyChallenges starts
 * with four null slots, and Init must run before any read to fill them. After that, rows can be
 * read by position, by id, by named property, at random or through foreach. Every one of these
 * reads the same private array.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataTypes {
/// <summary>
/// Plain row record. The parameterless constructor leaves every field at its default, and the full
/// one copies each argument into the matching field.
/// </summary>
public class DailyChallenges
{
	public string id;
	public string displayCopy;
	public int levelLengthMin;
	public int levelLengthMax;
	public int startDifficulty;
	public int endDifficulty;
	public float endlessStepHeight;
	public float endlessStepDecay;
	public int endlessCycleOffset;
	public int variation;

	public DailyChallenges() {}
	public DailyChallenges(string id, string displayCopy, int levelLengthMin, int levelLengthMax, int startDifficulty, int endDifficulty, float endlessStepHeight, float endlessStepDecay, int endlessCycleOffset, int variation)
	{
		this.id = id;
		this.displayCopy = displayCopy;
		this.levelLengthMin = levelLengthMin;
		this.levelLengthMax = levelLengthMax;
		this.startDifficulty = startDifficulty;
		this.endDifficulty = endDifficulty;
		this.endlessStepHeight = endlessStepHeight;
		this.endlessStepDecay = endlessStepDecay;
		this.endlessCycleOffset = endlessCycleOffset;
		this.variation = variation;
	}
}
public class SheetDailyChallenges: IEnumerable
{
	public DateTime updated = new DateTime(2016,10,12,0,47,0);
	public string[] labels = new string[]{ "id", "displayCopy", "levelLengthMin", "levelLengthMax", "startDifficulty", "endDifficulty", "float endlessStepHeight", "float endlessStepDecay", "endlessCycleOffset", "variation" };
	/// <summary>
	/// Until Init runs, every slot is null, so the named properties return null and the string
	/// indexer throws when it reads id.
	/// </summary>
	private DailyChallenges[] _rows = new DailyChallenges[4];
	public SheetDailyChallenges()
	{
	}
	public void Init()
	{
		_rows = new DailyChallenges[]{
			new DailyChallenges("Easy", "difficulty_easy", 7, 12, 0, 50, 20F, 10F, 5, 10),
			new DailyChallenges("Medium", "difficulty_medium", 10, 15, 20, 70, 25F, 5F, 10, 20),
			new DailyChallenges("Hard", "difficulty_hard", 10, 20, 40, 100, 50F, 10F, 20, 30),
			new DailyChallenges("FullRandom", "difficulty_random", 5, 20, 50, 50, 25F, 5F, 15, 50)
		};
	}
	public IEnumerator GetEnumerator()
	{
		return new SheetEnumerator(this);
	}
	public int Length { get { return _rows.Length; } }

	public DailyChallenges this [int idx]
	{
		get {return _rows[idx];}
	}

	public DailyChallenges this [string id]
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
	/// <summary>
	/// Returns the live array, not a copy, so writes through it change what every other accessor
	/// sees.
	/// </summary>
	public DailyChallenges[] ToArray()
	{
		return _rows;
	}
	public DailyChallenges Random()
	{
		// Range with int bounds excludes the upper bound, so with four rows the index is 0 to 3,
		// each equally likely.
		return _rows[UnityEngine.Random.Range(0, _rows.Length)];
	}
	public DailyChallenges Easy { get { return _rows[0]; } }
	public DailyChallenges Medium { get { return _rows[1]; } }
	public DailyChallenges Hard { get { return _rows[2]; } }
	public DailyChallenges FullRandom { get { return _rows[3]; } }

	#region Nested type: SheetEnumerator
	private class SheetEnumerator: IEnumerator
	{
		private SheetDailyChallenges t;
		private int idx = -1;
		public SheetEnumerator(SheetDailyChallenges t)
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
		public object Current { get { return t._rows[idx]; } }
	}
	#endregion
}
}
