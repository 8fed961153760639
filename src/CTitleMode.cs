/*
 * Shows the title UI when started; Close and Pause do nothing.
 */
using UnityEngine;

public class CTitleMode : CModeObject 
{
	public CUiManager uiManager;

	public override void Init()
	{
		uiManager.SetUI(UiMode.UM_TITLE);
	}

	public override void Close()
	{
	}

	public override void Pause(bool isPause)
	{
	}
}
