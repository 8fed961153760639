/*
 * Plays a timed intro scene, then hands over to the title screen. Start reads the sound setting,
 * fills the texts and schedules every step with Invoke: four lines of dialogue appear in turn, a
 * servant slides out, the hero group slides in and the screen fades to black. At 29 s OnSkipBtn
 * switches the UI to title mode. The dialogue steps share sayCnt, which selects both the bubble
 * layout and the line of text shown.
 */
using UnityEngine;

public class CIntro : MonoBehaviour
{
	private CUiManager			uiManager;
	public UILabel				introText_1;
	public UILabel				introText_2;
	private int					sayCnt;
	public GameObject			sayBg;
	public UILabel				sayTxt;
	public GameObject			servant;
	public GameObject			heroGroup;
	public UISprite				fadeSpr;
	private string[]text = new string[4];

	// Use this for initialization
	void Start ()
	{
		//사운드 켜기
		int iSound = PlayerPrefs.GetInt("sound",1);
		
		// Any stored value other than 1 mutes audio, and a missing key counts as 1.
		if(iSound == 1)
		{
			CCommon.volume = 1;
		}
		else
		{
			CCommon.volume = 0;
		}
		AudioListener.volume = CCommon.volume;


		uiManager = GameObject.Find ("UI Root").GetComponent<CUiManager>();
		fadeSpr.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		SetText();
		sayCnt = 0;
		sayTxt.text = string.Empty;
		sayTxt.gameObject.SetActive(false);
		sayBg.SetActive(false);
		Invoke("IncreaseSayCnt", 9.5f);
		Invoke("ClearSay", 13.5f);
		Invoke("IncreaseSayCnt", 14.5f);
		Invoke("ClearSay", 16.5f);
		Invoke("IncreaseSayCnt", 17.5f);
		Invoke("ClearSay", 19.5f);
		InvokeRepeating("UpdateOutServant", 19.5f, 0.01666f);
		InvokeRepeating("UpdateAppearHero", 21.0f, 0.01666f);
		Invoke("IncreaseSayCnt", 22.0f);
		InvokeRepeating("Fadeout", 26.0f, 0.01666f);

		Invoke("OnSkipBtn", 29.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void SetSay()
	{
		sayTxt.gameObject.SetActive(true);
		// sayCnt is 1-based here, so it must be 1 to 4 when this runs; IncreaseSayCnt raises it
		// before calling.
		sayTxt.text = text[sayCnt - 1];
		print(sayTxt);
		sayTxt.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
	}

	void SetText()
	{
		introText_1.text = CDataBase.getText(124);
		introText_2.text = CDataBase.getText(125);

		text[0] = CDataBase.getText(126);
		text[1] = CDataBase.getText(127);
		text[2] = CDataBase.getText(128);
		text[3] = CDataBase.getText(129);
		if(CCommon.language == enumLanguage.korean)
		{
			// Typing speed differs per language: Korean types at 20 characters per second,
			// Japanese at 24 and every other language at 35.
			sayTxt.gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 20;
		}
		else if(CCommon.language == enumLanguage.japanese)
		{
			sayTxt.gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 24;
		}
		else
		{
			sayTxt.gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 35;
		}
	}

	void IncreaseSayCnt()
	{
		sayCnt++;
		// Each count picks the bubble sprite, width and position, and the text is always 50
		// narrower and 25 to the right of the bubble; count 1 uses a 1000 wide bubble at x -464
		// and text 950 wide at x -439.
		if(sayCnt == 1)
		{
			sayBg.GetComponent<UISprite>().spriteName = "kingSay";
			sayBg.GetComponent<UISprite>().width = 1000;
			sayBg.transform.localPosition = new Vector2(-464, 15);
			sayTxt.width = 950;
			sayTxt.gameObject.transform.localPosition = new Vector2(-439, 190);
		}
		if(sayCnt == 2)
		{
			sayBg.GetComponent<UISprite>().spriteName = "kingSay";
			sayBg.GetComponent<UISprite>().width = 700;
			sayBg.transform.localPosition = new Vector2(-464, 15);
			sayTxt.width = 650;
			sayTxt.gameObject.transform.localPosition = new Vector2(-439, 190);
		}
		if(sayCnt == 3)
		{
			sayBg.GetComponent<UISprite>().spriteName = "servantSay";
			sayBg.GetComponent<UISprite>().width = 600;
			sayBg.transform.localPosition = new Vector2(-140, 15);
			sayTxt.width = 550;
			sayTxt.gameObject.transform.localPosition = new Vector2(-115, 190);
		}
		if(sayCnt == 4)
		{
			sayBg.GetComponent<UISprite>().spriteName = "heroSay";
			sayBg.GetComponent<UISprite>().width = 600;
			sayBg.transform.localPosition = new Vector2(-464, 15);
			sayTxt.width = 550;
			sayTxt.gameObject.transform.localPosition = new Vector2(-439, 190);
		}
		sayBg.SetActive(true);
		SetSay();
	}

	void ClearSay()
	{
		sayBg.SetActive(false);
		sayTxt.text = string.Empty;
		sayTxt.gameObject.SetActive(false);
	}

	void UpdateOutServant()
	{
		servant.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		Vector3 position = servant.transform.localPosition;
		// Moves 20 units per tick, at about 60 ticks per second. A step can pass 1000, for example
		// from 990 to 1010, and the next tick snaps it back to 1000.
		if(position.x < 1000.0f)
		{
			position.x += 20.0f;
		}
		else
		{
			position.x = 1000.0f;
		}
		servant.transform.localPosition = position;
	}

	void UpdateAppearHero()
	{
		Vector3 position = heroGroup.transform.localPosition;
		if(position.x > 0)
		{
			position.x -= 20.0f;
		}
		else 
		{
			position.x = 0.0f;
		}
		heroGroup.transform.localPosition = position;
	}

	void Fadeout()
	{
		Color color = fadeSpr.color;
		// Alpha grows by 0.02 per tick, so the black sprite is fully opaque after 50 ticks, under
		// one second after the fade starts at 26 s.
		color.a += 0.02f;
		fadeSpr.color = color;
	}

	public void OnSkipBtn()
	{
		CCommon.isFirstRun = false;
		uiManager.SetUI(UiMode.UM_TITLE);
		CADManager.instance.Show();
	}

}
