/*
 * Holds a fixed table of 185 Audio rows and exposes it by position, by id, by enumeration, at
 * random and through one named property per row; each row pairs an id with a sound name, a
 * position index and a volume. A new instance starts with an array of 185 null slots. Init must
 * run before any lookup returns real rows, and it replaces the whole array in a single assignment.
 * Every accessor, including the nested enumerator, reads the private _rows field at the moment it
 * is called, so all of them see whatever array Init last installed. The named properties at the
 * end hard-code positions in the Init list, so reordering, inserting or removing a row there
 * shifts which Audio each property returns unless the property indices are updated to match.
 */
using System;
using System.Collections;
using UnityEngine;

namespace DataTypes {
  /// <summary>
  /// Implements only the non-generic IEnumerable, so a foreach over a sheet yields object values;
  /// writing the loop as foreach (Audio a in sheet) makes the compiler cast each one back to Audio.
  /// </summary>
  public class SheetAudio : IEnumerable {

    /// <summary>
    /// Public and not readonly, so callers can overwrite it; it is built from constant components
    /// each time a sheet is constructed.
    /// </summary>
    public DateTime updated = new DateTime(2016, 10, 12, 0, 47, 0);
    /// <summary>
    /// The four entries follow the order and types of the four arguments each row is built with in
    /// Init: string, string, int, float. For example, the row for Bounce2 is built with id
    /// "Bounce2", sound name "A02", index 5 and volume 0.7f. If a column is added or reordered,
    /// this array and every constructor call in Init have to change together.
    /// </summary>
    public string[] labels = new string[]{"string id","string soundName","int index","float volume"};
    /// <summary>
    /// This starts as 185 null references, not 185 rows. Until Init runs, the int indexer, the
    /// named properties and Random return null, and the string indexer throws a
    /// NullReferenceException when it reads .id on the first empty slot.
    /// </summary>
    Audio[] _rows = new Audio[185];

    /// <summary>
    /// Does no loading work, so constructing a sheet and filling it are separate steps; a caller
    /// must invoke Init after new SheetAudio() before relying on any row.
    /// </summary>
    public SheetAudio()
    {
    }

