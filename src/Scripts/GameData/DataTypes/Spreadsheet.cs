/// THIS IS A GENERATED CLASS GENERATED AT 16:47 12/10/2016

using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace DataTypes
{

	#region SetLevels sheet type
	
	/// <summary>
	/// Read-only table of the level rows listed in Init, reachable by position, by id, by named
	/// property or by enumeration. Nothing here calls Init, so the owner must call it once before
	/// any lookup.
	/// </summary>
	public class SheetSetLevels : IEnumerable
	{
		public DateTime	updated = new DateTime(2016,10,12, 0, 47, 0);
		/// <summary>
		/// One "type name" entry per column, in the same order as the SetLevels constructor
		/// arguments.
		/// </summary>
		public string[] labels = new string[] { "string id", "string prefabName" };
		/// <summary>
		/// Until Init runs this holds 120 null slots. Length already reports 120, but the id
		/// lookup, Random and the named properties return null or throw on those slots.
		/// </summary>
		private SetLevels[] _rows = new SetLevels[120];

		/// <summary>
		/// Row order is load-bearing: each named property below reads a fixed slot, with
		/// spreadsheet row N at _rows[N-2] (row 1 is the header). For example, row 23 "Checkpoint"
		/// is _rows[21]. Inserting, removing or reordering a row here shifts every later property
		/// onto the wrong level. Calling Init again swaps in a new array, so an earlier ToArray
		/// result keeps the old rows.
		/// </summary>
		public void Init()
			{
			// Set Levels
			_rows = new SetLevels[]{
				// Row 2
				// Bounce101	Bounce101
				new SetLevels( "Bounce101", "Bounce101" ),
				// Row 3
				// Learn To Bounce	LearnToBounce
				new SetLevels( "Learn To Bounce", "LearnToBounce" ),
				// Row 4
				// Humble Beginnings	HumbleBeginnings
				new SetLevels( "Humble Beginnings", "HumbleBeginnings" ),
				// Row 5
				// Whats That	WhatsThat
				new SetLevels( "Whats That", "WhatsThat" ),
				// Row 6
				// Whats This	WhatsThis
				new SetLevels( "Whats This", "WhatsThis" ),
				// Row 7
				// AboutTime	AboutTime
				new SetLevels( "AboutTime", "AboutTime" ),
				// Row 8
				// PurpleMonkey	PurpleMonkey
				new SetLevels( "PurpleMonkey", "PurpleMonkey" ),
				// Row 9
				// Obstacle Course	ObstacleCourse
				new SetLevels( "Obstacle Course", "ObstacleCourse" ),
				// Row 10
				// FullMetalJacket	FullMetalJacket
				new SetLevels( "FullMetalJacket", "FullMetalJacket" ),
				// Row 11
				// Spinny	Spinny
				new SetLevels( "Spinny", "Spinny" ),
				// Row 12
				// Double Rotation	DoubleRotation
				new SetLevels( "Double Rotation", "DoubleRotation" ),
				// Row 13
				// Up And Over	UpAndOver
				new SetLevels( "Up And Over", "UpAndOver" ),
				// Row 14
				// Escalator	Escalator
				new SetLevels( "Escalator", "Escalator" ),
				// Row 15
				// TheShining	TheShining
				new SetLevels( "TheShining", "TheShining" ),
				// Row 16
				// Rebound	Rebound
				new SetLevels( "Rebound", "Rebound" ),
				// Row 17
				// TwoPaths	TwoPaths
				new SetLevels( "TwoPaths", "TwoPaths" ),
				// Row 18
				// End Of The Beginning	EndOfTheBeginning
				new SetLevels( "End Of The Beginning", "EndOfTheBeginning" ),
				// Row 19
				// Paths Of Glory	PathsOfGlory
				new SetLevels( "Paths Of Glory", "PathsOfGlory" ),
				// Row 20
				// Yellow	Yellow
				new SetLevels( "Yellow", "Yellow" ),
				// Row 21
				// Pipes	Pipes
				new SetLevels( "Pipes", "Pipes" ),
				// Row 22
				// Knife Fight	KnifeFight
				new SetLevels( "Knife Fight", "KnifeFight" ),
				// Row 23
				// Checkpoint	CheckpointIntro
				new SetLevels( "Checkpoint", "CheckpointIntro" ),
				// Row 24
				// Ramping Up	RampingUp
				new SetLevels( "Ramping Up", "RampingUp" ),
				// Row 25
				// To The Basement	ToTheBasement
				new SetLevels( "To The Basement", "ToTheBasement" ),
				// Row 26
				// Break Through	BreakThrough
				new SetLevels( "Break Through", "BreakThrough" ),
				// Row 27
				// Orange	Orange
				new SetLevels( "Orange", "Orange" ),
				// Row 28
				// Knocked Back	KnockedBack
				new SetLevels( "Knocked Back", "KnockedBack" ),
				// Row 29
				// Bounce Smash Bounce	BounceSmashBounce
				new SetLevels( "Bounce Smash Bounce", "BounceSmashBounce" ),
				// Row 30
				// Smash n Bounce	SmashnBounce
				new SetLevels( "Smash n Bounce", "SmashnBounce" ),
				// Row 31
				// Oh Boy	OhBoy
				new SetLevels( "Oh Boy", "OhBoy" ),
				// Row 32
				// Whispers	Whispers
				new SetLevels( "Whispers", "Whispers" ),
				// Row 33
				// Mondo	Mondo
				new SetLevels( "Mondo", "Mondo" ),
				// Row 34
				// Clampation	Clampation
				new SetLevels( "Clampation", "Clampation" ),
				// Row 35
				// Time Of Day	TimeOfDay
				new SetLevels( "Time Of Day", "TimeOfDay" ),
				// Row 36
				// Tick Tock	TickTock
				new SetLevels( "Tick Tock", "TickTock" ),
				// Row 37
				// Long Long Long	LongLongLong
				new SetLevels( "Long Long Long", "LongLongLong" ),
				// Row 38
				// Tubular	Tubular
				new SetLevels( "Tubular", "Tubular" ),
				// Row 39
				// Slopes	Slopes
				new SetLevels( "Slopes", "Slopes" ),
				// Row 40
				// Hills	Hills
				new SetLevels( "Hills", "Hills" ),
				// Row 41
				// Airvents	Airvents
				new SetLevels( "Airvents", "Airvents" ),
				// Row 42
				// Ziggy What	ZiggyWhat
				new SetLevels( "Ziggy What", "ZiggyWhat" ),
				// Row 43
				// Demolition	Demolition
				new SetLevels( "Demolition", "Demolition" ),
				// Row 44
				// Mines	TheMines
				new SetLevels( "Mines", "TheMines" ),
				// Row 45
				// Way Cool	WayCool
				new SetLevels( "Way Cool", "WayCool" ),
				// Row 46
				// UE	UE
				new SetLevels( "UE", "UE" ),
				// Row 47
				// Awesome	Awesome
				new SetLevels( "Awesome", "Awesome" ),
				// Row 48
				// The Depths	TheDepths
				new SetLevels( "The Depths", "TheDepths" ),
				// Row 49
				// Death Spiral	DeathSpiral
				new SetLevels( "Death Spiral", "DeathSpiral" ),
				// Row 50
				// Trapdoor	Trapdoor
				new SetLevels( "Trapdoor", "Trapdoor" ),
				// Row 51
				// Sandwich Press	SandwichPress
				new SetLevels( "Sandwich Press", "SandwichPress" ),
				// Row 52
				// Ripples	Ripples
				new SetLevels( "Ripples", "Ripples" ),
				// Row 53
				// Steady	Steady
				new SetLevels( "Steady", "Steady" ),
				// Row 54
				// Ropeadope	Ropeadope
				new SetLevels( "Ropeadope", "Ropeadope" ),
				// Row 55
				// Snake II	Snake2
				new SetLevels( "Snake II", "Snake2" ),
				// Row 56
				// Wingdings	Wingdings
				new SetLevels( "Wingdings", "Wingdings" ),
				// Row 57
				// Bounce Back	BounceBack
				new SetLevels( "Bounce Back", "BounceBack" ),
				// Row 58
				// Gnarly	Gnarly
				new SetLevels( "Gnarly", "Gnarly" ),
				// Row 59
				// Double Drop	DoubleDrop
				new SetLevels( "Double Drop", "DoubleDrop" ),
				// Row 60
				// Bouncy Park	BouncyPark
				new SetLevels( "Bouncy Park", "BouncyPark" ),
				// Row 61
				// Moving Tunnel	MovingTunnel
				new SetLevels( "Moving Tunnel", "MovingTunnel" ),
				// Row 62
				// Bounce Through	BounceThrough
				new SetLevels( "Bounce Through", "BounceThrough" ),
				// Row 63
				// Break Out	Breakout
				new SetLevels( "Break Out", "Breakout" ),
				// Row 64
				// Jaws	Jaws
				new SetLevels( "Jaws", "Jaws" ),
				// Row 65
				// Ragequit	Ragequit
				new SetLevels( "Ragequit", "Ragequit" ),
				// Row 66
				// Double Down	DoubleDown
				new SetLevels( "Double Down", "DoubleDown" ),
				// Row 67
				// Plateau	Plateau
				new SetLevels( "Plateau", "Plateau" ),
				// Row 68
				// Trumpet	Trumpet
				new SetLevels( "Trumpet", "Trumpet" ),
				// Row 69
				// Bouncy	Bouncy
				new SetLevels( "Bouncy", "Bouncy" ),
				// Row 70
				// Speed Bumps	SpeedBumps
				new SetLevels( "Speed Bumps", "SpeedBumps" ),
				// Row 71
				// Stairs to the Chute	StairsToTheChute
				new SetLevels( "Stairs to the Chute", "StairsToTheChute" ),
				// Row 72
				// Crushed	Crushed
				new SetLevels( "Crushed", "Crushed" ),
				// Row 73
				// Nooks	Nooks
				new SetLevels( "Nooks", "Nooks" ),
				// Row 74
				// Short n Sweet	ShortnSweet
				new SetLevels( "Short n Sweet", "ShortnSweet" ),
				// Row 75
				// Over The Edge	OverTheEdge
				new SetLevels( "Over The Edge", "OverTheEdge" ),
				// Row 76
				// Bouncy Climb	BouncyClimb
				new SetLevels( "Bouncy Climb", "BouncyClimb" ),
				// Row 77
				// Playground	Playground
				new SetLevels( "Playground", "Playground" ),
				// Row 78
				// Walk The Line	WalkTheLine
				new SetLevels( "Walk The Line", "WalkTheLine" ),
				// Row 79
				// Cave	Cave
				new SetLevels( "Cave", "Cave" ),
				// Row 80
				// The Gauntlet II	TheGauntletII
				new SetLevels( "The Gauntlet II", "TheGauntletII" ),
				// Row 81
				// SlipperyDip	SlipperyDip
				new SetLevels( "SlipperyDip", "SlipperyDip" ),
				// Row 82
				// Smashy	Smashy
				new SetLevels( "Smashy", "Smashy" ),
				// Row 83
				// TunnelFun	TunnelFun
				new SetLevels( "TunnelFun", "TunnelFun" ),
				// Row 84
				// Space Mountain	SpaceMountain
				new SetLevels( "Space Mountain", "SpaceMountain" ),
				// Row 85
				// Endurance Test	EnduranceTest
				new SetLevels( "Endurance Test", "EnduranceTest" ),
				// Row 86
				// Lootin	Lootin
				new SetLevels( "Lootin", "Lootin" ),
				// Row 87
				// Themes	Themes
				new SetLevels( "Themes", "Themes" ),
				// Row 88
				// Gate	Gate
				new SetLevels( "Gate", "Gate" ),
				// Row 89
				// The Summit	TheSummit
				new SetLevels( "The Summit", "TheSummit" ),
				// Row 90
				// Fired Along	FiredAlong
				new SetLevels( "Fired Along", "FiredAlong" ),
				// Row 91
				// Fatality	Fatality
				new SetLevels( "Fatality", "Fatality" ),
				// Row 92
				// The Upside Down	TheUpsideDown
				new SetLevels( "The Upside Down", "TheUpsideDown" ),
				// Row 93
				// Unidentified Object	UnidentifiedObject
				new SetLevels( "Unidentified Object", "UnidentifiedObject" ),
				// Row 94
				// Parking Lot	ParkingLot
				new SetLevels( "Parking Lot", "ParkingLot" ),
				// Row 95
				// No Thanks	NoThanks
				new SetLevels( "No Thanks", "NoThanks" ),
				// Row 96
				// Death Star	DeathStar
				new SetLevels( "Death Star", "DeathStar" ),
				// Row 97
				// Straight Road	StraightRoad
				new SetLevels( "Straight Road", "StraightRoad" ),
				// Row 98
				// Wind Farm	WindFarm
				new SetLevels( "Wind Farm", "WindFarm" ),
				// Row 99
				// Corridor	Corridor
				new SetLevels( "Corridor", "Corridor" ),
				// Row 100
				// Geometry	Geometry
				new SetLevels( "Geometry", "Geometry" ),
				// Row 101
				// S-turn	S-turn
				new SetLevels( "S-turn", "S-turn" ),
				// Row 102
				// Break Stuff	BreakStuff
				new SetLevels( "Break Stuff", "BreakStuff" ),
				// Row 103
				// Barrier	Barrier
				new SetLevels( "Barrier", "Barrier" ),
				// Row 104
				// Of Space And Time	OfSpaceAndTime
				new SetLevels( "Of Space And Time", "OfSpaceAndTime" ),
				// Row 105
				// Drainpipe	Drainpipe
				new SetLevels( "Drainpipe", "Drainpipe" ),
				// Row 106
				// Dense	Dense
				new SetLevels( "Dense", "Dense" ),
				// Row 107
				// Guilty	Guilty
				new SetLevels( "Guilty", "Guilty" ),
				// Row 108
				// No Dice	NoDice
				new SetLevels( "No Dice", "NoDice" ),
				// Row 109
				// Matches	Matches
				new SetLevels( "Matches", "Matches" ),
				// Row 110
				// Rickety	Rickety
				new SetLevels( "Rickety", "Rickety" ),
				// Row 111
				// Diving For Diamonds	DivingForDiamonds
				new SetLevels( "Diving For Diamonds", "DivingForDiamonds" ),
				// Row 112
				// Cliff	Cliff
				new SetLevels( "Cliff", "Cliff" ),
				// Row 113
				// Laboratory	Laboratory
				new SetLevels( "Laboratory", "Laboratory" ),
				// Row 114
				// Intestines	Intestines
				new SetLevels( "Intestines", "Intestines" ),
				// Row 115
				// STS	STS
				new SetLevels( "STS", "STS" ),
				// Row 116
				// The Decent	TheDecent
				new SetLevels( "The Decent", "TheDecent" ),
				// Row 117
				// Steps	Steps
				new SetLevels( "Steps", "Steps" ),
				// Row 118
				// Endeavour	Endeavour
				new SetLevels( "Endeavour", "Endeavour" ),
				// Row 119
				// Lord Sandwich	LordSandwich
				new SetLevels( "Lord Sandwich", "LordSandwich" ),
				// Row 120
				// Periscope	Periscope
				new SetLevels( "Periscope", "Periscope" ),
				// Row 121
				// Endure And Survive	EndureAndSurvive
				new SetLevels( "Endure And Survive", "EndureAndSurvive" ),
				};
			}
	 
		#region Enummarator
		/// <summary>
		/// Each call returns a fresh enumerator positioned before the first row, so nested or
		/// repeated foreach loops do not share a cursor.
		/// </summary>
		public IEnumerator GetEnumerator()
			{ return new SheetEnumerator(this); }
		#endregion

		#region Accessors
		/// <summary>
		/// Reflects whichever array is current: 120 from the pre-sized nulls before Init, then the
		/// row count that Init builds.
		/// </summary>
		public int Length
			{ get { return _rows.Length; } }

		/// <summary>
		/// No range check of its own. An index outside 0..Length-1 throws IndexOutOfRangeException.
		/// </summary>
		public SetLevels this[int idx]
			{ get { return _rows[idx]; } }

		/// <summary>
		/// Looks up the display id in the first column, such as "Learn To Bounce", not the prefab
		/// name "LearnToBounce" and not the property name. "SmashNBounce" and "Sturn" match
		/// nothing; their ids are "Smash n Bounce" and "S-turn".
		/// </summary>
		public SetLevels this[string id]
			{
			get {
				// Linear scan with ordinal, case-sensitive string equality, so the first row whose
				// id matches wins. A null slot, as before Init, throws here instead of being
				// skipped.
				for( int r=0; r<_rows.Length; ++r )
					{ if( _rows[r].id == id )
						return _rows[r]; }
				// A missing id gives null rather than an exception, so callers must check the
				// result.
				return(null);
				}
			}

		/// <summary>
		/// Returns the backing array itself, not a copy. Writing an element through it changes what
		/// every accessor and enumerator sees.
		/// </summary>
		public SetLevels[] ToArray()
			{ return(_rows); }

		/// <summary>
		/// UnityEngine.Random.Range(int, int) excludes its upper bound, so the index is
		/// 0..Length-1. With 120 rows, every row can be picked, and index 120 never is.
		/// </summary>
		public SetLevels Random()
			{ return(_rows[UnityEngine.Random.Range(0, _rows.Length)]); }

		// Row 2
		// Bounce101	Bounce101
		public SetLevels Bounce101
			{ get { return(_rows[0]); } }
		// Row 3
		// Learn To Bounce	LearnToBounce
		public SetLevels LearnToBounce
			{ get { return(_rows[1]); } }
		// Row 4
		// Humble Beginnings	HumbleBeginnings
		public SetLevels HumbleBeginnings
			{ get { return(_rows[2]); } }
		// Row 5
		// Whats That	WhatsThat
		public SetLevels WhatsThat
			{ get { return(_rows[3]); } }
		// Row 6
		// Whats This	WhatsThis
		public SetLevels WhatsThis
			{ get { return(_rows[4]); } }
		// Row 7
		// AboutTime	AboutTime
		public SetLevels AboutTime
			{ get { return(_rows[5]); } }
		// Row 8
		// PurpleMonkey	PurpleMonkey
		public SetLevels PurpleMonkey
			{ get { return(_rows[6]); } }
		// Row 9
		// Obstacle Course	ObstacleCourse
		public SetLevels ObstacleCourse
			{ get { return(_rows[7]); } }
		// Row 10
		// FullMetalJacket	FullMetalJacket
		public SetLevels FullMetalJacket
			{ get { return(_rows[8]); } }
		// Row 11
		// Spinny	Spinny
		public SetLevels Spinny
			{ get { return(_rows[9]); } }
		// Row 12
		// Double Rotation	DoubleRotation
		public SetLevels DoubleRotation
			{ get { return(_rows[10]); } }
		// Row 13
		// Up And Over	UpAndOver
		public SetLevels UpAndOver
			{ get { return(_rows[11]); } }
		// Row 14
		// Escalator	Escalator
		public SetLevels Escalator
			{ get { return(_rows[12]); } }
		// Row 15
		// TheShining	TheShining
		public SetLevels TheShining
			{ get { return(_rows[13]); } }
		// Row 16
		// Rebound	Rebound
		public SetLevels Rebound
			{ get { return(_rows[14]); } }
		// Row 17
		// TwoPaths	TwoPaths
		public SetLevels TwoPaths
			{ get { return(_rows[15]); } }
		// Row 18
		// End Of The Beginning	EndOfTheBeginning
		public SetLevels EndOfTheBeginning
			{ get { return(_rows[16]); } }
		// Row 19
		// Paths Of Glory	PathsOfGlory
		public SetLevels PathsOfGlory
			{ get { return(_rows[17]); } }
		// Row 20
		// Yellow	Yellow
		public SetLevels Yellow
			{ get { return(_rows[18]); } }
		// Row 21
		// Pipes	Pipes
		public SetLevels Pipes
			{ get { return(_rows[19]); } }
		// Row 22
		// Knife Fight	KnifeFight
		public SetLevels KnifeFight
			{ get { return(_rows[20]); } }
		// Row 23
		// Checkpoint	CheckpointIntro
		public SetLevels Checkpoint
			{ get { return(_rows[21]); } }
		// Row 24
		// Ramping Up	RampingUp
		public SetLevels RampingUp
			{ get { return(_rows[22]); } }
		// Row 25
		// To The Basement	ToTheBasement
		public SetLevels ToTheBasement
			{ get { return(_rows[23]); } }
		// Row 26
		// Break Through	BreakThrough
		public SetLevels BreakThrough
			{ get { return(_rows[24]); } }
		// Row 27
		// Orange	Orange
		public SetLevels Orange
			{ get { return(_rows[25]); } }
		// Row 28
		// Knocked Back	KnockedBack
		public SetLevels KnockedBack
			{ get { return(_rows[26]); } }
		// Row 29
		// Bounce Smash Bounce	BounceSmashBounce
		public SetLevels BounceSmashBounce
			{ get { return(_rows[27]); } }
		// Row 30
		// Smash n Bounce	SmashnBounce
		public SetLevels SmashNBounce
			{ get { return(_rows[28]); } }
		// Row 31
		// Oh Boy	OhBoy
		public SetLevels OhBoy
			{ get { return(_rows[29]); } }
		// Row 32
		// Whispers	Whispers
		public SetLevels Whispers
			{ get { return(_rows[30]); } }
		// Row 33
		// Mondo	Mondo
		public SetLevels Mondo
			{ get { return(_rows[31]); } }
		// Row 34
		// Clampation	Clampation
		public SetLevels Clampation
			{ get { return(_rows[32]); } }
		// Row 35
		// Time Of Day	TimeOfDay
		public SetLevels TimeOfDay
			{ get { return(_rows[33]); } }
		// Row 36
		// Tick Tock	TickTock
		public SetLevels TickTock
			{ get { return(_rows[34]); } }
		// Row 37
		// Long Long Long	LongLongLong
		public SetLevels LongLongLong
			{ get { return(_rows[35]); } }
		// Row 38
		// Tubular	Tubular
		public SetLevels Tubular
			{ get { return(_rows[36]); } }
		// Row 39
		// Slopes	Slopes
		public SetLevels Slopes
			{ get { return(_rows[37]); } }
		// Row 40
		// Hills	Hills
		public SetLevels Hills
			{ get { return(_rows[38]); } }
		// Row 41
		// Airvents	Airvents
		public SetLevels Airvents
			{ get { return(_rows[39]); } }
		// Row 42
		// Ziggy What	ZiggyWhat
		public SetLevels ZiggyWhat
			{ get { return(_rows[40]); } }
		// Row 43
		// Demolition	Demolition
		public SetLevels Demolition
			{ get { return(_rows[41]); } }
		// Row 44
		// Mines	TheMines
		public SetLevels Mines
			{ get { return(_rows[42]); } }
		// Row 45
		// Way Cool	WayCool
		public SetLevels WayCool
			{ get { return(_rows[43]); } }
		// Row 46
		// UE	UE
		public SetLevels UE
			{ get { return(_rows[44]); } }
		// Row 47
		// Awesome	Awesome
		public SetLevels Awesome
			{ get { return(_rows[45]); } }
		// Row 48
		// The Depths	TheDepths
		public SetLevels TheDepths
			{ get { return(_rows[46]); } }
		// Row 49
		// Death Spiral	DeathSpiral
		public SetLevels DeathSpiral
			{ get { return(_rows[47]); } }
		// Row 50
		// Trapdoor	Trapdoor
		public SetLevels Trapdoor
			{ get { return(_rows[48]); } }
		// Row 51
		// Sandwich Press	SandwichPress
		public SetLevels SandwichPress
			{ get { return(_rows[49]); } }
		// Row 52
		// Ripples	Ripples
		public SetLevels Ripples
			{ get { return(_rows[50]); } }
		// Row 53
		// Steady	Steady
		public SetLevels Steady
			{ get { return(_rows[51]); } }
		// Row 54
		// Ropeadope	Ropeadope
		public SetLevels Ropeadope
			{ get { return(_rows[52]); } }
		// Row 55
		// Snake II	Snake2
		public SetLevels SnakeII
			{ get { return(_rows[53]); } }
		// Row 56
		// Wingdings	Wingdings
		public SetLevels Wingdings
			{ get { return(_rows[54]); } }
		// Row 57
		// Bounce Back	BounceBack
		public SetLevels BounceBack
			{ get { return(_rows[55]); } }
		// Row 58
		// Gnarly	Gnarly
		public SetLevels Gnarly
			{ get { return(_rows[56]); } }
		// Row 59
		// Double Drop	DoubleDrop
		public SetLevels DoubleDrop
			{ get { return(_rows[57]); } }
		// Row 60
		// Bouncy Park	BouncyPark
		public SetLevels BouncyPark
			{ get { return(_rows[58]); } }
		// Row 61
		// Moving Tunnel	MovingTunnel
		public SetLevels MovingTunnel
			{ get { return(_rows[59]); } }
		// Row 62
		// Bounce Through	BounceThrough
		public SetLevels BounceThrough
			{ get { return(_rows[60]); } }
		// Row 63
		// Break Out	Breakout
		public SetLevels BreakOut
			{ get { return(_rows[61]); } }
		// Row 64
		// Jaws	Jaws
		public SetLevels Jaws
			{ get { return(_rows[62]); } }
		// Row 65
		// Ragequit	Ragequit
		public SetLevels Ragequit
			{ get { return(_rows[63]); } }
		// Row 66
		// Double Down	DoubleDown
		public SetLevels DoubleDown
			{ get { return(_rows[64]); } }
		// Row 67
		// Plateau	Plateau
		public SetLevels Plateau
			{ get { return(_rows[65]); } }
		// Row 68
		// Trumpet	Trumpet
		public SetLevels Trumpet
			{ get { return(_rows[66]); } }
		// Row 69
		// Bouncy	Bouncy
		public SetLevels Bouncy
			{ get { return(_rows[67]); } }
		// Row 70
		// Speed Bumps	SpeedBumps
		public SetLevels SpeedBumps
			{ get { return(_rows[68]); } }
		// Row 71
		// Stairs to the Chute	StairsToTheChute
		public SetLevels StairsToTheChute
			{ get { return(_rows[69]); } }
		// Row 72
		// Crushed	Crushed
		public SetLevels Crushed
			{ get { return(_rows[70]); } }
		// Row 73
		// Nooks	Nooks
		public SetLevels Nooks
			{ get { return(_rows[71]); } }
		// Row 74
		// Short n Sweet	ShortnSweet
		public SetLevels ShortNSweet
			{ get { return(_rows[72]); } }
		// Row 75
		// Over The Edge	OverTheEdge
		public SetLevels OverTheEdge
			{ get { return(_rows[73]); } }
		// Row 76
		// Bouncy Climb	BouncyClimb
		public SetLevels BouncyClimb
			{ get { return(_rows[74]); } }
		// Row 77
		// Playground	Playground
		public SetLevels Playground
			{ get { return(_rows[75]); } }
		// Row 78
		// Walk The Line	WalkTheLine
		public SetLevels WalkTheLine
			{ get { return(_rows[76]); } }
		// Row 79
		// Cave	Cave
		public SetLevels Cave
			{ get { return(_rows[77]); } }
		// Row 80
		// The Gauntlet II	TheGauntletII
		public SetLevels TheGauntletII
			{ get { return(_rows[78]); } }
		// Row 81
		// SlipperyDip	SlipperyDip
		public SetLevels SlipperyDip
			{ get { return(_rows[79]); } }
		// Row 82
		// Smashy	Smashy
		public SetLevels Smashy
			{ get { return(_rows[80]); } }
		// Row 83
		// TunnelFun	TunnelFun
		public SetLevels TunnelFun
			{ get { return(_rows[81]); } }
		// Row 84
		// Space Mountain	SpaceMountain
		public SetLevels SpaceMountain
			{ get { return(_rows[82]); } }
		// Row 85
		// Endurance Test	EnduranceTest
		public SetLevels EnduranceTest
			{ get { return(_rows[83]); } }
		// Row 86
		// Lootin	Lootin
		public SetLevels Lootin
			{ get { return(_rows[84]); } }
		// Row 87
		// Themes	Themes
		public SetLevels Themes
			{ get { return(_rows[85]); } }
		// Row 88
		// Gate	Gate
		public SetLevels Gate
			{ get { return(_rows[86]); } }
		// Row 89
		// The Summit	TheSummit
		public SetLevels TheSummit
			{ get { return(_rows[87]); } }
		// Row 90
		// Fired Along	FiredAlong
		public SetLevels FiredAlong
			{ get { return(_rows[88]); } }
		// Row 91
		// Fatality	Fatality
		public SetLevels Fatality
			{ get { return(_rows[89]); } }
		// Row 92
		// The Upside Down	TheUpsideDown
		public SetLevels TheUpsideDown
			{ get { return(_rows[90]); } }
		// Row 93
		// Unidentified Object	UnidentifiedObject
		public SetLevels UnidentifiedObject
			{ get { return(_rows[91]); } }
		// Row 94
		// Parking Lot	ParkingLot
		public SetLevels ParkingLot
			{ get { return(_rows[92]); } }
		// Row 95
		// No Thanks	NoThanks
		public SetLevels NoThanks
			{ get { return(_rows[93]); } }
		// Row 96
		// Death Star	DeathStar
		public SetLevels DeathStar
			{ get { return(_rows[94]); } }
		// Row 97
		// Straight Road	StraightRoad
		public SetLevels StraightRoad
			{ get { return(_rows[95]); } }
		// Row 98
		// Wind Farm	WindFarm
		public SetLevels WindFarm
			{ get { return(_rows[96]); } }
		// Row 99
		// Corridor	Corridor
		public SetLevels Corridor
			{ get { return(_rows[97]); } }
		// Row 100
		// Geometry	Geometry
		public SetLevels Geometry
			{ get { return(_rows[98]); } }
		// Row 101
		// S-turn	S-turn
		public SetLevels Sturn
			{ get { return(_rows[99]); } }
		// Row 102
		// Break Stuff	BreakStuff
		public SetLevels BreakStuff
			{ get { return(_rows[100]); } }
		// Row 103
		// Barrier	Barrier
		public SetLevels Barrier
			{ get { return(_rows[101]); } }
		// Row 104
		// Of Space And Time	OfSpaceAndTime
		public SetLevels OfSpaceAndTime
			{ get { return(_rows[102]); } }
		// Row 105
		// Drainpipe	Drainpipe
		public SetLevels Drainpipe
			{ get { return(_rows[103]); } }
		// Row 106
		// Dense	Dense
		public SetLevels Dense
			{ get { return(_rows[104]); } }
		// Row 107
		// Guilty	Guilty
		public SetLevels Guilty
			{ get { return(_rows[105]); } }
		// Row 108
		// No Dice	NoDice
		public SetLevels NoDice
			{ get { return(_rows[106]); } }
		// Row 109
		// Matches	Matches
		public SetLevels Matches
			{ get { return(_rows[107]); } }
		// Row 110
		// Rickety	Rickety
		public SetLevels Rickety
			{ get { return(_rows[108]); } }
		// Row 111
		// Diving For Diamonds	DivingForDiamonds
		public SetLevels DivingForDiamonds
			{ get { return(_rows[109]); } }
		// Row 112
		// Cliff	Cliff
		public SetLevels Cliff
			{ get { return(_rows[110]); } }
		// Row 113
		// Laboratory	Laboratory
		public SetLevels Laboratory
			{ get { return(_rows[111]); } }
		// Row 114
		// Intestines	Intestines
		public SetLevels Intestines
			{ get { return(_rows[112]); } }
		// Row 115
		// STS	STS
		public SetLevels STS
			{ get { return(_rows[113]); } }
		// Row 116
		// The Decent	TheDecent
		public SetLevels TheDecent
			{ get { return(_rows[114]); } }
		// Row 117
		// Steps	Steps
		public SetLevels Steps
			{ get { return(_rows[115]); } }
		// Row 118
		// Endeavour	Endeavour
		public SetLevels Endeavour
			{ get { return(_rows[116]); } }
		// Row 119
		// Lord Sandwich	LordSandwich
		public SetLevels LordSandwich
			{ get { return(_rows[117]); } }
		// Row 120
		// Periscope	Periscope
		public SetLevels Periscope
			{ get { return(_rows[118]); } }
		// Row 121
		// Endure And Survive	EndureAndSurvive
		public SetLevels EndureAndSurvive
			{ get { return(_rows[119]); } }
		#endregion

		#region Sheet Enummarator
		/// <summary>
		/// Hand-written non-generic enumerator. As a nested class it reads the sheet's private
		/// _rows directly and re-reads the field on every step, so a re-Init during iteration
		/// switches to the new array mid-walk.
		/// </summary>
		class SheetEnumerator : IEnumerator
			{
			SheetSetLevels t;
			/// <summary>
			/// -1 means "before the first row". Reading Current in this state throws
			/// IndexOutOfRangeException.
			/// </summary>
			int idx = -1;

			public SheetEnumerator(SheetSetLevels t)
				{ this.t = t; }

			/// <summary>
			/// Advances only while another row exists. With 120 rows, idx goes from -1 up to 119
			/// and the 121st call returns false, leaving idx at 119.
			/// </summary>
			public bool MoveNext()
				{
				// Compares against the live array length, so an empty array stops at once: -1 < -1
				// is false.
				if( idx < t._rows.Length-1 )
					{ idx++; return(true); }
				return(false);
				}

			/// <summary>
			/// Rewinds to before the first row; the next MoveNext yields row 0 again.
			/// </summary>
			public void Reset()
				{ idx=-1; }

			/// <summary>
			/// Boxed as object through the non-generic IEnumerator, so foreach callers must cast or
			/// type their loop variable to SetLevels.
			/// </summary>
			public object Current
				{ get { return(t._rows[idx]); } }
			}
		#endregion
	    }
	#endregion
	
	#region CommunityLevels sheet type
	
	/// <summary>
	/// Row type for the community-level sheet. The fields it sets are declared on DCommunityLevel,
	/// and this class adds only constructors.
	/// </summary>
	public class CommunityLevels : DCommunityLevel
	{
		/// <summary>
		/// The public parameterless constructor lets reflection-based loaders such as XmlSerializer
		/// create an instance. Removing it would stop that kind of construction.
		/// </summary>
		public CommunityLevels()
			{ }

		/// <summary>
		/// Argument order follows the column labels of SheetCommunityLevels: id, prefab name,
		/// unlock type, unlock cost.
		/// </summary>
		public CommunityLevels( string id, string prefabName, DCommunityLevel.eUnlockType unlockType, int unlockCost )
			{
			this.id = id;
			this.prefabName = prefabName;
			this.unlockType = unlockType;
			this.unlockCost = unlockCost;
			}
	}

	/// <summary>
	/// Same access pattern as SheetSetLevels: Init must run first, named properties read fixed
	/// slots, and the id lookup returns null on a miss.
	/// </summary>
	public class SheetCommunityLevels : IEnumerable
	{
		public DateTime	updated = new DateTime(2016,10,12, 0, 47, 0);
		/// <summary>
		/// The enum column holds DCommunityLevel.eUnlockType members, which are written out in full
		/// in Init.
		/// </summary>
		public string[] labels = new string[] { "string id", "string prefabName", "enum unlockType", "int unlockCost" };
		/// <summary>
		/// Three null slots until Init replaces the array with the three rows below.
		/// </summary>
		private CommunityLevels[] _rows = new CommunityLevels[3];

		/// <summary>
		/// Row N sits at _rows[N-2]. Valley is _rows[0] and Deep Blue Sea is _rows[2]. The property
		/// CitySkyline reads _rows[1], and its id is "City Skyline" with a space.
		/// </summary>
		public void Init()
			{
			// CommunityLevels
			_rows = new CommunityLevels[]{
				// Row 2
				// Valley
				new CommunityLevels( "Valley", "Valley", DCommunityLevel.eUnlockType.CommunityPickups, 10000 ),
				// Row 3
				// City Skyline
				new CommunityLevels( "City Skyline", "CtiySkyline", DCommunityLevel.eUnlockType.CommunityDeaths, 100000 ),
				// Row 4
				// Deep Blue Sea
				new CommunityLevels( "Deep Blue Sea", "DeepBlueSea", DCommunityLevel.eUnlockType.CommunityBounces, 1000000 ),
				};
			}
	 
		#region Enummarator
		public IEnumerator GetEnumerator()
			{ return new SheetEnumerator(this); }
		#endregion

		#region Accessors
		public int Length
			{ get { return _rows.Length; } }

		public CommunityLevels this[int idx]
			{ get { return _rows[idx]; } }

		/// <summary>
		/// Matches on the display id ("Deep Blue Sea"), not on the prefab name or property name.
		/// The comparison is case-sensitive, and a miss returns null.
		/// </summary>
		public CommunityLevels this[string id]
			{
			get {
				for( int r=0; r<_rows.Length; ++r )
					{ if( _rows[r].id == id )
						return _rows[r]; }
				return(null);
				}
			}

		/// <summary>
		/// Hands out the backing array, so a caller's change to an element is visible to every
		/// other reader of the sheet.
		/// </summary>
		public CommunityLevels[] ToArray()
			{ return(_rows); }

		/// <summary>
		/// Picks uniformly from 0..Length-1 because the int overload of Range excludes its maximum.
		/// </summary>
		public CommunityLevels Random()
			{ return(_rows[UnityEngine.Random.Range(0, _rows.Length)]); }

		// Row 2
		// Valley
		public CommunityLevels Valley
			{ get { return(_rows[0]); } }
		// Row 3
		// City Skyline
		public CommunityLevels CitySkyline
			{ get { return(_rows[1]); } }
		// Row 4
		// Deep Blue Sea
		public CommunityLevels DeepBlueSea
			{ get { return(_rows[2]); } }
		#endregion

		#region Sheet Enummarator
		/// <summary>
		/// Same cursor rules as the SetLevels enumerator: it starts at -1 and stops after the last
		/// row, which is index 2 once Init has run.
		/// </summary>
		class SheetEnumerator : IEnumerator
			{
			SheetCommunityLevels t;
			int idx = -1;

			public SheetEnumerator(SheetCommunityLevels t)
				{ this.t = t; }

			public bool MoveNext()
				{
				if( idx < t._rows.Length-1 )
					{ idx++; return(true); }
				return(false);
				}

			public void Reset()
				{ idx=-1; }

			public object Current
				{ get { return(t._rows[idx]); } }
			}
		#endregion
	    }
	#endregion
	
	#region MinimumBounceLevels sheet type
	
	/// <summary>
	/// Row type for the minimum-bounce sheet. It sets id, prefabName and bounceTarget, all of which
	/// are declared on DMinimumBounceLevel.
	/// </summary>
	public class MinimumBounceLevels : DMinimumBounceLevel
	{
		public MinimumBounceLevels()
			{ }

		/// <summary>
		/// bounceTarget is taken from the third column as given, with no range check. Init passes
		/// values from 2 to 10.
		/// </summary>
		public MinimumBounceLevels( string id, string prefabName, int bounceTarget )
			{
			this.id = id;
			this.prefabName = prefabName;
			this.bounceTarget = bounceTarget;
			}
	}

	/// <summary>
	/// The ids in this sheet differ from SetLevels ids for the same prefab: "The Shining" here and
	/// "TheShining" there, "The Mines" here and "Mines" there. A cross-sheet join by id misses
	/// these rows; prefabName matches in both sheets.
	/// </summary>
	public class SheetMinimumBounceLevels : IEnumerable
	{
		public DateTime	updated = new DateTime(2016,10,12, 0, 47, 0);
		public string[] labels = new string[] { "string id", "string prefabName", "int bounceTarget" };
		/// <summary>
		/// Twelve null slots until Init runs, which matches the twelve rows built there.
		/// </summary>
		private MinimumBounceLevels[] _rows = new MinimumBounceLevels[12];

		/// <summary>
		/// Named properties depend on this order. Row N is _rows[N-2], so Escalator (target 5) is
		/// _rows[0] and Way Cool (target 6) is _rows[11].
		/// </summary>
		public void Init()
			{
			// MinimumBounceLevels
			_rows = new MinimumBounceLevels[]{
				// Row 2
				// Escalator	Escalator	5
				new MinimumBounceLevels( "Escalator", "Escalator", 5 ),
				// Row 3
				// The Shining	TheShining	4
				new MinimumBounceLevels( "The Shining", "TheShining", 4 ),
				// Row 4
				// Paths Of Glory	PathsOfGlory	2
				new MinimumBounceLevels( "Paths Of Glory", "PathsOfGlory", 2 ),
				// Row 5
				// Ripples	Ripples	7
				new MinimumBounceLevels( "Ripples", "Ripples", 7 ),
				// Row 6
				// To The Basement	ToTheBasement	6
				new MinimumBounceLevels( "To The Basement", "ToTheBasement", 6 ),
				// Row 7
				// Slopes	Slopes	8
				new MinimumBounceLevels( "Slopes", "Slopes", 8 ),
				// Row 8
				// Tubular	Tubular	7
				new MinimumBounceLevels( "Tubular", "Tubular", 7 ),
				// Row 9
				// Whispers	Whispers	10
				new MinimumBounceLevels( "Whispers", "Whispers", 10 ),
				// Row 10
				// The Mines	TheMines	8
				new MinimumBounceLevels( "The Mines", "TheMines", 8 ),
				// Row 11
				// End Of The Beginning	EndOfTheBeginning	6
				new MinimumBounceLevels( "End Of The Beginning", "EndOfTheBeginning", 6 ),
				// Row 12
				// Over The Edge	OverTheEdge	9
				new MinimumBounceLevels( "Over The Edge", "OverTheEdge", 9 ),
				// Row 13
				// Way Cool	WayCool	6
				new MinimumBounceLevels( "Way Cool", "WayCool", 6 ),
				};
			}
	 
		#region Enummarator
		public IEnumerator GetEnumerator()
			{ return new SheetEnumerator(this); }
		#endregion

		#region Accessors
		public int Length
			{ get { return _rows.Length; } }

		public MinimumBounceLevels this[int idx]
			{ get { return _rows[idx]; } }

		/// <summary>
		/// Linear, case-sensitive lookup on the display id. A miss returns null, and a null slot
		/// before Init throws.
		/// </summary>
		public MinimumBounceLevels this[string id]
			{
			get {
				for( int r=0; r<_rows.Length; ++r )
					{ if( _rows[r].id == id )
						return _rows[r]; }
				return(null);
				}
			}

		public MinimumBounceLevels[] ToArray()
			{ return(_rows); }

		public MinimumBounceLevels Random()
			{ return(_rows[UnityEngine.Random.Range(0, _rows.Length)]); }

		// Row 2
		// Escalator	Escalator	5
		public MinimumBounceLevels Escalator
			{ get { return(_rows[0]); } }
		// Row 3
		// The Shining	TheShining	4
		public MinimumBounceLevels TheShining
			{ get { return(_rows[1]); } }
		// Row 4
		// Paths Of Glory	PathsOfGlory	2
		public MinimumBounceLevels PathsOfGlory
			{ get { return(_rows[2]); } }
		// Row 5
		// Ripples	Ripples	7
		public MinimumBounceLevels Ripples
			{ get { return(_rows[3]); } }
		// Row 6
		// To The Basement	ToTheBasement	6
		public MinimumBounceLevels ToTheBasement
			{ get { return(_rows[4]); } }
		// Row 7
		// Slopes	Slopes	8
		public MinimumBounceLevels Slopes
			{ get { return(_rows[5]); } }
		// Row 8
		// Tubular	Tubular	7
		public MinimumBounceLevels Tubular
			{ get { return(_rows[6]); } }
		// Row 9
		// Whispers	Whispers	10
		public MinimumBounceLevels Whispers
			{ get { return(_rows[7]); } }
		// Row 10
		// The Mines	TheMines	8
		public MinimumBounceLevels TheMines
			{ get { return(_rows[8]); } }
		// Row 11
		// End Of The Beginning	EndOfTheBeginning	6
		public MinimumBounceLevels EndOfTheBeginning
			{ get { return(_rows[9]); } }
		// Row 12
		// Over The Edge	OverTheEdge	9
		public MinimumBounceLevels OverTheEdge
			{ get { return(_rows[10]); } }
		// Row 13
		// Way Cool	WayCool	6
		public MinimumBounceLevels WayCool
			{ get { return(_rows[11]); } }
		#endregion

		#region Sheet Enummarator
		/// <summary>
		/// Walks the live _rows of this sheet from index 0 to Length-1. Current is only valid after
		/// MoveNext has returned true.
		/// </summary>
		class SheetEnumerator : IEnumerator
			{
			SheetMinimumBounceLevels t;
			int idx = -1;

			public SheetEnumerator(SheetMinimumBounceLevels t)
				{ this.t = t; }

			public bool MoveNext()
				{
				if( idx < t._rows.Length-1 )
					{ idx++; return(true); }
				return(false);
				}

			public void Reset()
				{ idx=-1; }

			public object Current
				{ get { return(t._rows[idx]); } }
			}
		#endregion
	    }
	#endregion
	
	#region Achievements sheet type
	
	/// <summary>
	/// Row type for achievements. The fields are declared on DAchievement, and this class only
	/// fills them.
	/// </summary>
	public class Achievements : DAchievement
	{
		public Achievements()
			{ }

		/// <summary>
		/// Holds one id per store (Google Play, Apple) alongside the shared id, and stores the
		/// unlock threshold as given, without validation.
		/// </summary>
		public Achievements( string id, string idGooglePlay, string idApple, int valueToUnlock )
			{
			this.id = id;
			this.idGooglePlay = idGooglePlay;
			this.idApple = idApple;
			this.valueToUnlock = valueToUnlock;
			}
	}
	
	#endregion
	
}
