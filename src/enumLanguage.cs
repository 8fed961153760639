/// <summary>
/// Stored as its int, and the text table's columns follow this order.
/// </summary>
public enum enumLanguage
{
	korean,
	english,
	japanese,
	brazilian,
	french,
	german,
	russian,
	spanish
}
