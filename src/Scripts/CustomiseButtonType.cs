/// <summary>
/// Two choices for a customise button: a character or a theme.
/// </summary>
public enum CustomiseButtonType
{
	Character,
	Theme
}
