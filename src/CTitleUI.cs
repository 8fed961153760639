/*
 * Drives the title screen. Start builds the first state from CCommon and PlayerPrefs: the logo,
 * the sound toggle, the login buttons, a hidden reusable shop popup, the optional free-gem popup,
 * the closed language panel and the flag on krBtn. Update then keeps it in step every frame by
 * redrawing the localized logo and labels and following the online state. Button handlers write
 * choices into CCommon and PlayerPrefs, which UpdateLanguage picks up on the next frame. The
 * isCredit and isActiveLangPop flags, together with the CCommon popup flags, decide in a fixed
 * priority what the Escape key closes.
 */
using UnityEngine;
using System;
using UnionAssets.FLE;
using UnityEngine.SocialPlatforms;

public class CTitleUI : MonoBehaviour {
    /// <summary>
    /// One of logoEn, logoKo and logoJp is active at a time; korean and japanese get their own logo
    /// and every other language falls back to logoEn.
    /// </summary>
    public GameObject logoEn;
    public GameObject logoKo;
    public GameObject logoJp;
    public GameObject creditObj;
    public GameObject creditBgObj;
    /// <summary>
    /// OnStateBtn and OffStateBtn are always switched as a pair, so exactly one of them shows.
    /// </summary>
    public GameObject OnStateBtn;
    public GameObject OffStateBtn;
    /// <summary>
    /// True while the credits panel is open; Update checks it first, so Escape closes the credits
    /// before anything else.
    /// </summary>
    bool isCredit = false;
    public GameObject LogInBtn;
    public GameObject LogOutBtn;
    bool isLogIn = false;
    public GameObject shopPopPrefab;
    /// <summary>
    /// Single instance of shopPopPrefab made in Start and reused by showing and hiding it, so
    /// OnShopPopBtn and the Escape handler both reach the same CShopPop.
    /// </summary>
    GameObject shopPop;
    public UIButton rankingBtn;
    public UIButton achieveBtn;
    /// <summary>
    /// Opens the language popup; its normalSprite shows the flag of the current language.
    /// </summary>
    public GameObject krBtn;
    public UILabel stageModeBtnTxt;
    public UILabel dungeonModeBtnTxt;

    public GameObject dcEventPopPrefab;

    public GameObject startFreeGem60;

    public GameObject langPopPanel;
    public GameObject langBackBtnPanel;
    public GameObject langPopWnd;
    /// <summary>
    /// True while the language popup is open; the Escape handler checks it right after isCredit.
    /// </summary>
    bool isActiveLangPop = false;

