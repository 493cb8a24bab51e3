using DataTypes;

public static partial class Data
{
	static SheetAudioSet audioSet;

	public static SheetAudioSet AudioSet { get { return Load(ref audioSet, s => s.Init()); } }
}
