/*
 * Fills one artifact row from the given data, writing the level as LV.level / maxLevel, such as
 * LV.2 / 5, and keeps the row's index.
 */
using UnityEngine;

/// <summary>
/// One row of the battle's artifact list.
/// </summary>
public class CArtifactItem : MonoBehaviour {
	public UI2DSprite icon;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UILabel valueTxt;
	public UILabel levelTxt;
	int index;

	public void SetArtifactData(Sprite _icon, string _name, string _desc, string _value, int _level, int _maxLevel, int _index)
	{
		icon.sprite2D = _icon;
		nameTxt.text = _name;
		descTxt.text = _desc;
		valueTxt.text = _value;
		levelTxt.text = "LV." + _level + " / " + _maxLevel;
		index = _index;
	}
}
