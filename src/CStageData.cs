/*
 * Describes one stage: wave, monster settings, prefab names and object placements. The
 * System.Xml.Serialization import fits reading it with XmlSerializer, which handles public fields
 * like these.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CStageData {
	public int wave;
	public decimal monsterLevel;
	public float monsterCreateDelay;
	public int maxMonster;
	public int monsterGroup;
	public float tensionTime;
	public float stageSize;

	public string bgPrefabName;
	public string bossPrefabName;

	/// <summary>
	/// Each X array pairs by index with the Type array below it, two entries by default.
	/// </summary>
	public float[] playerObjectX = new float[2];
	public int[] playerObjectType = new int[2];
	public float[] monsterObjectX = new float[2];
	public int[] monsterObjectType = new int[2];
	public float[] neuObjectX = new float[2];
	public int[] neuObjectType = new int[2];
}
