/// <summary>
/// Languages the game's text can be shown in. Localization loads the language file of the same
/// name (Resources "English").
/// </summary>
public enum Language
{
	English,
	Korean,
}
