/*
 * Holds a skill's level, cooldown and cost, with defaults for maximum level and cost.
 */
using UnityEngine;

public class CSkill {
	public int level;
	public float coolTime;
	public float coolTimeMax = 300;
	public decimal value;
	public decimal levelCost = 1000000;
	public int maxLevel = 50;
}
