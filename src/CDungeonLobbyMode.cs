/*
 * Game mode for the dungeon lobby: Init switches the UI manager to the lobby screen.
 */
using UnityEngine;

public class CDungeonLobbyMode : CModeObject 
{
	public CUiManager uiManager;

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public override void Init()
	{
		uiManager.SetUI(UiMode.UM_LOBBY);
	}

	public override void Close()
	{

	}

	public override void Pause(bool isPause)
	{
	}
}