	// Use this for initialization
	void Start () {
        // Loads the title background by resource path through the shared background manager.
        CBGManager.instance.SetBG("Prefabs/Bg/bg_1");

        logoEn.SetActive(false);
        logoKo.SetActive(false);
        logoJp.SetActive(false);
        if (CCommon.language == enumLanguage.korean) {
            logoKo.SetActive(true);
        } else if (CCommon.language == enumLanguage.japanese) {
            logoJp.SetActive(true);
        } else {
            logoEn.SetActive(true);
        }

        // This choice is replaced a few lines below once the saved sound setting is read, so the
        // saved value decides which toggle finally shows.
        if (CCommon.volume == 0)
        {
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
        }
        else
        {
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
        }

        // The credit tweens are disabled so they don't play on load; OnCreditBtn enables them and
        // plays them forward.
        TweenAlpha tAlpha = creditBgObj.GetComponent<TweenAlpha>();
        tAlpha.enabled = false;
        TweenPosition tPos = creditObj.GetComponent<TweenPosition>();
        tPos.enabled = false;

        
		// Saved sound setting, defaulting to 1 (on) when nothing is stored yet; any stored value
		// other than 1 counts as off.
		int _volume = PlayerPrefs.GetInt("sound", 1);
		if(_volume == 1)
        {
			CCommon.volume = 1;
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
		}
		else
		{
			CCommon.volume = 0;
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
		}

		// AudioListener.volume is the global listener volume, so 0 mutes all audio and 1 plays at
		// full level.
		AudioListener.volume = CCommon.volume;

		// Shows the logout button until Update checks the real online state on the first frame.
		ChangeLogIn(true);

        // The shop popup is created once as a child of this UI with zero local position and unit
        // scale, then hidden until OnShopPopBtn shows it.
        shopPop = Instantiate(shopPopPrefab) as GameObject;
        shopPop.transform.parent = gameObject.transform;
        shopPop.transform.localPosition = Vector3.zero;
        shopPop.transform.localScale = new Vector3(1, 1, 1);
        shopPop.SetActive(false);

        ActiveStartFreeGem60();

        // The language panel starts closed and its slide tween disabled, so only SetLanguageState
        // starts the animation.
        InActiveLangPopPanel();
        TweenPosition tPosLang = langPopWnd.GetComponent<TweenPosition>();
        tPosLang.enabled = false;


        // Sets the flag sprite for the saved language; a language with no case here keeps the
        // sprite set on the prefab.
        if (CCommon.language == enumLanguage.brazilian) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_brazil";
        }
        if (CCommon.language == enumLanguage.english) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_usa";
        }
        if (CCommon.language == enumLanguage.french) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_france";
        }
        if (CCommon.language == enumLanguage.german) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_deutsch";
        }
        if (CCommon.language == enumLanguage.japanese) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_japan";
        }
        if (CCommon.language == enumLanguage.korean) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_korea";
        }
        if (CCommon.language == enumLanguage.russian) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_russia";
        }
        if (CCommon.language == enumLanguage.spanish) {
            krBtn.GetComponent<UIButton>().normalSprite = "flag_spain";
        }
	}

    /// <summary>
    /// Called by name through Invoke in OnCloseLangPopBtn, so renaming it breaks the delayed close.
    /// </summary>
    void InActiveLangPopPanel() {
        langPopPanel.SetActive(false);
        langBackBtnPanel.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // Re-applied every frame, so a language picked in the popup changes the logo, labels and
        // font without reloading the scene.
        UpdateLanguage();

        // Polls the connection each frame so the login and logout buttons follow connects and
        // disconnects started anywhere.
        if (CGameCenter.isOnline()) {
            ChangeLogIn(true);
        }
        else {
            ChangeLogIn(false);
        }

        rankingBtn.isEnabled = true;

        achieveBtn.isEnabled = true;

        // Escape does nothing while the help or gift popup is open. Otherwise the credits close
        // first, then the language popup, and each returns so one press closes one layer. With the
        // daily quest popup closed, an open shop is closed, and only when no shop is open does
        // Android ask to quit.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if (CCommon.isActiveHelpPop == false && CCommon.isActiveKingsGiftPop == false)
            {
                if (isCredit) {
                    OnCloseCredit();
                    return;
                } else if (isActiveLangPop) {
                    OnCloseLangPopBtn();
                    return;
                }

                if (CCommon.isActiveDailyQuestPop == false)
                {
                    if (CCommon.isActiveShopPop)
                    {
                        // Closing goes through CShopPop's own handler rather than deactivating the
                        // object here.
                        shopPop.GetComponent<CShopPop>().OnCloseBtn();
                    }
                    else
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            // Quit confirmation using localized text id 119; the answer arrives in
                            // OnDialogClose.
                            AndroidDialog dialog = AndroidDialog.Create("Quit?", CDataBase.getText(119));
                            dialog.addEventListener("complete", OnDialogClose);
                        }
                    }
                }
            }
        }
	}

    void UpdateLanguage() {
        logoEn.SetActive(false);
        logoKo.SetActive(false);
        logoJp.SetActive(false);
        if (CCommon.language == enumLanguage.korean) {
            logoKo.SetActive(true);
        } else if (CCommon.language == enumLanguage.japanese) {
            logoJp.SetActive(true);
        } else {
            logoEn.SetActive(true);
        }
        stageModeBtnTxt.text = CDataBase.getText(3);
        dungeonModeBtnTxt.text = CDataBase.getText(4);

        stageModeBtnTxt.trueTypeFont = CCommon.SetFont();
        dungeonModeBtnTxt.trueTypeFont = CCommon.SetFont();
    }

    /// <summary>
    /// Detaches itself from the dialog first so the listener doesn't stay attached. On YES the game
    /// state is saved before quitting; NO only dismisses the dialog.
    /// </summary>
    void OnDialogClose(CEvent e)
    {
        (e.dispatcher as AndroidDialog).removeEventListener("complete", OnDialogClose);
        switch ((AndroidDialogResult)((int)e.data))
        {
            case AndroidDialogResult.YES:
                CCommon.Save();
                Application.Quit();
                break;

            case AndroidDialogResult.NO:

                break;
        }
    }

	/// <summary>
	/// On iPhone both buttons stay hidden whatever the flag; elsewhere exactly one shows, logout
	/// when connected and login when not.
	/// </summary>
	void ChangeLogIn(bool _flag)
	{
		isLogIn = _flag;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			LogInBtn.SetActive(false);
			LogOutBtn.SetActive(false);			
			return;
		}

		LogInBtn.SetActive(!_flag);
		LogOutBtn.SetActive(_flag);
	}

    // GEM
    void ActiveStartFreeGem60() {
        // Skipped when CCommon.kingsGift2 is set; otherwise a new free-gem popup is created under
        // the UI camera each time the title screen starts.
        if(CCommon.kingsGift2){
           
            return;
        }
       

        GameObject fgem = Instantiate(startFreeGem60) as GameObject;
        GameObject root = GameObject.Find("UI Root/Camera");
        fgem.transform.parent = root.transform;
        fgem.transform.localPosition = Vector3.zero;
        fgem.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// SetType is sent right after Instantiate, before the popup is parented under the object found
    /// by the path UI Root/Camera; the shared flag marks the discount popup as open.
    /// </summary>
    void ActiveDcEventPopWnd(int type) {
        GameObject dc = Instantiate(dcEventPopPrefab) as GameObject;
        dc.SendMessage("SetType", type);
        GameObject root = GameObject.Find("UI Root/Camera");
        dc.transform.parent = root.transform;
        dc.transform.localPosition = Vector3.zero;
        dc.transform.localScale = new Vector3(1, 1, 1);
        CCommon.isActiveDCEventPop = true;
    }

    public void PopupDCCheck() {
        // Today's local date packed into an int as year*10000 + month*100 + day, so equal values
        // mean the same calendar day.
        int date = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
        // The integer Random.Range excludes its upper bound, so type is 0, 1 or 2, and
        // CCommon.popupDC needs at least three entries.
        int type = UnityEngine.Random.Range(0, 3);
        // Each type remembers the last day it was shown, so one type pops at most once per day. A
        // press that draws an already shown type shows nothing, and another type may still appear
        // on a later press. The new date is saved before the popup opens.
        if (date != CCommon.popupDC[type]) {
            CCommon.popupDC[type] = date;
            CCommon.Save();
            ActiveDcEventPopWnd(type);
        }
    }

    // 스테이지 모드
    public void OnStageModeBtn()
    {
        // 할인 창
        PopupDCCheck();

        // The mode switch is sent by SendMessage to the ModeControl object; if that object isn't
        // in the scene, the press only runs the discount check.
        GameObject uiRoot = GameObject.Find("ModeControl");
        if(uiRoot != null)
            uiRoot.SendMessage("Set", "MiniMapMode");
    }

    // 던전 모드
    public void OnDungeonModeBtn()
    {
        // 할인 창
        PopupDCCheck();

        // Same flow as OnStageModeBtn, requesting DungeonLobbyMode instead.
        GameObject uiRoot = GameObject.Find("ModeControl");
        if(uiRoot != null)
            uiRoot.SendMessage("Set", "DungeonLobbyMode");
    }

    // 더 많은 게임
    public void OnMoreGameBtn()
    {
		// Opens a link chosen by platform, with a general site for any other platform.
		if(Application.platform == RuntimePlatform.Android)
		{
            Application.OpenURL("http://www.appmaker.example/applink/app_android.php?name=getmonster");
			return;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
            Application.OpenURL("http://www.appmaker.example/applink/app_ios.php?name=getmonster");
		}
		else
		{
            Application.OpenURL("http://www.appmaker.example");
		}
    }

    public void OnHelpBtn()
    {
        Debug.Log("helpWnd");
        // A new help window is loaded and created on each press as a child of this UI;
        // isActiveHelpPop then blocks all Escape handling in Update.
        GameObject helpWnd = (GameObject)Instantiate(Resources.Load("UI/Prefabs/HelpUI_Ko"));
        helpWnd.transform.parent = gameObject.transform;
        helpWnd.transform.localPosition = new Vector3(0, 0, 0);
        helpWnd.transform.localScale = new Vector3(1, 1, 1);

        CCommon.isActiveHelpPop = true;
    }

    /// <summary>
    /// Flips CCommon.volume between 0 and 1, switches the toggle pair and the listener, and saves
    /// the value under the same sound key Start reads.
    /// </summary>
    public void setSndChangeState()
    {
		if(CCommon.volume == 0)
        {
			CCommon.volume = 1;
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
		}
		else
		{
			CCommon.volume = 0;
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
		}

		AudioListener.volume = CCommon.volume;
		PlayerPrefs.SetInt("sound",CCommon.volume);
		PlayerPrefs.Save();
    }

    public void SetLanguageState() {
        Debug.Log("On Language Btn");

        // Both panels are activated before the slide-in tween plays so the popup is visible during
        // the animation.
        langPopPanel.SetActive(true);
        langBackBtnPanel.SetActive(true);

        TweenPosition tPosLang = langPopWnd.GetComponent<TweenPosition>();
        tPosLang.enabled = true;
        tPosLang.PlayForward();
        isActiveLangPop = true;
    }

    /// <summary>
    /// Plays the slide out and hides the back-button panel at once, but deactivates the popup panel
    /// only after 0.3 seconds; deactivating it immediately would hide it before the reverse tween
    /// shows.
    /// </summary>
    public void OnCloseLangPopBtn() {
        TweenPosition tPosLang = langPopWnd.GetComponent<TweenPosition>();
        tPosLang.PlayReverse();
        langBackBtnPanel.SetActive(false);
        Invoke("InActiveLangPopPanel", 0.3f);
        isActiveLangPop = false;
    }

    /// <summary>
    /// Every language button follows this pattern: set CCommon.language, save its int value under
    /// the language key, show the matching flag and close the popup. The logo and labels change on
    /// the next Update.
    /// </summary>
    public void OnBrazilBtn() {
        Debug.Log("On Brazil Btn");
        CCommon.language = enumLanguage.brazilian;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_brazil";
        OnCloseLangPopBtn();
    }

    public void OnEnglishBtn() {
        Debug.Log("On English Btn");
        CCommon.language = enumLanguage.english;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_usa";
        OnCloseLangPopBtn();
    }

    public void OnFranceBtn() {
        Debug.Log("On France Btn");
        CCommon.language = enumLanguage.french;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_france";
        OnCloseLangPopBtn();
    }

    public void OnGermanBtn() {
        Debug.Log("On German Btn");
        CCommon.language = enumLanguage.german;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_deutsch";
        OnCloseLangPopBtn();
    }

    public void OnJapanBtn() {
        Debug.Log("On Japan Btn");
        CCommon.language = enumLanguage.japanese;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_japan";
        OnCloseLangPopBtn();
    }

    public void OnKoreaBtn() {
        Debug.Log("On Korea Btn");
        CCommon.language = enumLanguage.korean;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_korea";
        OnCloseLangPopBtn();
    }

    public void OnRussiaBtn() {
        Debug.Log("On Russia Btn");
        CCommon.language = enumLanguage.russian;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_russia";
        OnCloseLangPopBtn();
    }

    public void OnSpainBtn() {
        Debug.Log("On Spain Btn");
        CCommon.language = enumLanguage.spanish;
        PlayerPrefs.SetInt("language", (int)CCommon.language);
        PlayerPrefs.Save();
        krBtn.GetComponent<UIButton>().normalSprite = "flag_spain";
        OnCloseLangPopBtn();
    }

    /// <summary>
    /// Enables the tweens disabled in Start and plays them forward; isCredit lets Escape close the
    /// credits.
    /// </summary>
    public void OnCreditBtn()
    {
        TweenAlpha tAlpha = creditBgObj.GetComponent<TweenAlpha>();
        tAlpha.enabled = true;
        tAlpha.PlayForward();
        TweenPosition tPos = creditObj.GetComponent<TweenPosition>();
        tPos.enabled = true;
        tPos.PlayForward();
        isCredit = true;
        Debug.Log("OpenCredit :"+isCredit);
    }

    /// <summary>
    /// Plays the same tweens in reverse; they stay enabled after closing.
    /// </summary>
    public void OnCloseCredit()
    {
        TweenAlpha tAlpha = creditBgObj.GetComponent<TweenAlpha>();
        tAlpha.PlayReverse();
        TweenPosition tPos = creditObj.GetComponent<TweenPosition>();
        tPos.PlayReverse();
        isCredit = false;
        Debug.Log("CloseCredit :"+isCredit);
    }

    /// <summary>
    /// Disconnects only when online; the buttons swap on the next Update poll after the state
    /// changes.
    /// </summary>
    public void OnLogOutBtn()
    {
        Debug.Log("On Log-Out Btn");
        if (CGameCenter.isOnline()) {
            SA_Singleton<GooglePlayConnection>.instance.disconnect();
        }
    }

	public void OnLogInBtn()
	{
		Debug.Log("On Log-In Btn");
        if (!CGameCenter.isOnline()) {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
	}

    /// <summary>
    /// Shows the shop popup made in Start and lets CShopPop prepare itself; isActiveShopPop lets
    /// Escape close the shop.
    /// </summary>
    public void OnShopPopBtn()
    {
        Debug.Log("On Shop Pop Btn");
        shopPop.SetActive(true);
        shopPop.GetComponent<CShopPop>().SetActivePop();
        CCommon.isActiveShopPop = true;
    }

	/// <summary>
	/// Requests a connection when offline, then asks CGameCenter to show the leaderboard in the
	/// same call without waiting for a connection result.
	/// </summary>
	public void OnRankBtn()
	{
		Debug.Log("On Rank Btn");
	
        if (!CGameCenter.isOnline()) {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
        CGameCenter.ShowLeaderboard();
	}

	/// <summary>
	/// Same connect-then-show steps as OnRankBtn, for achievements.
	/// </summary>
	public void OnAchieveBtn()
	{
		Debug.Log("On Achieve Btn");

        if (!CGameCenter.isOnline()) {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }

        CGameCenter.ShowAchievement();
    }
}
