/*
 * Plays a timed end-of-stage report scene driven entirely by Invoke calls scheduled in Start. The
 * hero group slides in, two speech lines are typed out in turn, the screen fades to black, and
 * then CloseReport shows the reward popup with medal counts. Counts accumulate through
 * ResetMedalNum and SetGetMedalNum and are written to labels only at CloseReport, so they must be
 * recorded before it fires at 12 s. OnOkBtn destroys the whole report.
 */
using UnityEngine;

public class CReport : MonoBehaviour {
	
	private CUiManager 		uiManager;	
	private int		sayCnt;
	public GameObject 	sayBg;
	public UILabel 		sayTxt;
	
	public GameObject 	heroGroup;
	public UISprite 	fadeSpr;
	public GameObject 	pop;
	public GameObject 	palace;
	public UILabel 		rewardInfoTxt;
	public UILabel 		okBtnTxt;
	public UILabel 		rewardPopTitleTxt;

	private string[] text = new string[2];

	public UILabel[] medalnum = new UILabel[8] ;
	/// <summary>
	/// Medal counts per unit index; they must stay the same length as medalnum, since both loops
	/// run to medalnum.Length and index this array.
	/// </summary>
	private int[] unitIndex = new int[8] ;

	void Start () {
		uiManager = GameObject.Find("UI Root").GetComponent<CUiManager>();

		pop.SetActive(false);

		fadeSpr.color = new Color(0.0f,0.0f,0.0f,0.0f);
		
		rewardInfoTxt.text = CDataBase.getText(148);
		okBtnTxt.text = CDataBase.getText(146);
		rewardPopTitleTxt.text = CDataBase.getText(151);

		SetText();

		sayCnt = 0;
		sayTxt.text = string.Empty;
		sayTxt.gameObject.SetActive(false);
		sayBg.SetActive(false);

		// Timeline from Start: hero slide from 1 s, first line at 3 s and cleared at 5.5 s, second
		// line at 6.5 s and cleared at 10.5 s, fade from 11 s, popup at 12 s. The repeating calls
		// keep running until the object is destroyed.
		InvokeRepeating("UpdateAppearHero" , 1 , 0.01666f);
	
		Invoke ("IncreaseSayCnt" , 3);
		Invoke ("ClearSay" , (3+2.5f));

		Invoke ("IncreaseSayCnt"	, (3+3.5f));
		Invoke ("ClearSay" ,(3+ 7.5f));

		InvokeRepeating("Fadeout" , (3+8.0f), 0.01666f);
		Invoke ("CloseReport" , (3+ 9.0f));		
	}
	
	void Update () {
	
	}

	void SetSay()
		{
				sayTxt.gameObject.SetActive(true);
				// Called only after IncreaseSayCnt has incremented sayCnt, so sayCnt 1 reads
				// text[0] and 2 reads text[1].
				sayTxt.text = text[sayCnt-1];

				Debug.Log(sayTxt);
				// Restarts the typewriter so each new line is typed out from its first character.
				sayTxt.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
		}

	void SetText()
		{
				text[0] = CDataBase.getText(141);
				text[1] = CDataBase.getText(142);

				// Typing speed depends on the language: 20 characters per second for Korean, 24
				// for Japanese, 35 for all others.
				if(CCommon.language == enumLanguage.korean)
					{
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
				sayCnt ++;

				// Only counts 1 and 2 change the bubble sprite and size; a later call would reuse
				// the last layout.
				if(sayCnt == 1)
					{
								sayBg.GetComponent<UISprite>().spriteName = "heroSay";
								sayBg.GetComponent<UISprite>().width = 600;
								sayBg.transform.localPosition =  new Vector2(-464,15);
								sayTxt.width =  550;
								sayTxt.gameObject.transform.localPosition = new Vector2(-439,190);
					}

				if(sayCnt == 2)
					{
								sayBg.GetComponent<UISprite>().spriteName = "kingSay";
								sayBg.GetComponent<UISprite>().width = 800;
								sayBg.transform.localPosition =  new Vector2(-464,15);
								sayTxt.width =  750;
								sayTxt.gameObject.transform.localPosition = new Vector2(-439,190);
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

	void UpdateAppearHero()
		{
				Vector3 pos = heroGroup.transform.localPosition;
				// Moves 20 units per tick until x is no longer positive, then snaps to 0. For
				// example, x=50 goes 30, 10, -10, then 0.
				if(pos.x > 0.0f)
					{
								pos.x -= 20;
					}
				else
					{
								pos.x = 0.0f;
					}

				heroGroup.transform.localPosition = pos;
		}

	void Fadeout ()
		{
				Color col = fadeSpr.color;
				
				// Alpha rises by 0.02 per call, roughly 60 calls per second, so from 0 it reaches
				// full opacity after 50 calls, about 0.83 s, before CloseReport at 12 s.
				col.a += 0.02f;
				
				fadeSpr.color = col;
		}

	public void ResetMedalNum()
		{
				for(int i = 0 ; i < medalnum.Length ; i ++)
					{
							unitIndex[i] = 0;
					}
		}

	public void SetGetMedalNum(int _unitIdx)
		{
				// _unitIdx must be 0–7 or the array access throws.
				unitIndex[_unitIdx] ++;
		}

	void SetMedalNum()
		{
				for(int i = 0 ; i < medalnum.Length ; i ++)
					{
							// Shows each count as, e.g., "X 3".
							medalnum[i].text = "X " + unitIndex[i] ;
					}
		}

	public void CloseReport ()
		{
				SetMedalNum ();

				pop.SetActive(true);
				palace.SetActive(false);
		}

	public void OnOkBtn ()
		{
				Destroy(this.gameObject);
		}

}
