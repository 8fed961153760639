/*
 * Shows the warning text for about three seconds, then moves to the intro on a first run or to the
 * title screen otherwise, and shows an ad through CADManager.
 */
using UnityEngine;

public class CWarning : MonoBehaviour
{
    CUiManager uiManager;
    public UILabel warningTxt;
    string txt;
    float warningTime = 3f; // 경고창에 표시되는 시간

	// Use this for initialization
	void Start ()
    {
        uiManager = GameObject.Find("UI Root").GetComponent<CUiManager>();
        
        txt = CDataBase.getText(2);

        SetWarningTxt(txt);

        // A missing key reads as 0, so a fresh install counts as not having seen the intro.
        int viewIntro = PlayerPrefs.GetInt("isViewIntro");

        if(viewIntro == 1)
        {
            CCommon.isViewIntro = 1;
        }
        else
        {
            CCommon.isViewIntro = 0;
        }

        Debug.Log("isViewIntro : "+viewIntro);
	}

    void Update()
    {
        // Checked before the decrement, so the switch happens on the first frame after the time
        // drops below zero.
        if(warningTime < 0)
        {
            OnTouchScreen();
        }

        warningTime -= Time.smoothDeltaTime;
    }

    public void OnTouchScreen()
    {
        // The flag is saved as soon as the intro is requested, so later launches go straight to
        // the title.
        if(CCommon.isViewIntro == 0)
        {
            uiManager.SetUI(UiMode.UM_INTRO);
            CCommon.isViewIntro = 1;
            PlayerPrefs.SetInt("isViewIntro", CCommon.isViewIntro);
            PlayerPrefs.Save();
        }
        else
        {
            uiManager.SetUI(UiMode.UM_TITLE);
        }
        
        CADManager.instance.Show();
    }
    
    void SetWarningTxt(string _txt)
    {
        warningTxt.text = _txt;
    }
}
