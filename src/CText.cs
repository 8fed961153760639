/*
 * Holds a fixed set of eight string slots for one text entry.
 */
using UnityEngine;

public class CText {
	public string[] text = new string[8];
}
