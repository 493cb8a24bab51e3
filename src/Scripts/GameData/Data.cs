/*
 * Gives the rest of the game static, lazily built access to its data sheets, plus a fixed set of
 * analytics events. Each sheet property hands its own private static field and an Init call to
 * Load. Load creates the sheet, runs Init and stores the sheet only afterwards, so a field is
 * either null or holds a sheet whose Init returned. Sheets are built independently, in whatever
 * order callers first read them, and none is built until its property is read. The nested
 * Analytics class holds one shared DAnalytics per event, created once when that class is
 * statically initialised.
 */
using System;
using DataTypes;

/// <summary>The game's data sheets: each sheet is read in (Init) once, when first used.</summary>
public static class Data
{
	/// <summary>
	/// Works on the field through the ref, so one helper serves every sheet type. On null it makes
	/// the sheet with T's parameterless constructor, runs init on it, then writes it back. Because
	/// the write comes after init, an Init that throws leaves the field null, and the next read
	/// tries again. An Init that reads its own property in the meantime builds a second, separate
	/// sheet. Once the field is set, every later read returns that same instance.
	/// </summary>
	static T Load<T>(ref T sheet, Action<T> init) where T : class, new()
	{
		if (sheet == null)
		{
			T loaded = new T();
			init(loaded);
			sheet = loaded;
		}
		return sheet;
	}

	/// <summary>
	/// Backing fields for the sheets, each null until its property is first read. Only Load writes
	/// them and nothing in this class clears them, so a sheet lasts for the rest of the run.
	/// </summary>
	static SheetSetLevels setLevels;
	static SheetMinimumBounceLevels minimumBounceLevels;
	static SheetCommunityLevels communityLevels;
	static SheetLevelSets levelSets;
	static SheetCharacters characters;
	static SheetThemes themes;
	static SheetBackgrounds backgrounds;
	static SheetUnlock unlock;
	static SheetCurves curves;
	static SheetIap iap;
	static SheetLeaderboards leaderboards;
	static SheetAchievements achievements;
	static SheetAudio audio;
	static SheetCopy copy;
	static SheetShareText shareText;
	static SheetLinks links;
	static SheetDailyChallenges dailyChallenges;
	static SheetLanguages languages;
	static SheetAudioSet audioSet;

	/// <summary>
	/// Each getter passes its own field, and T is inferred from that field, so a sheet can only be
	/// stored in a field of its own type. Adding a sheet takes one field and one getter in this
	/// same form.
	/// </summary>
	public static SheetSetLevels SetLevels { get { return Load(ref setLevels, s => s.Init()); } }
	public static SheetMinimumBounceLevels MinimumBounceLevels { get { return Load(ref minimumBounceLevels, s => s.Init()); } }
	public static SheetCommunityLevels CommunityLevels { get { return Load(ref communityLevels, s => s.Init()); } }
	public static SheetLevelSets LevelSets { get { return Load(ref levelSets, s => s.Init()); } }
	public static SheetCharacters Characters { get { return Load(ref characters, s => s.Init()); } }
	public static SheetThemes Themes { get { return Load(ref themes, s => s.Init()); } }
	public static SheetBackgrounds Backgrounds { get { return Load(ref backgrounds, s => s.Init()); } }
	public static SheetUnlock Unlock { get { return Load(ref unlock, s => s.Init()); } }
	public static SheetCurves Curves { get { return Load(ref curves, s => s.Init()); } }
	public static SheetIap Iap { get { return Load(ref iap, s => s.Init()); } }
	public static SheetLeaderboards Leaderboards { get { return Load(ref leaderboards, s => s.Init()); } }
	public static SheetAchievements Achievements { get { return Load(ref achievements, s => s.Init()); } }
	public static SheetAudio Audio { get { return Load(ref audio, s => s.Init()); } }
	public static SheetCopy Copy { get { return Load(ref copy, s => s.Init()); } }
	public static SheetShareText ShareText { get { return Load(ref shareText, s => s.Init()); } }
	public static SheetLinks Links { get { return Load(ref links, s => s.Init()); } }
	public static SheetDailyChallenges DailyChallenges { get { return Load(ref dailyChallenges, s => s.Init()); } }
	public static SheetLanguages Languages { get { return Load(ref languages, s => s.Init()); } }
	public static SheetAudioSet AudioSet { get { return Load(ref audioSet, s => s.Init()); } }

