/*
 * Holds the language rows. Each Languages pairs a language id with a font name, and SheetLanguages
 * keeps eleven of them after Init, read by position or by id.
 */
namespace DataTypes {
public class Languages
{
	public string id;
	public string fontName;

	public Languages() {}
	public Languages(string id, string fontName)
	{
		this.id = id;
		this.fontName = fontName;
	}
}
}
namespace DataTypes {
// One row per DTranslation.eLanguage, in the enum's order.
public class SheetLanguages
{
	private Languages[] _rows = new Languages[11];
	public void Init()
	{
		// Several languages share the Latin font; row positions are what the integer indexer
		// relies on.
		_rows = new Languages[]{
			new Languages("en", "Latin SDF"),
			new Languages("es", "Latin SDF"),
			new Languages("zh_CN", "ChineseSimplified SDF"),
			new Languages("ja", "Japanese SDF"),
			new Languages("ko", "Korean SDF"),
			new Languages("fr", "Latin SDF"),
			new Languages("de", "Latin SDF"),
			new Languages("it", "Latin SDF"),
			new Languages("pt_PT", "Latin SDF"),
			new Languages("ru", "Cyrillic SDF"),
			new Languages("zh_TW", "ChineseTraditional SDF")
		};
	}

	public Languages this [int idx]
	{
		get {return _rows[idx];}
	}

	public Languages this [string id]
	{
		get {
			// The lookup scans linearly and returns the first row with that id, or null. Init must
			// run first, because until then the array holds eleven null entries.
			for(int a=0; a<_rows.Length; a++)
			{
				if(_rows[a].id == id)
					return _rows[a];
			}
			return null;
		}
	}
}
}
