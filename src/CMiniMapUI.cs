/*
 * Stage-map screen where the player picks areas and waves, opens chests, visits the shop and runs
 * the report-king reset that trades progress for medals. Every frame, Update rebuilds the lock and
 * star state of the area buttons and of the ten wave buttons in the selected area, using
 * CCommon.maxStage and CCommon.starCollect. It also sends Escape to the topmost open popup. Popups
 * open with a forward TweenPosition and close with a reverse one, and are deactivated 0.2 s later.
 * selectStageIndex, set by SetSelectStageIndex, is the first stage of the area and offsets every
 * wave button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMiniMapUI : MonoBehaviour {

	public CStageBtn[] stageBtn;
	public GameObject popPanel;
	public GameObject popBackBtnPanel;
	public GameObject popBg;
	public UILabel[] difficultModeBtnTxt = new UILabel[3];
	
	public GameObject reportKingPopPanel;
	public GameObject reportKingPopBlackBg;
	public CWaveBtn[] easyWaveBtn = new CWaveBtn[10];
	public CWaveBtn[] hardWaveBtn = new CWaveBtn[10];
	public CWaveBtn[] hellWaveBtn = new CWaveBtn[10];
	public GameObject[] chest = new GameObject[6];
	public UILabel medalNum;
	/// <summary>
	/// Zero-based first stage of the selected area, which is also the value SetStageName maps to a
	/// name; OnCloseBtn resets it to 0.
	/// </summary>
	private int selectStageIndex;
	public UILabel stageName;
	public UIToggle[] difficultModeBtn;
	public GameObject chestAni;
	public GameObject rewardPopGem;
	public GameObject rewardPopCoin;
	public UILabel rewardPopTxt;
	public GameObject shopPopPrefab;
	private GameObject shopPop;
	public UIButton achieveBtn;
	private 	 bool	isActiveStagePop;
	public GameObject noAdInfoPanel;
	public UILabel noAdInfoTxt;

	public UILabel haveStarTxt;
	public UIButton reportKingBtn;
	public UILabel reportKingTxt;
	public UILabel reportKingRewardInfoTxt;
	public UILabel reportKingPopWarningTxt;
	public UILabel reportKingPopOkTxt;
	public UILabel reportKingPopCancelTxt;
	public UILabel reportKingPopTotalLevelTxt;
	public UILabel reportKingPopTitleTxt;
	public UIButton reportKingPopOkBtn;

	private	 bool	isReportkingPop;
	/// <summary>
	/// Medal count computed when the report-king popup opens and used unchanged when OK is pressed.
	/// </summary>
	private 	 int	medalCount;
	public GameObject reportEvent;

	// Use this for initialization
	void Start()
	{
		reportKingRewardInfoTxt.text = CDataBase.getText(148);
		reportKingPopWarningTxt.text = CDataBase.getText(143);
		reportKingPopOkTxt.text = CDataBase.getText(144);
		reportKingPopCancelTxt.text = CDataBase.getText(145);
		reportKingPopTotalLevelTxt.text = CDataBase.getText(149);
		reportKingPopTitleTxt.text = CDataBase.getText(150);
		SetReportKingData();

		difficultModeBtnTxt[0].trueTypeFont  = CCommon.SetFont();
		difficultModeBtnTxt[1].trueTypeFont  = CCommon.SetFont();
		difficultModeBtnTxt[2].trueTypeFont  = CCommon.SetFont();
		difficultModeBtnTxt[0].text  = CDataBase.getText(12);
		difficultModeBtnTxt[1].text  = CDataBase.getText(13);
		difficultModeBtnTxt[2].text  = CDataBase.getText(14);

		TweenPosition tweenTrans = popBg.GetComponent<TweenPosition>();
		tweenTrans.enabled = false;
		SetInActivePop();

		isReportkingPop = false;
		TweenPosition TweenTrans = reportKingPopPanel.GetComponent<TweenPosition>();
		TweenTrans.enabled = false;
		SetInActiveReportKingPop();

		chestAni.SetActive(false);
		for(int i = 0; i <6;i++)
		{
			chest[i].SetActive(false);
		}
		// A chest shows only after three or more plays; Random.Range with ints excludes the upper
		// bound, so the index is 0 to 5.
		if(CCommon.playCnt >= 3)
		{
			SetActiveChest(Random.Range(0,6));
		}

		// The shop popup is built once here, parented under this object and kept hidden until
		// OnShopPopBtn shows it.
		shopPop = (GameObject)GameObject.Instantiate(shopPopPrefab);
		shopPop.transform.parent = gameObject.transform;
		shopPop.transform.localPosition = Vector3.zero;
		shopPop.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		shopPop.SetActive(false);

		noAdInfoTxt.text = CDataBase.getText(123);
	}


	// Update is called once per frame
	void Update ()
	{
		// The no-ad notice shows only in the free build without an in-app purchase, and only while
		// the stage popup is open.
		if(CCommon.isFree == true && CCommon.inAppPurchase == 0)
		{
			if(isActiveStagePop == true)
			{
				noAdInfoPanel.SetActive(true);
			}
			else
			{
				noAdInfoPanel.SetActive(false);
			}
		}
		else
		{
			noAdInfoPanel.SetActive(false);
		}

		achieveBtn.isEnabled = true;

		for( int i = 0; i < stageBtn.Length; i++)
		{
			// Area i starts at stage i*10+1 and unlocks once maxStage passes i*10; maxStage 15
			// unlocks areas 0 and 1 and locks area 2.
			if(CCommon.maxStage <= (i * 10))
			{
				stageBtn[i].ChangeLockStage(true);
			}
			else
			{
				stageBtn[i].ChangeLockStage(false);
			}
		}
		
		for( int i = 0 ; i < 10 ; i++)
		{
			easyWaveBtn[i].SetStage(selectStageIndex + i + 1);
			hardWaveBtn[i].SetStage(selectStageIndex + i + 1);
			hellWaveBtn[i].SetStage(selectStageIndex + i + 1);
			// Wave buttons show stage numbers counted from 1 but read starCollect with zero-based
			// indexes: with selectStageIndex 10, button 0 is stage 11 and reads column 10.
			if(CCommon.maxStage < (selectStageIndex + i + 1))
			{
				easyWaveBtn[i].ChangeLockWave(true);
				hardWaveBtn[i].ChangeLockWave(true);
				hellWaveBtn[i].ChangeLockWave(true);
				easyWaveBtn[i].SetStar(0);
				hardWaveBtn[i].SetStar(0);
				hellWaveBtn[i].SetStar(0);
			}
			else
			{
				easyWaveBtn[i].ChangeLockWave(false);
				// Hard opens only after the same stage has an easy star, and hell only after it
				// has a hard star; locked stages show zero stars.
				if(CCommon.starCollect[0,selectStageIndex + i] > 0)
				{
					hardWaveBtn[i].ChangeLockWave(false);
				}
				else
				{
					hardWaveBtn[i].ChangeLockWave(true);
				}
				
				if(CCommon.starCollect[1,selectStageIndex + i] > 0)
				{
					hellWaveBtn[i].ChangeLockWave(false);
				}
				else
				{
					hellWaveBtn[i].ChangeLockWave(true);
				}
				
				easyWaveBtn[i].SetStar(CCommon.starCollect[0,selectStageIndex + i]);
				hardWaveBtn[i].SetStar(CCommon.starCollect[1,selectStageIndex + i]);
				hellWaveBtn[i].SetStar(CCommon.starCollect[2,selectStageIndex + i]);
			}
		}


		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			// Escape does nothing while the daily quest or event popup is open. Otherwise it
			// closes the stage popup, the shop or the report-king popup, in that priority, and
			// with none of them open it goes back to title mode.
			if(CCommon.isActiveDailyQuestPop == false && CCommon.isActiveDCEventPop == false)
			{
				if(isActiveStagePop == true)
				{
					OnCloseBtn();
				}
				else if(CCommon.isActiveShopPop == true)
				{
					shopPop.GetComponent<CShopPop>().OnCloseBtn();
				}
				else if(isReportkingPop == true)
				{
					OnReportKingPopCancelBtn();
				}
				else
				{
					OnBackBtn();
				}
			}
		}
	}

	void SetReportKingData()
	{
		// Sums the stars of all 200 stages on all three difficulties; the label shows this total
		// against 150, the star count worth one extra medal.
		int totalStar=  0;
		for( int i = 0; i < 200; i++)
		{
			totalStar += CCommon.starCollect[0,i];
			totalStar += CCommon.starCollect[1,i];
			totalStar += CCommon.starCollect[2,i];
		}
		haveStarTxt.text = totalStar + " / 150";

		// OK stays disabled until maxStage exceeds 60; the label shows maxStage minus one, so
		// maxStage 61 reads 60 / 60.
		if(CCommon.maxStage > 60)
		{
			reportKingPopOkBtn.isEnabled = true;
		}
		else
		{
			reportKingPopOkBtn.isEnabled = false;
		}

		reportKingTxt.text = CDataBase.getText(147) + "(" + (CCommon.maxStage -1) + " / 60)";
	}

	void SetActivePop()
	{
		popPanel.SetActive(true);
		popBackBtnPanel.SetActive(true);
		int difficulty = (int)CCommon.difficulty;
		// The toggle whose index equals the stored difficulty is set to start active, so the popup
		// shows the last choice.
		for(int i = 0; i < difficultModeBtn.Length; i++)
		{
			difficultModeBtn[i].startsActive = false;
			if(difficulty == i)
			{
				difficultModeBtn[i].startsActive = true;
			}
		}
		CADManager.mode = enumBannerMode.stage_select;
	}

	void SetInActivePop()
	{
		popPanel.SetActive(false);
		popBackBtnPanel.SetActive(false);
		CADManager.mode = enumBannerMode.none;
	}

	void SetActiveReportKingPop()
	{
		TweenPosition TweenTrans = reportKingPopPanel.GetComponent<TweenPosition>();
		TweenTrans.enabled = true;
		TweenTrans.PlayForward();

		reportKingPopPanel.SetActive(true);
		reportKingPopBlackBg.SetActive(true);

		medalCount = 1;
		int totalStar=  0;
		for( int i = 0; i < 200; i++)
		{
			totalStar += CCommon.starCollect[0,i];
			totalStar += CCommon.starCollect[1,i];
			totalStar += CCommon.starCollect[2,i];
		}
		// Medals are 1, plus one per 150 stars, plus one per 1000 summed unit levels; 320 stars
		// and levels summing to 2500 give 1 + 2 + 2 = 5. At maxStage 60 or less the count is 0.
		medalCount += Mathf.FloorToInt(totalStar / 150f);

		int totalLevel = 0;
		for(int i = 0; i < CCommon.unitList.Count; i++)
		{
			totalLevel += CCommon.unitList[i].level;
		}

		medalCount += Mathf.FloorToInt(totalLevel / 1000f);

		if(CCommon.maxStage <= 60)
		{
			medalCount = 0;
		}

		medalNum.text = "X " + medalCount;
	}

	void SetInActiveReportKingPop()
	{
		reportKingPopPanel.SetActive(false);
		reportKingPopBlackBg.SetActive(false);
	}

	void CloseReportKingPop()
	{
		TweenPosition TweenTrans = reportKingPopPanel.GetComponent<TweenPosition>();
		TweenTrans.enabled = true;
		TweenTrans.PlayReverse();

		// Deactivation waits 0.2 s so the reverse tween can play first.
		Invoke("SetInActiveReportKingPop", 0.2f);

		isReportkingPop = false;
	}

	public void	SetStageName(int	num)
	{
		string tempStr = string.Empty;
		// Only multiples of 10 from 0 to 130 have names: 0 to 110 map to text ids 16 to 27, and
		// 120 and 130 map to 139 and 140. Any other value clears the label.
		if(num == 0)
		{
			tempStr = CDataBase.getText(16);
		}
		if(num == 10)
		{
			tempStr = CDataBase.getText(17);
		}
		if(num == 20)
		{
			tempStr = CDataBase.getText(18);
		}
		if(num == 30)
		{
			tempStr = CDataBase.getText(19);
		}
		if(num == 40)
		{
			tempStr = CDataBase.getText(20);
		}
		if(num == 50)
		{
			tempStr = CDataBase.getText(21);
		}
		if(num == 60)
		{
			tempStr = CDataBase.getText(22);
		}
		if(num == 70)
		{
			tempStr = CDataBase.getText(23);
		}
		if(num == 80)
		{
			tempStr = CDataBase.getText(24);
		}
		if(num == 90)
		{
			tempStr = CDataBase.getText(25);
		}
		if(num == 100)
		{
			tempStr = CDataBase.getText(26);
		}
		if(num == 110)
		{
			tempStr = CDataBase.getText(27);
		}
		if(num == 120)
		{
			tempStr = CDataBase.getText(139);
		}
		if(num == 130)
		{
			tempStr = CDataBase.getText(140);
		}

		stageName.text = tempStr;
	}

	public void	SetSelectStageIndex(int	num)
	{
		selectStageIndex = num;
		SetStageName(num);
	}

	public int	GetSelectStageIndex()
	{
		return selectStageIndex;
	}

	void SetInActiveChestAni()
	{
		chestAni.SetActive(false);
	}

	void SetActiveChest(int _chestNum)
	{
		for(int i = 0; i < 6; i++)
		{
			chest[_chestNum].SetActive(false);
		}
		chest[_chestNum].SetActive(true);
	}

	public void SetReward(string _reward, decimal qnt)
	{
		Debug.Log("reward Setting");
		// Any other reward string leaves both icons as they were; the amount is formatted with
		// thousands separators.
		if(_reward == "gem" )
		{
			rewardPopCoin.SetActive(false);
			rewardPopGem.SetActive(true);
		}
		if(_reward == "gold")
		{
			rewardPopCoin.SetActive(true);
			rewardPopGem.SetActive(false);
		}
		rewardPopTxt.text = qnt.ToString("#,##0");
	}

	public void OnBackBtn()
	{
		GameObject temp = GameObject.Find("ModeControl");
		if(temp != null)
		{
			// Switches mode by sending a message to a ModeControl object; if none exists, Back
			// does nothing.
			temp.SendMessage("Set", "TitleMode");
		}
	}

	public	void	OnAreaBtn()
	{
		SetActivePop();
		TweenPosition tweenTrans= popBg.GetComponent<TweenPosition>();
		tweenTrans.enabled = true;
		tweenTrans.PlayForward();	


		Debug.Log(gameObject.name);
		isActiveStagePop = true;
	}

	public	void	OnCloseBtn()
	{
		TweenPosition tweenTrans = popBg.GetComponent<TweenPosition>();
		tweenTrans.enabled = true;
		tweenTrans.PlayReverse();

		Invoke("SetInActivePop", 0.2f);
		selectStageIndex = 0;
		isActiveStagePop = false;
	}

	public void OnDifficultyEasyBtn()
	{
		CCommon.difficulty = enumDifficulty.easy;
	}

	public void	OnDifficultyHardBtn()
	{
		CCommon.difficulty = enumDifficulty.normal;
	}

	public void	OnDifficultyHellBtn()
	{
		CCommon.difficulty = enumDifficulty.hard;
	}

	public void OnRankBtn()
	{
		Debug.Log("On Rank Btn");
		// A connection is requested only when offline, and the leaderboard call follows right
		// after it.
		if(CGameCenter.isOnline() == false)
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
		CGameCenter.ShowLeaderboard();
	}

	public void OnAchieveBtn()
	{
		Debug.Log("On Achieve Btn");
		if(CGameCenter.isOnline() == false)
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
		CGameCenter.ShowAchievement();
	}

	public void OnChestBtn()
	{
		Debug.Log("On Chest Btn");
		// Opening a chest resets the play counter, so Start shows no chest again until playCnt
		// reaches 3.
		CCommon.playCnt = 0;
		if(Random.Range(0,10) == 0)
		{
			// About 1 in 10 chests gives gems: maxStage/10 + 1 with integer division, so maxStage
			// 45 gives 5. Otherwise the chest gives gold: (4*curStage + 4) * (1 + 0.1 * goldGet
			// level) * 60.
			SetReward("gem", (CCommon.maxStage / 10 + 1));
			CCommon.curGem += CCommon.maxStage / 10 + 1;
		}
		else
		{
			// With curStage 9 and goldGet level 5, (36 + 4) * 1.5 = 60, and times 60 gives 3,600
			// gold.
			decimal gold = (4 * CCommon.curStage + 4) * (1.0m + CCommon.upgrade[(int)enumUpgrade.goldGet].level * 0.1m);
			SetReward("gold", gold * 60); 
			CCommon.curGold += gold * 60;
		}

		CCommon.Save();

		Vector2 tempVec = new Vector2(0.0f, 0.0f);
		// The opening animation is placed on the chest under the pointer, or at the origin if none
		// is hovered. All chests are hidden, and the animation hides after 4.2 s.
		for(int i = 0; i <6; i++)
		{
			if(	UICamera.hoveredObject == chest[i])
			{
				tempVec = chest[i].transform.localPosition;
			}
			chest[i].SetActive(false);
		}

		chestAni.transform.localPosition = tempVec;
		chestAni.SetActive(true);
		Invoke("SetInActiveChestAni", 4.2f);
	}

	public void OnShopPopBtn()
	{
		Debug.Log("On Shop Pop Btn");
		shopPop.SetActive(true);
		shopPop.GetComponent<CShopPop>().SetActivePop();
		// This flag lets Escape in Update close the shop through CShopPop.OnCloseBtn.
		CCommon.isActiveShopPop = true;
	}

	public void OnReportBtn()
	{
		Debug.Log("On Report Btn");
		SetActiveReportKingPop();
		isReportkingPop = true;
	}

	public void OnReportKingPopOkBtn()
	{
		Debug.Log("On Report King Pop Ok Btn");

		CloseReportKingPop();

		// The report event is placed under the UI camera at local origin and scale 1, and its
		// medal counter is reset before any medals are recorded.
		GameObject temp = (GameObject)GameObject.Instantiate(reportEvent);
		GameObject parent = GameObject.Find("UI Root/Camera").gameObject;
		temp.transform.parent = parent.transform;
		temp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		CReport tempScript = temp.GetComponent<CReport>();
		tempScript.ResetMedalNum();
		
		
		
		//randomSet
		
		List<int> tempList = new List<int>();
		// Each medal goes to an independently drawn unit index, so one unit can get several; units
		// receive their medals before their levels are reset below.
		for(int i = 0; i < medalCount; i++)
		{
			tempList.Add(Random.Range(0,CCommon.unitList.Count));
		}
		
		for(int i = 0; i < medalCount; i++)
		{
			CCommon.unitList[tempList[i]].medal++;
			tempScript.SetGetMedalNum(tempList[i]);
		}

		// The reset leaves the first unit at level 1 and all others at 0, zeroes skills, stars and
		// gold, and restarts at stage 1. Calc, Save and SetReportKingData then run on the reset
		// data.
		for(int i = 0; i < CCommon.unitList.Count; i++)
		{
			if(i == 0)
			{
				CCommon.unitList[i].level = 1;
			}
			else
			{
				CCommon.unitList[i].level = 0;
			}
			CCommon.unitList[i].Setting();
		}
		for(int i = 0; i < CCommon.skill.Length; i++)
		{
			CCommon.skill[i].level = 0;
		}
		for(int i = 0; i < 200; i++)
		{
			CCommon.starCollect[0,i] = 0;
			CCommon.starCollect[1,i] = 0;
			CCommon.starCollect[2,i] = 0;
		}
		CCommon.curGold = 0;
		CCommon.maxStage = 1;

		CCommon.Calc();
		CCommon.Save();
		SetReportKingData();
	}

	public void OnReportKingPopCancelBtn()
	{
		Debug.Log("On Report King Pop Cancel Btn");
		CloseReportKingPop();
	}
}