	/// <summary>Every analytics event the game logs.</summary>
	public static class Analytics
	{
		/// <summary>
		/// Each event is a single shared instance. In every case here the name given to DAnalytics
		/// is the field's own name, e.g. "Screen_LevelStart" for Screen_LevelStart.
		/// </summary>
		public static readonly DAnalytics FirstPlayed = new DAnalytics("FirstPlayed");
		public static readonly DAnalytics Restart = new DAnalytics("Restart");
		public static readonly DAnalytics Revive = new DAnalytics("Revive");
		public static readonly DAnalytics Failed = new DAnalytics("Failed");
		public static readonly DAnalytics Completed = new DAnalytics("Completed");
		public static readonly DAnalytics CompletedFirst = new DAnalytics("CompletedFirst");
		public static readonly DAnalytics Pause = new DAnalytics("Pause");
		public static readonly DAnalytics Leave = new DAnalytics("Leave");
		public static readonly DAnalytics DoubleCoins = new DAnalytics("DoubleCoins");
		public static readonly DAnalytics IgnoreDoubleCoins = new DAnalytics("IgnoreDoubleCoins");
		public static readonly DAnalytics IgnoreRevive = new DAnalytics("IgnoreRevive");
		public static readonly DAnalytics Screen_LevelStart = new DAnalytics("Screen_LevelStart");
		public static readonly DAnalytics Screen_LevelRestart = new DAnalytics("Screen_LevelRestart");
		public static readonly DAnalytics Screen_LevelComplete = new DAnalytics("Screen_LevelComplete");
		public static readonly DAnalytics Screen_LevelFail = new DAnalytics("Screen_LevelFail");
		public static readonly DAnalytics Customise_Character = new DAnalytics("Customise_Character");
		public static readonly DAnalytics Customise_Theme = new DAnalytics("Customise_Theme");
		public static readonly DAnalytics Customise_Reward = new DAnalytics("Customise_Reward");
		public static readonly DAnalytics Gif = new DAnalytics("Gif");
		public static readonly DAnalytics Share_Native = new DAnalytics("Share_Native");
		public static readonly DAnalytics Share_Twitter = new DAnalytics("Share_Twitter");
		public static readonly DAnalytics Share_Facebook = new DAnalytics("Share_Facebook");
		public static readonly DAnalytics IAP_Clicked = new DAnalytics("IAP_Clicked");
		public static readonly DAnalytics IAP_Success = new DAnalytics("IAP_Success");
		public static readonly DAnalytics IAP_Error = new DAnalytics("IAP_Error");
		public static readonly DAnalytics RestorePurchases_Clicked = new DAnalytics("RestorePurchases_Clicked");
		public static readonly DAnalytics RestorePurchases_Success = new DAnalytics("RestorePurchases_Success");
		public static readonly DAnalytics RestorePurchases_Error = new DAnalytics("RestorePurchases_Error");
		public static readonly DAnalytics Achievements_Open = new DAnalytics("Achievements_Open");
		public static readonly DAnalytics Leaderboards_Open = new DAnalytics("Leaderboards_Open");
		public static readonly DAnalytics Login_Google = new DAnalytics("Login_Google");
		public static readonly DAnalytics Language_Changed = new DAnalytics("Language_Changed");
		public static readonly DAnalytics SFX = new DAnalytics("SFX");
		public static readonly DAnalytics Music = new DAnalytics("Music");
	}
}
