using UnityEngine;

/// <summary>
/// One entry of CCommon.upgrade, indexed by enumUpgrade.
/// </summary>
public class CUpgrade {
	public int level;
	public decimal price;
	public int maxLevel = 100;
}
