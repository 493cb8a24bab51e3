/*
 * Holds fixed game data tables as hard-coded arrays: characters with their prefab names, unlock
 * thresholds, background ids, and level sets with their unlock rules. Each Sheet class fills its
 * private _rows array in Init. It then serves rows by position, by id string, by named property,
 * at random, or through a small nested enumerator over the same array. Until Init runs, _rows is
 * an array of the right length filled with nulls, so every read path returns or trips over null;
 * Init must be called first. The row classes only copy constructor arguments into fields, several
 * of which are declared on the base types they extend.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace DataTypes {
	// Character

	public class Characters : DCharacter {
		public Characters(){}
		/// <summary>
		/// Copies the five arguments straight into fields declared on DCharacter; every row built
		/// in SheetCharacters.Init passes string.Empty for the three special-unlock values.
		/// </summary>
		public Characters( string id, string prefabName, string specialUnlockID, string specialUnlockName, string specialUnlockLinkAndroid ) {
			this.id = id;
			this.prefabName = prefabName;
			this.specialUnlockID = specialUnlockID;
			this.specialUnlockName = specialUnlockName;
			this.specialUnlockLinkAndroid = specialUnlockLinkAndroid;
		}
	}

	/// <summary>
	/// Thirteen characters held in one array; the position of each row matters because the named
	/// properties below read by hard-coded index, so inserting or reordering rows in Init shifts
	/// what those properties return.
	/// </summary>
	public class SheetCharacters : System.Collections.IEnumerable {
		/// <summary>
		/// Fixed timestamp set the same way on every sheet; nothing in these classes reads it.
		/// </summary>
		public DateTime updated    = new DateTime(2016, 10, 12, 0, 47, 0);
		/// <summary>
		/// One label per constructor argument, in the same order as the Characters constructor
		/// parameters.
		/// </summary>
		public string[] labels = new string[]{"id", "prefabName", "string specialUnlockID", "string specialUnlockName", "string specialUnlockLinkAndroid"};

		/// <summary>
		/// Sized to match Init, so Length is already 13 before Init, but every slot is null until
		/// then.
		/// </summary>
		Characters[] _rows = new Characters[13];

		public void Init() {
			// Replaces the array wholesale; an enumerator created earlier holds a reference to the
			// sheet, not the array, so it continues over the new rows.
			_rows = new Characters[13] {
				new Characters("Smiley","Player_Smiley",string.Empty,string.Empty,string.Empty)
				,new Characters("Ball","Player_Ball",string.Empty,string.Empty,string.Empty)
				,new Characters("Tadpole","Player_Tadpole",string.Empty,string.Empty,string.Empty)
				,new Characters("Birdy","Player_Birdy",string.Empty,string.Empty,string.Empty)
				,new Characters("Orbiter","Player_Orbiter",string.Empty,string.Empty,string.Empty)
				,new Characters("Froggy","Player_Frog",string.Empty,string.Empty,string.Empty)
				,new Characters("Bunny","Player_Bunny",string.Empty,string.Empty,string.Empty)
				,new Characters("Qube","Player_Qube",string.Empty,string.Empty,string.Empty)
				,new Characters("Volvox","Player_Volvox",string.Empty,string.Empty,string.Empty)
				,new Characters("Starfish","Player_Starfish",string.Empty,string.Empty,string.Empty)
				,new Characters("Fishy","Player_Fish",string.Empty,string.Empty,string.Empty)
				,new Characters("Hex","Player_Hexagon",string.Empty,string.Empty,string.Empty)
				,new Characters("Thumper","Player_Thumper",string.Empty,string.Empty,string.Empty)
			};
		}

		/// <summary>
		/// Each call creates a fresh enumerator positioned before the first row, so nested or
		/// repeated foreach loops over one sheet do not interfere.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() {return new SheetEnumerator(this);}
		private class SheetEnumerator : System.Collections.IEnumerator {
			SheetCharacters _t;
			int _idx = -1;

			public SheetEnumerator(SheetCharacters t){ _t = t;}
			/// <summary>
			/// Reads _rows.Length on every call rather than caching it. Once the last row is
			/// reached, _idx stays at Length-1, so further calls return false and Current keeps
			/// returning the final row.
			/// </summary>
			public bool MoveNext() {if (_idx < _t._rows.Length-1) {_idx++; return true;} return false;}
			public void Reset() {_idx = -1;}
			/// <summary>
			/// Before the first MoveNext, and again after Reset, _idx is -1 and this getter throws
			/// IndexOutOfRangeException.
			/// </summary>
			public object Current {get{return _t._rows[_idx];}}
		}

		public int Length { get { return _rows.Length; } }
		/// <summary>
		/// Direct array access: an index outside 0 to 12 throws IndexOutOfRangeException rather
		/// than returning null, unlike the string indexer.
		/// </summary>
		public Characters this[int idx] { get { return _rows[idx];} }
		/// <summary>
		/// Linear scan with ordinal string equality returning the first match, or null when no id
		/// matches; "Froggy" yields row 5, while the prefab name "Player_Frog" yields null. Called
		/// before Init, the first null row makes _rows[a].id throw NullReferenceException.
		/// </summary>
		public Characters this[string id] {get{ for (int a = 0; a < _rows.Length; a++) if ( _rows[a].id == id ) return _rows[a]; return null;}}

		/// <summary>
		/// Returns the live array, not a copy, so writing into it changes what every accessor of
		/// this sheet sees.
		/// </summary>
		public Characters[] ToArray() {return _rows;}
		/// <summary>
		/// The int overload of UnityEngine.Random.Range excludes its maximum, so the index runs
		/// from 0 to Length-1 and stays in range for a non-empty table.
		/// </summary>
		public Characters Random() {return _rows[UnityEngine.Random.Range(0, _rows.Length)];}



		/// <summary>
		/// Each named property is a fixed index into _rows and returns null until Init has run.
		/// </summary>
		public Characters Smiley {get{return _rows[0];}}

		public Characters Ball {get{return _rows[1];}}

		public Characters Tadpole {get{return _rows[2];}}

		public Characters Birdy {get{return _rows[3];}}

		public Characters Orbiter {get{return _rows[4];}}

		public Characters Froggy {get{return _rows[5];}}

		public Characters Bunny {get{return _rows[6];}}

		public Characters Qube {get{return _rows[7];}}

		public Characters Volvox {get{return _rows[8];}}

		public Characters Starfish {get{return _rows[9];}}

		public Characters Fishy {get{return _rows[10];}}

		public Characters Hex {get{return _rows[11];}}

		public Characters Thumper {get{return _rows[12];}}

	}

	/// <summary>
	/// Pairs an integer id with a required count; nothing here says what is counted.
	/// </summary>
	public class Unlock {
		public int id;
		public int required;

		public Unlock(){}
		public Unlock( int id, int required ) {
			this.id = id;
			this.required = required;
		}
	}

	public class SheetUnlock : System.Collections.IEnumerable {
		public DateTime updated    = new DateTime(2016, 10, 12, 0, 47, 0);
		public string[] labels = new string[]{"id", "int required"};

		/// <summary>
		/// Row i holds id i+1 after Init, so a caller finds id n through this[n-1]; this sheet has
		/// no string indexer.
		/// </summary>
		Unlock[] _rows = new Unlock[99];

		public void Init() {
			// required rises strictly with id. The gaps are 3, 6, 9, 18, 21, 24, 27, 30, 33 up to
			// id 10, then stay at 33, so id 99 needs 174 + 89 × 33 = 3111.
			_rows = new Unlock[99] {
				new Unlock(1,3)
				,new Unlock(2,6)
				,new Unlock(3,12)
				,new Unlock(4,21)
				,new Unlock(5,39)
				,new Unlock(6,60)
				,new Unlock(7,84)
				,new Unlock(8,111)
				,new Unlock(9,141)
				,new Unlock(10,174)
				,new Unlock(11,207)
				,new Unlock(12,240)
				,new Unlock(13,273)
				,new Unlock(14,306)
				,new Unlock(15,339)
				,new Unlock(16,372)
				,new Unlock(17,405)
				,new Unlock(18,438)
				,new Unlock(19,471)
				,new Unlock(20,504)
				,new Unlock(21,537)
				,new Unlock(22,570)
				,new Unlock(23,603)
				,new Unlock(24,636)
				,new Unlock(25,669)
				,new Unlock(26,702)
				,new Unlock(27,735)
				,new Unlock(28,768)
				,new Unlock(29,801)
				,new Unlock(30,834)
				,new Unlock(31,867)
				,new Unlock(32,900)
				,new Unlock(33,933)
				,new Unlock(34,966)
				,new Unlock(35,999)
				,new Unlock(36,1032)
				,new Unlock(37,1065)
				,new Unlock(38,1098)
				,new Unlock(39,1131)
				,new Unlock(40,1164)
				,new Unlock(41,1197)
				,new Unlock(42,1230)
				,new Unlock(43,1263)
				,new Unlock(44,1296)
				,new Unlock(45,1329)
				,new Unlock(46,1362)
				,new Unlock(47,1395)
				,new Unlock(48,1428)
				,new Unlock(49,1461)
				,new Unlock(50,1494)
				,new Unlock(51,1527)
				,new Unlock(52,1560)
				,new Unlock(53,1593)
				,new Unlock(54,1626)
				,new Unlock(55,1659)
				,new Unlock(56,1692)
				,new Unlock(57,1725)
				,new Unlock(58,1758)
				,new Unlock(59,1791)
				,new Unlock(60,1824)
				,new Unlock(61,1857)
				,new Unlock(62,1890)
				,new Unlock(63,1923)
				,new Unlock(64,1956)
				,new Unlock(65,1989)
				,new Unlock(66,2022)
				,new Unlock(67,2055)
				,new Unlock(68,2088)
				,new Unlock(69,2121)
				,new Unlock(70,2154)
				,new Unlock(71,2187)
				,new Unlock(72,2220)
				,new Unlock(73,2253)
				,new Unlock(74,2286)
				,new Unlock(75,2319)
				,new Unlock(76,2352)
				,new Unlock(77,2385)
				,new Unlock(78,2418)
				,new Unlock(79,2451)
				,new Unlock(80,2484)
				,new Unlock(81,2517)
				,new Unlock(82,2550)
				,new Unlock(83,2583)
				,new Unlock(84,2616)
				,new Unlock(85,2649)
				,new Unlock(86,2682)
				,new Unlock(87,2715)
				,new Unlock(88,2748)
				,new Unlock(89,2781)
				,new Unlock(90,2814)
				,new Unlock(91,2847)
				,new Unlock(92,2880)
				,new Unlock(93,2913)
				,new Unlock(94,2946)
				,new Unlock(95,2979)
				,new Unlock(96,3012)
				,new Unlock(97,3045)
				,new Unlock(98,3078)
				,new Unlock(99,3111)
			};
		}

		public System.Collections.IEnumerator GetEnumerator() {return new SheetEnumerator(this);}
		private class SheetEnumerator : System.Collections.IEnumerator {
			SheetUnlock _t;
			int _idx = -1;

			public SheetEnumerator(SheetUnlock t){ _t = t;}
			/// <summary>
			/// Same bounds rule as the other sheet enumerators: yields indices 0 to 98, then keeps
			/// returning false without moving further.
			/// </summary>
			public bool MoveNext() {if (_idx < _t._rows.Length-1) {_idx++; return true;} return false;}
			public void Reset() {_idx = -1;}
			public object Current {get{return _t._rows[_idx];}}
		}

		public int Length { get { return _rows.Length; } }
		/// <summary>
		/// Positional access only; an index of 99 or above, or below 0, throws
		/// IndexOutOfRangeException.
		/// </summary>
		public Unlock this[int idx] { get { return _rows[idx];} }

		public Unlock[] ToArray() {return _rows;}
		/// <summary>
		/// Picks uniformly among the 99 thresholds, index 0 to 98.
		/// </summary>
		public Unlock Random() {return _rows[UnityEngine.Random.Range(0, _rows.Length)];}


	}

	// Background

	public class Backgrounds {
		public string id;

		public Backgrounds(){}
		public Backgrounds( string id ) {
			this.id = id;
		}
	}

	/// <summary>
	/// Ten backgrounds identified only by id, in the order the BG_ properties expect; each property
	/// name equals the id of the row it returns.
	/// </summary>
	public class SheetBackgrounds : System.Collections.IEnumerable {
		public DateTime updated    = new DateTime(2016, 10, 12, 0, 47, 0);
		public string[] labels = new string[]{"id"};

		Backgrounds[] _rows = new Backgrounds[10];

		public void Init() {
			_rows = new Backgrounds[10] {
				new Backgrounds("BG_Squared")
				,new Backgrounds("BG_Mountains")
				,new Backgrounds("BG_Circles")
				,new Backgrounds("BG_Checkered")
				,new Backgrounds("BG_Lavalalamp")
				,new Backgrounds("BG_Pills")
				,new Backgrounds("BG_Polka")
				,new Backgrounds("BG_Prince")
				,new Backgrounds("BG_Stacks")
				,new Backgrounds("BG_Wavy")
			};
		}

		public System.Collections.IEnumerator GetEnumerator() {return new SheetEnumerator(this);}
		private class SheetEnumerator : System.Collections.IEnumerator {
			SheetBackgrounds _t;
			int _idx = -1;

			public SheetEnumerator(SheetBackgrounds t){ _t = t;}
			public bool MoveNext() {if (_idx < _t._rows.Length-1) {_idx++; return true;} return false;}
			public void Reset() {_idx = -1;}
			public object Current {get{return _t._rows[_idx];}}
		}

		public int Length { get { return _rows.Length; } }
		public Backgrounds this[int idx] { get { return _rows[idx];} }
		/// <summary>
		/// Exact, case-sensitive match on id, so "BG_Squared" finds row 0 while "bg_squared"
		/// returns null.
		/// </summary>
		public Backgrounds this[string id] {get{ for (int a = 0; a < _rows.Length; a++) if ( _rows[a].id == id ) return _rows[a]; return null;}}

		public Backgrounds[] ToArray() {return _rows;}
		public Backgrounds Random() {return _rows[UnityEngine.Random.Range(0, _rows.Length)];}



		public Backgrounds BG_Squared {get{return _rows[0];}}

		public Backgrounds BG_Mountains {get{return _rows[1];}}

		public Backgrounds BG_Circles {get{return _rows[2];}}

		public Backgrounds BG_Checkered {get{return _rows[3];}}

		public Backgrounds BG_Lavalalamp {get{return _rows[4];}}

		public Backgrounds BG_Pills {get{return _rows[5];}}

		public Backgrounds BG_Polka {get{return _rows[6];}}

		public Backgrounds BG_Prince {get{return _rows[7];}}

		public Backgrounds BG_Stacks {get{return _rows[8];}}

		public Backgrounds BG_Wavy {get{return _rows[9];}}

	}

	// LevelSet

	public class LevelSets : DLevelSet {
		public LevelSets(){}
		/// <summary>
		/// Copies the arguments into fields declared on DLevelSet, whose nested enums supply the
		/// set and unlock types.
		/// </summary>
		public LevelSets( string id, DLevelSet.eSetType setType, DLevelSet.eUnlockType unlockType, int unlockCost ) {
			this.id = id;
			this.setType = setType;
			this.unlockType = unlockType;
			this.unlockCost = unlockCost;
		}
	}

	public class SheetLevelSets : System.Collections.IEnumerable {
		public DateTime updated    = new DateTime(2016, 10, 12, 0, 47, 0);
		public string[] labels = new string[]{"string id", "setType", "unlockType", "int unlockCost"};

		/// <summary>
		/// After Init, unlockCost is -1 on every LevelsComplete and Community row and positive only
		/// on Crowns rows: 10 for set 7, then 25, 50 and 100 for the Hard sets 8 to 10.
		/// </summary>
		LevelSets[] _rows = new LevelSets[14];

		public void Init() {
			_rows = new LevelSets[14] {
				new LevelSets("1",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("2",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("3",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("4",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("5",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("6",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("7",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.Crowns,10)
				,new LevelSets("8",DLevelSet.eSetType.Hard,DLevelSet.eUnlockType.Crowns,25)
				,new LevelSets("9",DLevelSet.eSetType.Hard,DLevelSet.eUnlockType.Crowns,50)
				,new LevelSets("10",DLevelSet.eSetType.Hard,DLevelSet.eUnlockType.Crowns,100)
				,new LevelSets("11",DLevelSet.eSetType.Normal,DLevelSet.eUnlockType.LevelsComplete,-1)
				,new LevelSets("Community1",DLevelSet.eSetType.Community,DLevelSet.eUnlockType.Community,-1)
				,new LevelSets("Community2",DLevelSet.eSetType.Community,DLevelSet.eUnlockType.Community,-1)
				,new LevelSets("Community3",DLevelSet.eSetType.Community,DLevelSet.eUnlockType.Community,-1)
			};
		}

		public System.Collections.IEnumerator GetEnumerator() {return new SheetEnumerator(this);}
		private class SheetEnumerator : System.Collections.IEnumerator {
			SheetLevelSets _t;
			int _idx = -1;

			public SheetEnumerator(SheetLevelSets t){ _t = t;}
			public bool MoveNext() {if (_idx < _t._rows.Length-1) {_idx++; return true;} return false;}
			public void Reset() {_idx = -1;}
			public object Current {get{return _t._rows[_idx];}}
		}

		public int Length { get { return _rows.Length; } }
		public LevelSets this[int idx] { get { return _rows[idx];} }
		/// <summary>
		/// Ids are strings, so set 7 is found with "7" rather than an integer, and the community
		/// sets by full names such as "Community2".
		/// </summary>
		public LevelSets this[string id] {get{ for (int a = 0; a < _rows.Length; a++) if ( _rows[a].id == id ) return _rows[a]; return null;}}

		public LevelSets[] ToArray() {return _rows;}
		public LevelSets Random() {return _rows[UnityEngine.Random.Range(0, _rows.Length)];}



		/// <summary>
		/// Each property _n returns _rows[n-1]; _11 is index 10, and Community1 to Community3
		/// follow at indices 11 to 13.
		/// </summary>
		public LevelSets _1 {get{return _rows[0];}}

		public LevelSets _2 {get{return _rows[1];}}

		public LevelSets _3 {get{return _rows[2];}}

		public LevelSets _4 {get{return _rows[3];}}

		public LevelSets _5 {get{return _rows[4];}}

		public LevelSets _6 {get{return _rows[5];}}

		public LevelSets _7 {get{return _rows[6];}}

		public LevelSets _8 {get{return _rows[7];}}

		public LevelSets _9 {get{return _rows[8];}}

		public LevelSets _10 {get{return _rows[9];}}

		public LevelSets _11 {get{return _rows[10];}}

		public LevelSets Community1 {get{return _rows[11];}}

		public LevelSets Community2 {get{return _rows[12];}}

		public LevelSets Community3 {get{return _rows[13];}}

	}

	//SetLevels

	public class SetLevels : DSetLevel {
		public SetLevels(){}
		/// <summary>
		/// Copies id and prefabName into fields declared on DSetLevel, following the same pattern
		/// as the other row classes.
		/// </summary>
		public SetLevels( string id, string prefabName ) {
			this.id = id;
			this.prefabName = prefabName;
		}
	}
}
