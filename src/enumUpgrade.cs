/// <summary>
/// Upgrade kinds; each value's int indexes CCommon.upgrade.
/// </summary>
public enum enumUpgrade
{
	foodGrow,
	foodMax,
	goldGet,
	baseUp,
	bowTower
}
