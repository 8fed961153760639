/*
 * Holds an artifact's static definition: icon, text codes, effect, value and maximum level.
 */
using UnityEngine;

public class CArtifactData {
	public int id;
	public int iconIdx;
	public int nameTextCode;
	public int descTextCode;
	public string effect;
	public float value;
	public int maxLevel;
	public string unit;
}
