/// <summary>
/// Three sharing targets: Twitter, Facebook, or the platform's native share sheet.
/// </summary>
public enum SharingType
{
	Twitter,
	Facebook,
	Native
}
