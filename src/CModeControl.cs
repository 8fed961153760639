using UnityEngine;

/// <summary>
/// Loads the tables and the save, shows the warning screen, then switches between the child modes
/// by name ("TitleMode", "MiniMapMode", "GameMode", "DungeonLobbyMode").
/// </summary>
public class CModeControl : MonoBehaviour {
	CModeObject curMode;

	void Start ()
	{
		CDataBase.Load();
		CCommon.Load();

		GameObject.Find("UI Root").GetComponent<CUiManager>().SetUI(UiMode.UM_WARNING);
	}

	public void Set(string modeName)
	{
		if(curMode != null)
		{
			curMode.Close();
		}
		curMode = transform.FindChild(modeName).GetComponent<CModeObject>();
		curMode.Init();
	}

	public void Pause(bool isPause)
	{
		if(curMode != null)
		{
			curMode.Pause(isPause);
		}
	}
}