    /// <summary>
    /// Each call builds 185 new Audio objects and swaps them in. References obtained earlier
    /// through ToArray, the indexers or the named properties keep pointing at the old objects,
    /// while an enumerator that is already running continues over the new array, because it
    /// re-reads _rows on every step.
    /// </summary>
    public void Init() {
      // In every row the third argument equals the row's position in this list, running 0 through
      // 184, so _rows[i] always carries index i. Volumes in the table lie between 0.5f and 1f. The
      // ids are not numbered by position: the entry after Bounce29 is Bounce65 at position 33, and
      // the Bouncy rows start at position 109. The named properties below are keyed to these
      // positions, not to the numbers in the ids.
      _rows = new Audio[]{
        new Audio(@"UI_Positive1",@"Button",0,1f),
        new Audio(@"UI_Negative1",@"Back",1,1f),
        new Audio(@"UI_ButtonFail1",@"Back",2,1f),
        new Audio(@"UI_Unlock1",@"Crown",3,1f),
        new Audio(@"Bounce1",@"A01",4,1f),
        new Audio(@"Bounce2",@"A02",5,0.7f),
        new Audio(@"Bounce3",@"A03",6,1f),
        new Audio(@"Bounce4",@"A04",7,1f),
        new Audio(@"Bounce5",@"A05",8,1f),
        new Audio(@"Bounce6",@"A06",9,1f),
        new Audio(@"Bounce7",@"A07",10,1f),
        new Audio(@"Bounce8",@"A08",11,1f),
        new Audio(@"Bounce9",@"A09",12,1f),
        new Audio(@"Bounce10",@"A1",13,1f),
        new Audio(@"Bounce11",@"A10",14,1f),
        new Audio(@"Bounce12",@"A11",15,1f),
        new Audio(@"Bounce13",@"A12",16,1f),
        new Audio(@"Bounce14",@"A13",17,1f),
        new Audio(@"Bounce15",@"A2",18,1f),
        new Audio(@"Bounce16",@"B1",19,0.7f),
        new Audio(@"Bounce17",@"B2",20,0.7f),
        new Audio(@"Bounce18",@"C01",21,1f),
        new Audio(@"Bounce19",@"C02",22,1f),
        new Audio(@"Bounce20",@"C03",23,1f),
        new Audio(@"Bounce21",@"C04",24,1f),
        new Audio(@"Bounce22",@"C05",25,1f),
        new Audio(@"Bounce23",@"C06",26,1f),
        new Audio(@"Bounce24",@"C07",27,1f),
        new Audio(@"Bounce25",@"C08",28,1f),
        new Audio(@"Bounce26",@"C09",29,1f),
        new Audio(@"Bounce27",@"C1",30,0.7f),
        new Audio(@"Bounce28",@"C10",31,0.7f),
        new Audio(@"Bounce29",@"C2",32,0.7f),
        new Audio(@"Bounce65",@"D01",33,1f),
        new Audio(@"Bounce66",@"D02",34,1f),
        new Audio(@"Bounce67",@"D1",35,1f),
        new Audio(@"Bounce68",@"D2",36,0.7f),
        new Audio(@"Bounce69",@"E01",37,1f),
        new Audio(@"Bounce70",@"E1",38,1f),
        new Audio(@"Bounce71",@"E2",39,0.7f),
        new Audio(@"Bounce72",@"Essense of Pluck Bounce - Part_1",40,1f),
        new Audio(@"Bounce76",@"Essense of Pluck Bounce - Part_13",41,1f),
        new Audio(@"Bounce77",@"Essense of Pluck Bounce - Part_14",42,1f),
        new Audio(@"Bounce78",@"Essense of Pluck Bounce - Part_15",43,1f),
        new Audio(@"Bounce79",@"Essense of Pluck Bounce - Part_16",44,1f),
        new Audio(@"Bounce80",@"Essense of Pluck Bounce - Part_17",45,1f),
        new Audio(@"Bounce81",@"Essense of Pluck Bounce - Part_18",46,1f),
        new Audio(@"Bounce82",@"Essense of Pluck Bounce - Part_19",47,1f),
        new Audio(@"Bounce83",@"Essense of Pluck Bounce - Part_2",48,0.7f),
        new Audio(@"Bounce84",@"Essense of Pluck Bounce - Part_20",49,1f),
        new Audio(@"Bounce85",@"Essense of Pluck Bounce - Part_21",50,0.7f),
        new Audio(@"Bounce86",@"Essense of Pluck Bounce - Part_22",51,0.8f),
        new Audio(@"Bounce87",@"Essense of Pluck Bounce - Part_23",52,0.8f),
        new Audio(@"Bounce88",@"Essense of Pluck Bounce - Part_24",53,1f),
        new Audio(@"Bounce89",@"Essense of Pluck Bounce - Part_25",54,1f),
        new Audio(@"Bounce90",@"Essense of Pluck Bounce - Part_26",55,1f),
        new Audio(@"Bounce91",@"Essense of Pluck Bounce - Part_27",56,1f),
        new Audio(@"Bounce92",@"Essense of Pluck Bounce - Part_28",57,1f),
        new Audio(@"Bounce93",@"Essense of Pluck Bounce - Part_29",58,1f),
        new Audio(@"Bounce94",@"Essense of Pluck Bounce - Part_3",59,0.7f),
        new Audio(@"Bounce95",@"Essense of Pluck Bounce - Part_30",60,0.7f),
        new Audio(@"Bounce96",@"Essense of Pluck Bounce - Part_31",61,0.7f),
        new Audio(@"Bounce97",@"Essense of Pluck Bounce - Part_32",62,0.7f),
        new Audio(@"Bounce98",@"Essense of Pluck Bounce - Part_33",63,0.7f),
        new Audio(@"Bounce99",@"Essense of Pluck Bounce - Part_34",64,0.7f),
        new Audio(@"Bounce100",@"Essense of Pluck Bounce - Part_35",65,0.7f),
        new Audio(@"Bounce107",@"G01",66,1f),
        new Audio(@"Bounce108",@"G02",67,1f),
        new Audio(@"Bounce109",@"G03",68,1f),
        new Audio(@"Bounce110",@"G04",69,1f),
        new Audio(@"Bounce111",@"G05",70,1f),
        new Audio(@"Bounce112",@"G06",71,1f),
        new Audio(@"Bounce113",@"G07",72,1f),
        new Audio(@"Bounce114",@"G1",73,1f),
        new Audio(@"Bounce115",@"Pulse Carrier Bounce - Part_1",74,1f),
        new Audio(@"Bounce116",@"Pulse Carrier Bounce - Part_10",75,1f),
        new Audio(@"Bounce117",@"Pulse Carrier Bounce - Part_11",76,1f),
        new Audio(@"Bounce118",@"Pulse Carrier Bounce - Part_12",77,1f),
        new Audio(@"Bounce119",@"Pulse Carrier Bounce - Part_13",78,1f),
        new Audio(@"Bounce120",@"Pulse Carrier Bounce - Part_14",79,1f),
        new Audio(@"Bounce121",@"Pulse Carrier Bounce - Part_15",80,1f),
        new Audio(@"Bounce122",@"Pulse Carrier Bounce - Part_16",81,1f),
        new Audio(@"Bounce123",@"Pulse Carrier Bounce - Part_17",82,1f),
        new Audio(@"Bounce124",@"Pulse Carrier Bounce - Part_18",83,1f),
        new Audio(@"Bounce125",@"Pulse Carrier Bounce - Part_19",84,1f),
        new Audio(@"Bounce126",@"Pulse Carrier Bounce - Part_2",85,1f),
        new Audio(@"Bounce127",@"Pulse Carrier Bounce - Part_20",86,1f),
        new Audio(@"Bounce128",@"Pulse Carrier Bounce - Part_21",87,1f),
        new Audio(@"Bounce129",@"Pulse Carrier Bounce - Part_22",88,1f),
        new Audio(@"Bounce130",@"Pulse Carrier Bounce - Part_23",89,1f),
        new Audio(@"Bounce131",@"Pulse Carrier Bounce - Part_24",90,1f),
        new Audio(@"Bounce132",@"Pulse Carrier Bounce - Part_25",91,1f),
        new Audio(@"Bounce133",@"Pulse Carrier Bounce - Part_26",92,1f),
        new Audio(@"Bounce134",@"Pulse Carrier Bounce - Part_27",93,1f),
        new Audio(@"Bounce135",@"Pulse Carrier Bounce - Part_28",94,1f),
        new Audio(@"Bounce136",@"Pulse Carrier Bounce - Part_29",95,1f),
        new Audio(@"Bounce137",@"Pulse Carrier Bounce - Part_3",96,1f),
        new Audio(@"Bounce138",@"Pulse Carrier Bounce - Part_30",97,1f),
        new Audio(@"Bounce139",@"Pulse Carrier Bounce - Part_31",98,1f),
        new Audio(@"Bounce140",@"Pulse Carrier Bounce - Part_32",99,1f),
        new Audio(@"Bounce141",@"Pulse Carrier Bounce - Part_33",100,1f),
        new Audio(@"Bounce142",@"Pulse Carrier Bounce - Part_34",101,1f),
        new Audio(@"Bounce143",@"Pulse Carrier Bounce - Part_35",102,1f),
        new Audio(@"Bounce144",@"Pulse Carrier Bounce - Part_4",103,1f),
        new Audio(@"Bounce145",@"Pulse Carrier Bounce - Part_5",104,1f),
        new Audio(@"Bounce146",@"Pulse Carrier Bounce - Part_6",105,1f),
        new Audio(@"Bounce147",@"Pulse Carrier Bounce - Part_7",106,1f),
        new Audio(@"Bounce148",@"Pulse Carrier Bounce - Part_8",107,1f),
        new Audio(@"Bounce149",@"Pulse Carrier Bounce - Part_9",108,1f),
        new Audio(@"Bouncy1",@"Cliquer Pluck Bounce - Part_10",109,1f),
        new Audio(@"Bouncy2",@"Cliquer Pluck Bounce - Part_7",110,1f),
        new Audio(@"Bouncy3",@"Cliquer Pluck Bounce - Part_15",111,1f),
        new Audio(@"Bouncy4",@"Cliquer Pluck Bounce - Part_5",112,1f),
        new Audio(@"Bouncy5",@"Cliquer Pluck Bounce - Part_6",113,1f),
        new Audio(@"Bouncy6",@"Cliquer Pluck Bounce - Part_16",114,1f),
        new Audio(@"Bouncy7",@"Cliquer Pluck Bounce - Part_2",115,1f),
        new Audio(@"Bouncy8",@"Cliquer Pluck Bounce - Part_1",116,1f),
        new Audio(@"Bouncy9",@"Cliquer Pluck Bounce - Part_25",117,1f),
        new Audio(@"Bouncy10",@"Cliquer Pluck Bounce - Part_34",118,1f),
        new Audio(@"Bouncy11",@"Cliquer Pluck Bounce - Part_3",119,1f),
        new Audio(@"Bouncy12",@"Cliquer Pluck Bounce - Part_19",120,1f),
        new Audio(@"Bouncy13",@"Cliquer Pluck Bounce - Part_31",121,1f),
        new Audio(@"Bouncy14",@"Cliquer Pluck Bounce - Part_30",122,1f),
        new Audio(@"Bouncy15",@"Cliquer Pluck Bounce - Part_22",123,1f),
        new Audio(@"Bouncy16",@"Cliquer Pluck Bounce - Part_23",124,1f),
        new Audio(@"Bouncy17",@"Cliquer Pluck Bounce - Part_21",125,1f),
        new Audio(@"Bouncy18",@"Cliquer Pluck Bounce - Part_13",126,1f),
        new Audio(@"Bouncy19",@"Cliquer Pluck Bounce - Part_27",127,1f),
        new Audio(@"Bouncy20",@"Cliquer Pluck Bounce - Part_32",128,1f),
        new Audio(@"Bouncy21",@"Cliquer Pluck Bounce - Part_35",129,1f),
        new Audio(@"Bouncy22",@"Cliquer Pluck Bounce - Part_20",130,1f),
        new Audio(@"Bouncy23",@"Cliquer Pluck Bounce - Part_24",131,1f),
        new Audio(@"Bouncy24",@"Cliquer Pluck Bounce - Part_17",132,1f),
        new Audio(@"Bouncy25",@"Cliquer Pluck Bounce - Part_26",133,1f),
        new Audio(@"Bouncy26",@"Cliquer Pluck Bounce - Part_29",134,1f),
        new Audio(@"Bouncy27",@"Cliquer Pluck Bounce - Part_8",135,1f),
        new Audio(@"Bouncy28",@"Cliquer Pluck Bounce - Part_9",136,1f),
        new Audio(@"Bouncy29",@"Cliquer Pluck Bounce - Part_33",137,1f),
        new Audio(@"Bouncy30",@"Cliquer Pluck Bounce - Part_18",138,1f),
        new Audio(@"Bouncy31",@"Cliquer Pluck Bounce - Part_4",139,1f),
        new Audio(@"Bouncy32",@"Cliquer Pluck Bounce - Part_11",140,1f),
        new Audio(@"Bouncy33",@"Cliquer Pluck Bounce - Part_14",141,1f),
        new Audio(@"Bouncy34",@"Cliquer Pluck Bounce - Part_28",142,1f),
        new Audio(@"Bouncy35",@"Cliquer Pluck Bounce - Part_12",143,1f),
        new Audio(@"Smashy1",@"Unstable Saw Pluck Bounce - Part_33",144,0.5f),
        new Audio(@"Smashy2",@"Unstable Saw Pluck Bounce - Part_3",145,1f),
        new Audio(@"Smashy3",@"Unstable Saw Pluck Bounce - Part_26",146,0.8f),
        new Audio(@"Smashy4",@"Unstable Saw Pluck Bounce - Part_35",147,0.6f),
        new Audio(@"Smashy5",@"Unstable Saw Pluck Bounce - Part_19",148,1f),
        new Audio(@"Smashy6",@"Unstable Saw Pluck Bounce - Part_8",149,1f),
        new Audio(@"Smashy7",@"Unstable Saw Pluck Bounce - Part_28",150,0.7f),
        new Audio(@"Smashy8",@"Unstable Saw Pluck Bounce - Part_22",151,1f),
        new Audio(@"Smashy9",@"Unstable Saw Pluck Bounce - Part_7",152,1f),
        new Audio(@"Smashy10",@"Unstable Saw Pluck Bounce - Part_29",153,0.6f),
        new Audio(@"Smashy11",@"Unstable Saw Pluck Bounce - Part_27",154,0.8f),
        new Audio(@"Smashy12",@"Unstable Saw Pluck Bounce - Part_14",155,1f),
        new Audio(@"Smashy13",@"Unstable Saw Pluck Bounce - Part_32",156,0.6f),
        new Audio(@"Smashy14",@"Unstable Saw Pluck Bounce - Part_21",157,1f),
        new Audio(@"Smashy15",@"Unstable Saw Pluck Bounce - Part_11",158,0.6f),
        new Audio(@"Smashy16",@"Unstable Saw Pluck Bounce - Part_30",159,0.6f),
        new Audio(@"Smashy17",@"Unstable Saw Pluck Bounce - Part_9",160,1f),
        new Audio(@"Smashy18",@"Unstable Saw Pluck Bounce - Part_10",161,0.6f),
        new Audio(@"Smashy19",@"Unstable Saw Pluck Bounce - Part_4",162,1f),
        new Audio(@"Smashy20",@"Unstable Saw Pluck Bounce - Part_31",163,0.5f),
        new Audio(@"Smashy21",@"Unstable Saw Pluck Bounce - Part_23",164,1f),
        new Audio(@"Smashy22",@"Unstable Saw Pluck Bounce - Part_12",165,0.6f),
        new Audio(@"Smashy23",@"Unstable Saw Pluck Bounce - Part_1",166,1f),
        new Audio(@"Smashy24",@"Unstable Saw Pluck Bounce - Part_25",167,1f),
        new Audio(@"Smashy25",@"Unstable Saw Pluck Bounce - Part_17",168,1f),
        new Audio(@"Smashy26",@"Unstable Saw Pluck Bounce - Part_5",169,1f),
        new Audio(@"Smashy27",@"Unstable Saw Pluck Bounce - Part_34",170,0.5f),
        new Audio(@"Smashy28",@"Unstable Saw Pluck Bounce - Part_20",171,1f),
        new Audio(@"Smashy29",@"Unstable Saw Pluck Bounce - Part_2",172,1f),
        new Audio(@"Smashy30",@"Unstable Saw Pluck Bounce - Part_13",173,1f),
        new Audio(@"Smashy31",@"Unstable Saw Pluck Bounce - Part_6",174,1f),
        new Audio(@"Smashy32",@"Unstable Saw Pluck Bounce - Part_24",175,1f),
        new Audio(@"Smashy33",@"Unstable Saw Pluck Bounce - Part_15",176,1f),
        new Audio(@"Smashy34",@"Unstable Saw Pluck Bounce - Part_18",177,1f),
        new Audio(@"Smashy35",@"Unstable Saw Pluck Bounce - Part_16",178,1f),
        new Audio(@"Death1",@"fail 2",179,1f),
        new Audio(@"Pickup1",@"checkpoint 1",180,0.5f),
        new Audio(@"Checkpoint1",@"checkpoint 2",181,0.5f),
        new Audio(@"Finishline1",@"finish 1",182,1f),
        new Audio(@"GameStart1",@"Reverse",183,1f),
        new Audio(@"OutOfBounces",@"outOfBounces",184,0.5f)
      };
    }

