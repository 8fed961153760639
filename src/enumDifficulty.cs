/// <summary>
/// Three difficulty levels, with easy as 0 through hard as 2.
/// </summary>
public enum enumDifficulty
{
	easy,
	normal,
	hard
}
