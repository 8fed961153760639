/*
 * Holds one artifact's id, current level and price.
 */
using UnityEngine;

public class CArtifact {
	public int id;
	public int level = 1;
	public int price;
}
