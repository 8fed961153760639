/*
 * Keeps one screen-level UI object at a time. SetUI destroys the current one, creates the prefab
 * for the given UiMode, places it under this object's Camera child and records the mode for GetUI.
 */
using UnityEngine;

public class CUiManager : MonoBehaviour
{
    public GameObject WarningUI;
    public GameObject TitleUI;
    public GameObject GameUI;
    public GameObject ResultUI;
    public GameObject MiniMapUI;
    public GameObject LobbyUI;
    public GameObject IntroUI;
    /// <summary>
    /// The screen object made by the last SetUI call; mode is the UiMode it was made for.
    /// </summary>
    GameObject UiObject;
    UiMode mode;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public UiMode GetUI()
    {
        return mode;
    }

    public void SetUI(UiMode _mode)
    {
        //삭제
        if(UiObject != null)
        {
            // Destroy takes effect at the end of the frame, so the old and new screens coexist
            // until then.
            Destroy(UiObject);
        }

        //생성
        if(_mode == UiMode.UM_WARNING)
        {
            UiObject = Instantiate(WarningUI) as GameObject;
        }
        if (_mode == UiMode.UM_TITLE)
        {
            UiObject = Instantiate(TitleUI) as GameObject;
        }
        if (_mode == UiMode.UM_GAME)
        {
            UiObject = Instantiate(GameUI) as GameObject;
        }
        if (_mode == UiMode.UM_RESULT)
        {
            UiObject = Instantiate(ResultUI) as GameObject;
        }
        if (_mode == UiMode.UM_MINIMAP)
        {
            UiObject = Instantiate(MiniMapUI) as GameObject;
        }
        if (_mode == UiMode.UM_LOBBY)
        {
            UiObject = Instantiate(LobbyUI) as GameObject;
        }
        if (_mode == UiMode.UM_INTRO)
        {
            UiObject = Instantiate(IntroUI) as GameObject;
        }

        //위치 조정
        GameObject uiCamera = transform.FindChild("Camera").gameObject;
        UiObject.transform.parent = uiCamera.transform;
        UiObject.transform.localPosition = new Vector3(0, 0, 0);
        UiObject.transform.localScale = new Vector3(1, 1, 1);

        //모드 결정
        mode = _mode;
    }
}
