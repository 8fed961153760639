using UnityEngine;

/// <summary>
/// The dungeon lobby: start a run from wave 1, or go back to the title.
/// </summary>
public class CDungeonLobbyUI : MonoBehaviour {

	void Update()
	{
		// The discount popup takes the back key while it is open.
		if(Input.GetKeyUp(KeyCode.Escape) && CCommon.isActiveDCEventPop == false)
			OnBackBtn();
	}

	public void OnStartBtn()
	{
		CCommon.isDungeonMode = true;
		CCommon.curStage = 1;
		CCommon.dungeonScore = 0;
		GameObject obj = GameObject.Find("ModeControl");
		if(obj != null)
			obj.SendMessage("Set", "GameMode");
	}

	public void OnBackBtn()
	{
		GameObject obj = GameObject.Find("ModeControl");
		if(obj != null)
			obj.SendMessage("Set", "TitleMode");
	}
}
