using UnityEngine;

/// <summary>
/// The effect that shows the artifact just got.
/// </summary>
public class CEftGetArtifact : MonoBehaviour {
	public UI2DSprite icon;
	public UILabel nameTxt;

	public void SetArtifactData(string _name, Sprite _icon)
	{
		nameTxt.text = _name;
		icon.sprite2D = _icon;
	}
}
