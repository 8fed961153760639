/// <summary>
/// Banner modes, from none through stage select and pause to result.
/// </summary>
public enum enumBannerMode
{
	none,
	stage_select,
	pause,
	result
}