    /// <summary>
    /// Returns a fresh enumerator on every call. Nested or overlapping foreach loops over the same
    /// sheet each get their own cursor and do not disturb one another.
    /// </summary>
    public IEnumerator GetEnumerator() 
    {
      // The enumerator receives the sheet itself rather than the current array, which is why a
      // later Init is visible to an enumeration that has already started.
      return new SheetEnumerator(this);
    }

    /// <summary>
    /// Being nested, this class can read the private _rows field of the sheet it was given. It
    /// keeps the sheet reference, not a snapshot of the array, so the data it walks is whatever
    /// _rows holds at each step.
    /// </summary>
    class SheetEnumerator : IEnumerator 
    {
      /// <summary>
      /// The sheet being walked; the array is fetched through it on every MoveNext and Current
      /// call.
      /// </summary>
      SheetAudio t;
      /// <summary>
      /// Starts one before the first row, as IEnumerator requires: Current is undefined until the
      /// first MoveNext succeeds. Reading Current at -1 indexes _rows[-1] and throws
      /// IndexOutOfRangeException.
      /// </summary>
      int idx = -1;
      /// <summary>
      /// Stores the sheet without checking it; a null sheet would fail on the first MoveNext when
      /// it reads t._rows.
      /// </summary>
      public SheetEnumerator(SheetAudio t) { this.t = t; }

