using UnityEngine;

/// <summary>
/// One entry of CCommon.unitList. Level 0 means the unit is locked.
/// </summary>
public class CUnit {
	public int index;
	public int level;
	public int food;
	public decimal damage;
	public decimal defense;
	public decimal price;
	public int medal;
	public float coolTime;
	public float coolTimeMax = 1.5f;

	/// <summary>
	/// Food, damage, defense and next price from the unit's row of CUnitParam.value: food is the
	/// move speed column, damage the min atk column by level and defenseRate, defense the hp
	/// column by level and defense res. Each medal adds the base once more, and the "damage"
	/// artifact adds its percent to damage.
	/// </summary>
	public void Setting()
	{
		food = (int)CUnitParam.value[index, 3];
		decimal medalRate = 1 + medal;
		damage = CUnitParam.value[index, 0] * level * CUnitParam.value[index, 6] * medalRate * (1.0m + (decimal)CCommon.GetArtifactValue("damage") / 100.0m);
		defense = CUnitParam.value[index, 4] * level * CUnitParam.value[index, 7] * medalRate;
		price = CUnitParam.value[index, 5] * (level + 1);
	}
}
