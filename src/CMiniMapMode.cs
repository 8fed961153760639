/*
 * Shows the mini-map UI when started; Close and Pause do nothing.
 */
using UnityEngine;

public class CMiniMapMode : CModeObject 
{
	public CUiManager uiManager;

	public override void Init()
	{
		uiManager.SetUI(UiMode.UM_MINIMAP);
	}

	public override void Close()
	{
	}

	public override void Pause(bool isPause)
	{
	}
}