      /// <summary>
      /// Advances the cursor and reports whether it now points at a row. With 185 rows, successive
      /// calls move idx from -1 to 0, 1 and onward up to 184, each returning true. The next call
      /// finds 184 &lt; 184 false and returns false without moving, so repeated calls after the end
      /// keep returning false.
      /// </summary>
      public bool MoveNext() {
        // The bound is recomputed from the live array on each call. For an empty array the test is
        // -1 < -1, which is false, so the first MoveNext already returns false and the loop body
        // never runs.
        if (idx < t._rows.Length - 1) {
          // The increment happens only when another row exists, so idx never passes Length - 1 and
          // Current stays in range after a false result.
          idx++;
          // True means Current now refers to _rows[idx].
          return true;
        }

        // Reached once idx has hit the last position; idx is left there, so Current still returns
        // the last row until Reset is called.
        return false;
      }

      /// <summary>
      /// Puts the cursor back before the first row so the same enumerator can walk the sheet again
      /// from position 0.
      /// </summary>
      public void Reset() { idx = -1; }
      /// <summary>
      /// Reads the live array at the current position without caching it. If Init swapped arrays
      /// mid-walk, this returns the new array's row at the same position, which holds the same id
      /// because Init always builds the same list.
      /// </summary>
      public object Current { get { return t._rows[idx]; } }
    }

