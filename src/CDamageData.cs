/*
 * Carries one hit's level, damage amount and direction.
 */
using UnityEngine;

public class CDamageData {
	public decimal level;
	public decimal damage;
	public float direction;
}
