/// <summary>
/// Starts at 1: skills are indexed by type - 1.
/// </summary>
public enum enumSkillType
{
	ST_METEOR = 1,
	ST_ICEFIELD,
	ST_TORNADO
}