    /// <summary>
    /// Reads the live array, so it reports 185 both before and after Init; a count of 185 does not
    /// mean the rows have been filled.
    /// </summary>
    public int Length { get { return _rows.Length; } }
    /// <summary>
    /// Plain array access with no bounds handling of its own: positions 0 through Length - 1 return
    /// a row, and anything else throws IndexOutOfRangeException. Position n returns the row whose
    /// index value is n, for example this[33] returns the Bounce65 row.
    /// </summary>
    public Audio this[int idx] { get { return _rows[idx]; } }
    /// <summary>
    /// Looks up a row by its id and returns null when nothing matches, so callers must null-check
    /// the result, unlike the int indexer, which throws on a bad position.
    /// </summary>
    public Audio this[string id] { get { 
        // Linear scan from position 0. The cost grows with how late the id sits in the list:
        // "UI_Positive1" is found on the first comparison, and "OutOfBounces", the last row, needs
        // all 185.
        for (int i = 0; i < _rows.Length; i++) {
          // String == compares ordinally and is case-sensitive, so "bounce1" does not find
          // "Bounce1". The scan stops at the first match, so if two rows ever shared an id, the
          // earlier position would always win. Before Init, _rows[i] is null and reading .id
          // throws.
          if (_rows[i].id == id) return _rows[i];
        }
        // Returned only after every position has been compared without a match.
        return null;
      } 
    }

    /// <summary>
    /// Hands out the sheet's own array, not a copy. Writing into the returned array changes what
    /// the indexers, the enumerator, Random and the named properties return, until the next Init
    /// replaces the array.
    /// </summary>
    public Audio[] ToArray() { return _rows; }
    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes its upper bound, so the position is
    /// drawn from 0 through Length - 1, which is 0 to 184 here, and every row has the same chance.
    /// The full namespace is written out because inside this class the bare name Random refers to
    /// this method, and the imported System namespace also defines a Random type.
    /// </summary>
    public Audio Random() { return _rows[UnityEngine.Random.Range(0, _rows.Length)]; }

    /// <summary>Positive 1 </summary>
    public Audio UI_Positive1 { get { return _rows[0]; } }
    /// <summary>Negative 1 </summary>
    public Audio UI_Negative1 { get { return _rows[1]; } }
    /// <summary>Buttonfail 1 </summary>
    public Audio UI_ButtonFail1 { get { return _rows[2]; } }
    /// <summary>Unlock 1 </summary>
    public Audio UI_Unlock1 { get { return _rows[3]; } }
    /// <summary>Bounce 1 </summary>
    public Audio Bounce1 { get { return _rows[4]; } }
    /// <summary>Bounce 2 </summary>
    public Audio Bounce2 { get { return _rows[5]; } }
    /// <summary>Bounce 3 </summary>
    public Audio Bounce3 { get { return _rows[6]; } }
    /// <summary>Bounce 4 </summary>
    public Audio Bounce4 { get { return _rows[7]; } }
    /// <summary>Bounce 5 </summary>
    public Audio Bounce5 { get { return _rows[8]; } }
    /// <summary>Bounce 6 </summary>
    public Audio Bounce6 { get { return _rows[9]; } }
    /// <summary>Bounce 7 </summary>
    public Audio Bounce7 { get { return _rows[10]; } }
    /// <summary>Bounce 8 </summary>
    public Audio Bounce8 { get { return _rows[11]; } }
    /// <summary>Bounce 9 </summary>
    public Audio Bounce9 { get { return _rows[12]; } }
    /// <summary>Bounce 10 </summary>
    public Audio Bounce10 { get { return _rows[13]; } }
    /// <summary>Bounce 11 </summary>
    public Audio Bounce11 { get { return _rows[14]; } }
    /// <summary>Bounce 12 </summary>
    public Audio Bounce12 { get { return _rows[15]; } }
    /// <summary>Bounce 13 </summary>
    public Audio Bounce13 { get { return _rows[16]; } }
    /// <summary>Bounce 14 </summary>
    public Audio Bounce14 { get { return _rows[17]; } }
    /// <summary>Bounce 15 </summary>
    public Audio Bounce15 { get { return _rows[18]; } }
    /// <summary>Bounce 16 </summary>
    public Audio Bounce16 { get { return _rows[19]; } }
    /// <summary>Bounce 17 </summary>
    public Audio Bounce17 { get { return _rows[20]; } }
    /// <summary>Bounce 18 </summary>
    public Audio Bounce18 { get { return _rows[21]; } }
    /// <summary>Bounce 19 </summary>
    public Audio Bounce19 { get { return _rows[22]; } }
    /// <summary>Bounce 20 </summary>
    public Audio Bounce20 { get { return _rows[23]; } }
    /// <summary>Bounce 21 </summary>
    public Audio Bounce21 { get { return _rows[24]; } }
    /// <summary>Bounce 22 </summary>
    public Audio Bounce22 { get { return _rows[25]; } }
    /// <summary>Bounce 23 </summary>
    public Audio Bounce23 { get { return _rows[26]; } }
    /// <summary>Bounce 24 </summary>
    public Audio Bounce24 { get { return _rows[27]; } }
    /// <summary>Bounce 25 </summary>
    public Audio Bounce25 { get { return _rows[28]; } }
    /// <summary>Bounce 26 </summary>
    public Audio Bounce26 { get { return _rows[29]; } }
    /// <summary>Bounce 27 </summary>
    public Audio Bounce27 { get { return _rows[30]; } }
    /// <summary>Bounce 28 </summary>
    public Audio Bounce28 { get { return _rows[31]; } }
    /// <summary>Bounce 29 </summary>
    public Audio Bounce29 { get { return _rows[32]; } }
    /// <summary>Bounce 65 </summary>
    public Audio Bounce65 { get { return _rows[33]; } }
    /// <summary>Bounce 66 </summary>
    public Audio Bounce66 { get { return _rows[34]; } }
    /// <summary>Bounce 67 </summary>
    public Audio Bounce67 { get { return _rows[35]; } }
    /// <summary>Bounce 68 </summary>
    public Audio Bounce68 { get { return _rows[36]; } }
    /// <summary>Bounce 69 </summary>
    public Audio Bounce69 { get { return _rows[37]; } }
    /// <summary>Bounce 70 </summary>
    public Audio Bounce70 { get { return _rows[38]; } }
    /// <summary>Bounce 71 </summary>
    public Audio Bounce71 { get { return _rows[39]; } }
    /// <summary>Bounce 72 </summary>
    public Audio Bounce72 { get { return _rows[40]; } }
    /// <summary>Bounce 76 </summary>
    public Audio Bounce76 { get { return _rows[41]; } }
    /// <summary>Bounce 77 </summary>
    public Audio Bounce77 { get { return _rows[42]; } }
    /// <summary>Bounce 78 </summary>
    public Audio Bounce78 { get { return _rows[43]; } }
    /// <summary>Bounce 79 </summary>
    public Audio Bounce79 { get { return _rows[44]; } }
    /// <summary>Bounce 80 </summary>
    public Audio Bounce80 { get { return _rows[45]; } }
    /// <summary>Bounce 81 </summary>
    public Audio Bounce81 { get { return _rows[46]; } }
    /// <summary>Bounce 82 </summary>
    public Audio Bounce82 { get { return _rows[47]; } }
    /// <summary>Bounce 83 </summary>
    public Audio Bounce83 { get { return _rows[48]; } }
    /// <summary>Bounce 84 </summary>
    public Audio Bounce84 { get { return _rows[49]; } }
    /// <summary>Bounce 85 </summary>
    public Audio Bounce85 { get { return _rows[50]; } }
    /// <summary>Bounce 86 </summary>
    public Audio Bounce86 { get { return _rows[51]; } }
    /// <summary>Bounce 87 </summary>
    public Audio Bounce87 { get { return _rows[52]; } }
    /// <summary>Bounce 88 </summary>
    public Audio Bounce88 { get { return _rows[53]; } }
    /// <summary>Bounce 89 </summary>
    public Audio Bounce89 { get { return _rows[54]; } }
    /// <summary>Bounce 90 </summary>
    public Audio Bounce90 { get { return _rows[55]; } }
    /// <summary>Bounce 91 </summary>
    public Audio Bounce91 { get { return _rows[56]; } }
    /// <summary>Bounce 92 </summary>
    public Audio Bounce92 { get { return _rows[57]; } }
    /// <summary>Bounce 93 </summary>
    public Audio Bounce93 { get { return _rows[58]; } }
    /// <summary>Bounce 94 </summary>
    public Audio Bounce94 { get { return _rows[59]; } }
    /// <summary>Bounce 95 </summary>
    public Audio Bounce95 { get { return _rows[60]; } }
    /// <summary>Bounce 96 </summary>
    public Audio Bounce96 { get { return _rows[61]; } }
    /// <summary>Bounce 97 </summary>
    public Audio Bounce97 { get { return _rows[62]; } }
    /// <summary>Bounce 98 </summary>
    public Audio Bounce98 { get { return _rows[63]; } }
    /// <summary>Bounce 99 </summary>
    public Audio Bounce99 { get { return _rows[64]; } }
    /// <summary>Bounce 100 </summary>
    public Audio Bounce100 { get { return _rows[65]; } }
    /// <summary>Bounce 107 </summary>
    public Audio Bounce107 { get { return _rows[66]; } }
    /// <summary>Bounce 108 </summary>
    public Audio Bounce108 { get { return _rows[67]; } }
    /// <summary>Bounce 109 </summary>
    public Audio Bounce109 { get { return _rows[68]; } }
    /// <summary>Bounce 110 </summary>
    public Audio Bounce110 { get { return _rows[69]; } }
    /// <summary>Bounce 111 </summary>
    public Audio Bounce111 { get { return _rows[70]; } }
    /// <summary>Bounce 112 </summary>
    public Audio Bounce112 { get { return _rows[71]; } }
    /// <summary>Bounce 113 </summary>
    public Audio Bounce113 { get { return _rows[72]; } }
    /// <summary>Bounce 114 </summary>
    public Audio Bounce114 { get { return _rows[73]; } }
    /// <summary>Bounce 115 </summary>
    public Audio Bounce115 { get { return _rows[74]; } }
    /// <summary>Bounce 116 </summary>
    public Audio Bounce116 { get { return _rows[75]; } }
    /// <summary>Bounce 117 </summary>
    public Audio Bounce117 { get { return _rows[76]; } }
    /// <summary>Bounce 118 </summary>
    public Audio Bounce118 { get { return _rows[77]; } }
    /// <summary>Bounce 119 </summary>
    public Audio Bounce119 { get { return _rows[78]; } }
    /// <summary>Bounce 120 </summary>
    public Audio Bounce120 { get { return _rows[79]; } }
    /// <summary>Bounce 121 </summary>
    public Audio Bounce121 { get { return _rows[80]; } }
    /// <summary>Bounce 122 </summary>
    public Audio Bounce122 { get { return _rows[81]; } }
    /// <summary>Bounce 123 </summary>
    public Audio Bounce123 { get { return _rows[82]; } }
    /// <summary>Bounce 124 </summary>
    public Audio Bounce124 { get { return _rows[83]; } }
    /// <summary>Bounce 125 </summary>
    public Audio Bounce125 { get { return _rows[84]; } }
    /// <summary>Bounce 126 </summary>
    public Audio Bounce126 { get { return _rows[85]; } }
    /// <summary>Bounce 127 </summary>
    public Audio Bounce127 { get { return _rows[86]; } }
    /// <summary>Bounce 128 </summary>
    public Audio Bounce128 { get { return _rows[87]; } }
    /// <summary>Bounce 129 </summary>
    public Audio Bounce129 { get { return _rows[88]; } }
    /// <summary>Bounce 130 </summary>
    public Audio Bounce130 { get { return _rows[89]; } }
    /// <summary>Bounce 131 </summary>
    public Audio Bounce131 { get { return _rows[90]; } }
    /// <summary>Bounce 132 </summary>
    public Audio Bounce132 { get { return _rows[91]; } }
    /// <summary>Bounce 133 </summary>
    public Audio Bounce133 { get { return _rows[92]; } }
    /// <summary>Bounce 134 </summary>
    public Audio Bounce134 { get { return _rows[93]; } }
    /// <summary>Bounce 135 </summary>
    public Audio Bounce135 { get { return _rows[94]; } }
    /// <summary>Bounce 136 </summary>
    public Audio Bounce136 { get { return _rows[95]; } }
    /// <summary>Bounce 137 </summary>
    public Audio Bounce137 { get { return _rows[96]; } }
    /// <summary>Bounce 138 </summary>
    public Audio Bounce138 { get { return _rows[97]; } }
    /// <summary>Bounce 139 </summary>
    public Audio Bounce139 { get { return _rows[98]; } }
    /// <summary>Bounce 140 </summary>
    public Audio Bounce140 { get { return _rows[99]; } }
    /// <summary>Bounce 141 </summary>
    public Audio Bounce141 { get { return _rows[100]; } }
    /// <summary>Bounce 142 </summary>
    public Audio Bounce142 { get { return _rows[101]; } }
    /// <summary>Bounce 143 </summary>
    public Audio Bounce143 { get { return _rows[102]; } }
    /// <summary>Bounce 144 </summary>
    public Audio Bounce144 { get { return _rows[103]; } }
    /// <summary>Bounce 145 </summary>
    public Audio Bounce145 { get { return _rows[104]; } }
    /// <summary>Bounce 146 </summary>
    public Audio Bounce146 { get { return _rows[105]; } }
    /// <summary>Bounce 147 </summary>
    public Audio Bounce147 { get { return _rows[106]; } }
    /// <summary>Bounce 148 </summary>
    public Audio Bounce148 { get { return _rows[107]; } }
    /// <summary>Bounce 149 </summary>
    public Audio Bounce149 { get { return _rows[108]; } }
    /// <summary>Bouncy 1 </summary>
    public Audio Bouncy1 { get { return _rows[109]; } }
    /// <summary>Bouncy 2 </summary>
    public Audio Bouncy2 { get { return _rows[110]; } }
    /// <summary>Bouncy 3 </summary>
    public Audio Bouncy3 { get { return _rows[111]; } }
    /// <summary>Bouncy 4 </summary>
    public Audio Bouncy4 { get { return _rows[112]; } }
    /// <summary>Bouncy 5 </summary>
    public Audio Bouncy5 { get { return _rows[113]; } }
    /// <summary>Bouncy 6 </summary>
    public Audio Bouncy6 { get { return _rows[114]; } }
    /// <summary>Bouncy 7 </summary>
    public Audio Bouncy7 { get { return _rows[115]; } }
    /// <summary>Bouncy 8 </summary>
    public Audio Bouncy8 { get { return _rows[116]; } }
    /// <summary>Bouncy 9 </summary>
    public Audio Bouncy9 { get { return _rows[117]; } }
    /// <summary>Bouncy 10 </summary>
    public Audio Bouncy10 { get { return _rows[118]; } }
    /// <summary>Bouncy 11 </summary>
    public Audio Bouncy11 { get { return _rows[119]; } }
    /// <summary>Bouncy 12 </summary>
    public Audio Bouncy12 { get { return _rows[120]; } }
    /// <summary>Bouncy 13 </summary>
    public Audio Bouncy13 { get { return _rows[121]; } }
    /// <summary>Bouncy 14 </summary>
    public Audio Bouncy14 { get { return _rows[122]; } }
    /// <summary>Bouncy 15 </summary>
    public Audio Bouncy15 { get { return _rows[123]; } }
    /// <summary>Bouncy 16 </summary>
    public Audio Bouncy16 { get { return _rows[124]; } }
    /// <summary>Bouncy 17 </summary>
    public Audio Bouncy17 { get { return _rows[125]; } }
    /// <summary>Bouncy 18 </summary>
    public Audio Bouncy18 { get { return _rows[126]; } }
    /// <summary>Bouncy 19 </summary>
    public Audio Bouncy19 { get { return _rows[127]; } }
    /// <summary>Bouncy 20 </summary>
    public Audio Bouncy20 { get { return _rows[128]; } }
    /// <summary>Bouncy 21 </summary>
    public Audio Bouncy21 { get { return _rows[129]; } }
    /// <summary>Bouncy 22 </summary>
    public Audio Bouncy22 { get { return _rows[130]; } }
    /// <summary>Bouncy 23 </summary>
    public Audio Bouncy23 { get { return _rows[131]; } }
    /// <summary>Bouncy 24 </summary>
    public Audio Bouncy24 { get { return _rows[132]; } }
    /// <summary>Bouncy 25 </summary>
    public Audio Bouncy25 { get { return _rows[133]; } }
    /// <summary>Bouncy 26 </summary>
    public Audio Bouncy26 { get { return _rows[134]; } }
    /// <summary>Bouncy 27 </summary>
    public Audio Bouncy27 { get { return _rows[135]; } }
    /// <summary>Bouncy 28 </summary>
    public Audio Bouncy28 { get { return _rows[136]; } }
    /// <summary>Bouncy 29 </summary>
    public Audio Bouncy29 { get { return _rows[137]; } }
    /// <summary>Bouncy 30 </summary>
    public Audio Bouncy30 { get { return _rows[138]; } }
    /// <summary>Bouncy 31 </summary>
    public Audio Bouncy31 { get { return _rows[139]; } }
    /// <summary>Bouncy 32 </summary>
    public Audio Bouncy32 { get { return _rows[140]; } }
    /// <summary>Bouncy 33 </summary>
    public Audio Bouncy33 { get { return _rows[141]; } }
    /// <summary>Bouncy 34 </summary>
    public Audio Bouncy34 { get { return _rows[142]; } }
    /// <summary>Bouncy 35 </summary>
    public Audio Bouncy35 { get { return _rows[143]; } }
    /// <summary>Smashy 1 </summary>
    public Audio Smashy1 { get { return _rows[144]; } }
    /// <summary>Smashy 2 </summary>
    public Audio Smashy2 { get { return _rows[145]; } }
    /// <summary>Smashy 3 </summary>
    public Audio Smashy3 { get { return _rows[146]; } }
    /// <summary>Smashy 4 </summary>
    public Audio Smashy4 { get { return _rows[147]; } }
    /// <summary>Smashy 5 </summary>
    public Audio Smashy5 { get { return _rows[148]; } }
    /// <summary>Smashy 6 </summary>
    public Audio Smashy6 { get { return _rows[149]; } }
    /// <summary>Smashy 7 </summary>
    public Audio Smashy7 { get { return _rows[150]; } }
    /// <summary>Smashy 8 </summary>
    public Audio Smashy8 { get { return _rows[151]; } }
    /// <summary>Smashy 9 </summary>
    public Audio Smashy9 { get { return _rows[152]; } }
    /// <summary>Smashy 10 </summary>
    public Audio Smashy10 { get { return _rows[153]; } }
    /// <summary>Smashy 11 </summary>
    public Audio Smashy11 { get { return _rows[154]; } }
    /// <summary>Smashy 12 </summary>
    public Audio Smashy12 { get { return _rows[155]; } }
    /// <summary>Smashy 13 </summary>
    public Audio Smashy13 { get { return _rows[156]; } }
    /// <summary>Smashy 14 </summary>
    public Audio Smashy14 { get { return _rows[157]; } }
    /// <summary>Smashy 15 </summary>
    public Audio Smashy15 { get { return _rows[158]; } }
    /// <summary>Smashy 16 </summary>
    public Audio Smashy16 { get { return _rows[159]; } }
    /// <summary>Smashy 17 </summary>
    public Audio Smashy17 { get { return _rows[160]; } }
    /// <summary>Smashy 18 </summary>
    public Audio Smashy18 { get { return _rows[161]; } }
    /// <summary>Smashy 19 </summary>
    public Audio Smashy19 { get { return _rows[162]; } }
    /// <summary>Smashy 20 </summary>
    public Audio Smashy20 { get { return _rows[163]; } }
    /// <summary>Smashy 21 </summary>
    public Audio Smashy21 { get { return _rows[164]; } }
    /// <summary>Smashy 22 </summary>
    public Audio Smashy22 { get { return _rows[165]; } }
    /// <summary>Smashy 23 </summary>
    public Audio Smashy23 { get { return _rows[166]; } }
    /// <summary>Smashy 24 </summary>
    public Audio Smashy24 { get { return _rows[167]; } }
    /// <summary>Smashy 25 </summary>
    public Audio Smashy25 { get { return _rows[168]; } }
    /// <summary>Smashy 26 </summary>
    public Audio Smashy26 { get { return _rows[169]; } }
    /// <summary>Smashy 27 </summary>
    public Audio Smashy27 { get { return _rows[170]; } }
    /// <summary>Smashy 28 </summary>
    public Audio Smashy28 { get { return _rows[171]; } }
    /// <summary>Smashy 29 </summary>
    public Audio Smashy29 { get { return _rows[172]; } }
    /// <summary>Smashy 30 </summary>
    public Audio Smashy30 { get { return _rows[173]; } }
    /// <summary>Smashy 31 </summary>
    public Audio Smashy31 { get { return _rows[174]; } }
    /// <summary>Smashy 32 </summary>
    public Audio Smashy32 { get { return _rows[175]; } }
    /// <summary>Smashy 33 </summary>
    public Audio Smashy33 { get { return _rows[176]; } }
    /// <summary>Smashy 34 </summary>
    public Audio Smashy34 { get { return _rows[177]; } }
    /// <summary>Smashy 35 </summary>
    public Audio Smashy35 { get { return _rows[178]; } }
    /// <summary>Death 1 </summary>
    public Audio Death1 { get { return _rows[179]; } }
    /// <summary>Pickup 1 </summary>
    public Audio Pickup1 { get { return _rows[180]; } }
    /// <summary>Checkpoint 1 </summary>
    public Audio Checkpoint1 { get { return _rows[181]; } }
    /// <summary>Finish line 1 </summary>
    public Audio Finishline1 { get { return _rows[182]; } }
    /// <summary>Game start 1 </summary>
    public Audio GameStart1 { get { return _rows[183]; } }
    /// <summary>Out Of Bounces </summary>
    public Audio OutOfBounces { get { return _rows[184]; } }
  }
  
}
