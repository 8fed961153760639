/*
 * Runs the in-game HUD: it copies shared static state from CCommon and CDataBase into NGUI
 * widgets, and turns button presses into changes of that state, usually followed by CCommon.Save.
 * Start sets the music, speed and layout, builds one slot per unit and per artifact, and then
 * schedules UpdateUI every 0.05 s. Each UpdateUI pass rewrites the labels, enables purchase
 * buttons by what the player can afford, and drives the "new" markers through
 * CCommon.availableFlag. At wave end, SetActivePopNextWnd shows the chest popup and OnChestBtn
 * pays a random reward. After 4.2 s it either reveals the Next button or, at stage 140, returns
 * home. Pause, home and retry are sent by SendMessage to an object found by the name ModeControl.
 */
using UnityEngine;

public class CGameUI : MonoBehaviour {
	
	public GameObject  pausePanel;
	public GameObject  noAdInfoPanel;
	
	public UILabel		curWave;
	public UISprite		waveBg;

	public UILabel		gameTimeLabel;

	public UILabel		curTicket;
	public UILabel		curGold;
	public UILabel		curMeat;
	public UILabel		maxMeat;

	public UISlider		meatCoolTimeGauge;
	
	public GameObject	unitSlotPrefab;
	public GameObject	unitUiGrid;
	
	public UIPanel		shopScrollPanel;
	public GameObject	shopUiGrid;
	
	public GameObject	artifactItemPrefab;
	public GameObject	artifactUiGrid;

	public UILabel		artifactPrice;
	public UIButton		artifactBuyBtn;
	public UILabel		artifactOffSaleLeftTime;

	public GameObject	getArtifactBtn;

    public UIToggle     autoUseTicketBtn;
	
	/// <summary>
	/// Gem price of a random artifact. UpdateArtifactList sets it to 10 plus 15 per owned artifact,
	/// halved with integer division when artifact50Off is true. With 3 owned it is 55, or 27 on
	/// sale. UpdateUI compares gems against it and OnRandomArtifact charges it.
	/// </summary>
	private int			artifactGemNeed;
	private int			totalArtifactLevel;

	private bool		artifact50Off;
	private CArtifactData	recentArtifact;

	public UIToggle		shopBtn;

	public UIButton		buyTicketBtn;
	public UIButton		buyTicket10Btn;

	/// <summary>
	/// Not serialized; Start fills it by finding the children Button_iap_1 to Button_iap_6 under
	/// shopUiGrid, so those six children must exist.
	/// </summary>
	UIButton[]	iapBtn		= new UIButton[6];
	public UILabel[]	iapPrice	= new UILabel[6];
    
	public GameObject   pauseUI;

	public GameObject	helpCreateUnit;
	public GameObject   helpUpgUnit;

	public UILabel		helpCreateUnitTxt;
	public UILabel		helpUpgUnitTxt;

	public GameObject	unitNewSpr;
	public GameObject	upgNewSpr;
	public GameObject	artifactNewSpr;
	public GameObject	skillNewSpr;
	public GameObject	shopNewSpr;
    
	Sprite[] heroSprSheet;
	Sprite[] artifactIconSheet;
    
	/// <summary>
	/// UpdateUI indexes this in step with CCommon.upgrade, so it needs at least as many entries as
	/// that array.
	/// </summary>
	public GameObject[] upgBtnListSlot	= new GameObject[6];
	public GameObject[] skillBtnListSlot	= new GameObject[3];

	//Only StandAlone
	public GameObject	buyFoodBtn;
	public GameObject	resetSkillCoolBtn;
	public GameObject	speedDefaultBtn;
	public GameObject	speedDoubleBtn;

	/// <summary>
	/// Slot i always shows CCommon.unitList[i]; UpdateUI relies on both lists keeping the same
	/// order and length.
	/// </summary>
	System.Collections.Generic.List<GameObject> unitSlotList	= new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Holds one item per CDataBase.artifact entry in database order; UpdateArtifactList indexes it
	/// with the database index.
	/// </summary>
	System.Collections.Generic.List<CArtifactItem> artifactList	= new System.Collections.Generic.List<CArtifactItem>();

	Vector2 screenSize = new Vector2(Screen.width, Screen.height);

	public GameObject	eftGetArtifact;

	public GameObject	popNextWnd;
	public UILabel		popClearMsg;
	public GameObject  NextBtn;
	public GameObject	rewardTxt;
	public GameObject[]	starAni	    = new GameObject[3];
	/// <summary>
	/// Star count (1 to 3) saved by SetActivePopNextWnd for OnChestBtn, which uses it for the
	/// reward multiplier and the animation index, then sets it back to 0.
	/// </summary>
	int		rewardStarQnty;

	public GameObject[]	rewardBtn	    = new GameObject[3];
	public GameObject[]	rewardAni	    = new GameObject[3];
	public GameObject[]	rewardPopGem	= new GameObject[3];
	public GameObject[]	rewardPopCoin   = new GameObject[3];
	public UILabel[]	rewardPopTxt   = new UILabel[3];
    void Start ()
	{//1. 캐릭 갯수만큼 동적 생성을 하여 정보갱신 2. 이미지 5장->9장으로 추가
		if(CCommon.isDungeonMode){
			this.gameObject.GetComponent<AudioSource>().clip	=(AudioClip) Resources.Load("Sound/bgm_dungeon");
		}else{
			this.gameObject.GetComponent<AudioSource>().clip	=(AudioClip) Resources.Load("Sound/bgm_game");
		}
		this.gameObject.GetComponent<AudioSource>().Play();
		
		// A free build with no in-app purchase made centres the pause panel and shows the no-ad
		// panel; otherwise the panel moves 320 units left and the info panel is hidden.
		if(CCommon.isFree == true && CCommon.inAppPurchase == 0){
			pausePanel.transform.localPosition	= new Vector2( 0, 20 );
			noAdInfoPanel.SetActive(true);
		}else{
			pausePanel.transform.localPosition	= new Vector2( -320, 20 );
			noAdInfoPanel.SetActive(false);			
		}
		
		popNextWnd.transform.localPosition	= new Vector2( 0, -300 );
        // The speed flag lives in CCommon, so a speed chosen with OnSpeedBtn carries over when
        // this UI starts again.
        if (CCommon.isDoubleSpeed)
        {
            Time.timeScale = 2.0f;
            speedDefaultBtn.SetActive(false);
            speedDoubleBtn.SetActive(true);
        }
        else
        {
            Time.timeScale = 1.0f;
            speedDefaultBtn.SetActive(true);
            speedDoubleBtn.SetActive(false);
        }

		if(CCommon.isDungeonMode){
			waveBg.color = new Color(1,1,1);
		}
		else{
			if(CCommon.difficulty == enumDifficulty.easy){
				waveBg.color = new Color(0.7f, 0.83f, 0.62f);
			}
			if(CCommon.difficulty == enumDifficulty.normal){
				waveBg.color = new Color(0.9f, 0.79f, 0.56f);
			}
			if(CCommon.difficulty == enumDifficulty.hard){
				waveBg.color = new Color(0.87f, 0.67f, 0.65f);
			}
		}
		
		// All markers start hidden; the first UpdateUI pass turns on the ones whose flags it
		// raises.
		ShowHideNewUnit(false);
		ShowHideNewUpg(false);
		ShowHideNewSkill(false);
		ShowHideNewArtifact(false);
		ShowHideNewShop(false);
		
		heroSprSheet	= Resources.LoadAll<Sprite>("player_icon");

		for(int i = 0; i < CCommon.unitList.Count; i++) {
			GameObject obj = Instantiate(unitSlotPrefab) as GameObject;
			// Setting parent keeps the world transform, so the local position and scale are reset
			// to place the slot cleanly in the grid.
			obj.transform.parent = unitUiGrid.transform;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			CUnitBtn ctrl = obj.GetComponent(typeof(CUnitBtn)) as CUnitBtn;
            if (ctrl)
			{
				// Slot i uses sprite i of player_icon, or sprite i + 8 when the unit has a medal,
				// so unit 2 with a medal shows sprite 10. The table has eight entries, so this
				// indexing covers at most eight units.
				int[] iconIdxList	= new int[]{0, 1, 2, 3, 4, 5, 6, 7};
				int iconIdx	= iconIdxList[i];
				if(CCommon.unitList[i].medal > 0){
					iconIdx	+= 8;
				}
				ctrl.SetData(heroSprSheet[iconIdx], CCommon.unitList[i].level, CCommon.unitList[i].food, CCommon.unitList[i].damage, CCommon.unitList[i].defense, CCommon.unitList[i].price, i, CCommon.unitList[i].medal);
            }
			unitSlotList.Add(obj);
			unitUiGrid.GetComponent<UIGrid>().Reposition();

            // The help pointers are moved under the first slot so they follow it when the grid
            // repositions.
            if (i == 0)
			{
				helpCreateUnit.transform.parent	= obj.transform;
				helpUpgUnit.transform.parent	= obj.transform;
            }

        }

		// The icon sheet must load before MakeArtifactList, because UpdateArtifactList reads icons
		// from it by iconIdx.
		artifactIconSheet	= Resources.LoadAll<Sprite>("artifact_icon");
		MakeArtifactList();

		for(int i = 0; i < upgBtnListSlot.Length; i++)
		{
			CUpgradeBtn ctrl = upgBtnListSlot[i].GetComponent<CUpgradeBtn>();
            if (ctrl)
			{
				// Every slot starts at level 1 and price 1; UpdateUI overwrites both from
				// CCommon.upgrade on its first pass.
				ctrl.SetData(1, 1);
            }
        }
		
		ShowHideHelpCreateUnit();
		ShowHideUpgCreateUnit();
		
		//only stand alone
		buyFoodBtn.SetActive(false);
		resetSkillCoolBtn.SetActive(false);

		// UpdateUI is called at once as well as scheduled, so the labels are filled before the
		// first frame is drawn.
		InvokeRepeating("UpdateUI", 0.0f, 0.05f);
		UpdateUI();
		
		for(int i = 0; i < iapBtn.Length; i++)
		{
			iapBtn[i] = shopUiGrid.transform.FindChild("Button_iap_" + (i + 1)).GetComponent<UIButton>();
		}
	}
	
	public void SetEnableIapBtn(bool _flag)
	{
		for(int i = 0; i < iapBtn.Length; i++)
		{
			iapBtn[i].isEnabled	= _flag;
		}
	}
	
	public void SetEnableGetArtifactBtn(bool _flag)
	{
		getArtifactBtn.GetComponent<UIButton>().isEnabled	= _flag;
	}
	
	public void SetEnableBuyTicketBtn(bool _flag)
	{
		buyTicketBtn.isEnabled	= _flag;
	}
	
	public void SetEnableBuyTicket10Btn(bool _flag)
	{
		buyTicket10Btn.isEnabled	= _flag;
	}
	
	void UpdateUI()
	{
		// Flags 0 to 3 are cleared on every pass and rebuilt below, but this method only raises
		// flags 1 and 2. Flag 4 is not cleared here, so the shop marker keeps whatever value other
		// code sets.
		CCommon.availableFlag[0]	= false;
		CCommon.availableFlag[1]	= false;
		CCommon.availableFlag[2]	= false;
		CCommon.availableFlag[3]	= false;
		
		curTicket.text	= CCommon.curGem.ToString("#,##0");
		curGold.text	= CCommon.curGold.ToString("#,##0");
		curMeat.text	= CCommon.curMeat.ToString("#,##0");
		maxMeat.text	= CCommon.maxMeat.ToString("#,##0");

		curWave.trueTypeFont = CCommon.SetFont ();

		if(CCommon.isDungeonMode){
			curWave.text	= CDataBase.getText(132) + CCommon.curStage;
			curWave.fontSize = 18;
			curWave.effectStyle = UILabel.Effect.None;
			curWave.gameObject.transform.localPosition = new Vector2(0, 26);
		}else{
			curWave.text	= CDataBase.getText(131) + CCommon.curStage;
			curWave.fontSize = 26;
			curWave.effectStyle = UILabel.Effect.Outline8;
			curWave.effectDistance = new Vector2(2, 2);
			curWave.effectColor = new Color(1,1,1,1);
			curWave.gameObject.transform.localPosition = new Vector2(0, 22);
		}

		for(int i = 0; i < unitSlotList.Count; i++)
		{
			CUnitBtn ctrl = unitSlotList[i].GetComponent(typeof(CUnitBtn)) as CUnitBtn;
			if(ctrl)
			{
				ctrl.UpdateData(CCommon.unitList[i].level, CCommon.unitList[i].food, CCommon.unitList[i].damage, CCommon.unitList[i].defense, CCommon.unitList[i].price, CCommon.unitList[i].medal);
			}
		}
		
		// Text per upgrade index at level 3: index 0 shows "-0.3 Sec.", index 1 "+3", index 2
		// "+30%", index 3 100 + 100 × 30 = 3100, and index 4 5 + 5 × 30 = 155. Other indices get
		// no value text.
		for(int i = 0; i < CCommon.upgrade.Length; i++)
        {
			CUpgradeBtn ctrl = upgBtnListSlot[i].GetComponent<CUpgradeBtn>();
			ctrl.UpdateData(CCommon.upgrade[i].level, CCommon.upgrade[i].price);            
			
			switch(i){
			case 0:
				ctrl.SetValueTxt((-0.1f * CCommon.upgrade[i].level).ToString("N1") + " Sec.");
				break;
			case 1:
				ctrl.SetValueTxt("+" + CCommon.upgrade[i].level.ToString());
				break;
			case 2:
				ctrl.SetValueTxt("+" + (10 * CCommon.upgrade[i].level).ToString() + "%");
				break;
			case 3:
				ctrl.SetValueTxt((100 + (100 * (CCommon.upgrade[i].level * 10))).ToString());
				break;
			case 4:
				ctrl.SetValueTxt((5 + (5 * (CCommon.upgrade[i].level * 10))).ToString());
				break;
			}
			
			// A maxed upgrade is marked through CheckMaxLv; only an upgrade that is not maxed and
			// is affordable raises the upgrade marker.
			if(CCommon.upgrade[i].level >= CCommon.upgrade[i].maxLevel)
			{
				ctrl.CheckMaxLv();
			}else if(CCommon.curGold >= CCommon.upgrade[i].price){
				CCommon.availableFlag[1]	= true;
			}
        }
		
		for(int i = 0; i < CCommon.skill.Length; i++)
        {
			CSkillBtn ctrl = skillBtnListSlot[i].GetComponent<CSkillBtn>();
			ctrl.UpdateData(CCommon.skill[i].level, CCommon.skill[i].value, CCommon.skill[i].coolTime, CCommon.skill[i].coolTimeMax, CCommon.skill[i].levelCost);            
        }
		
		// The gauge is full while meat is at its cap; otherwise it shows 1 minus the elapsed share
		// of the food timer.
		if(CCommon.curMeat == CCommon.maxMeat){
			UpdateMeatGauge(1.0f);
		}else{
			UpdateMeatGauge(1.0f - (CCommon.foodTime / CCommon.maxFoodTime));
		}
		
		UpdateGameTime(CCommon.gameTime);

		for(int i = 0; i < 6; i++){
			iapPrice[i].text	= CCommon.iapInfoPrice[i];
		}

		// These thresholds match the checks in OnBuyTicketBtn and OnBuyTicket10Btn: 100,000 gold
		// for one ticket and 900,000 for ten.
		if(CCommon.curGold < 100000){
			SetEnableBuyTicketBtn(false);
		}else{
			SetEnableBuyTicketBtn(true);
		}

		if(CCommon.curGold < 900000){
			SetEnableBuyTicket10Btn(false);
		}else{
			SetEnableBuyTicket10Btn(true);
		}
		
		// The artifact button is enabled only when gems cover artifactGemNeed and at least one
		// database artifact is still unowned. When gems fall short, the label turns red.
		if(CCommon.curGem >= artifactGemNeed)
		{
			getArtifactBtn.transform.FindChild("Label").GetComponent<UILabel>().color	= new Color(1,1,1,1);

			if(CCommon.artifactList.Count == CDataBase.artifact.Count){
				SetEnableGetArtifactBtn(false);
			}else{
				SetEnableGetArtifactBtn(true);
				CCommon.availableFlag[2]	= true;
			}
		}else{
			SetEnableGetArtifactBtn(false);
			getArtifactBtn.transform.FindChild("Label").GetComponent<UILabel>().color	= new Color(1,0,0,1);
		}
		
		UpdateArtifactList();
		
		ShowHideNewUnit(CCommon.availableFlag[0]);
		ShowHideNewUpg(CCommon.availableFlag[1]);
		ShowHideNewArtifact(CCommon.availableFlag[2]);
		ShowHideNewSkill(CCommon.availableFlag[3]);
		ShowHideNewShop(CCommon.availableFlag[4]);

		//only standalone 
		if(CCommon.curMeat < CCommon.maxMeat / 2 && CCommon.curGem >= 1){
			buyFoodBtn.SetActive(true);
		}else{
			buyFoodBtn.SetActive(false);
		}
		
		// The reset button is hidden first and shown only when the player has at least 3 gems, the
		// cost in OnResetSkillCoolBtn, and any skill is still cooling down.
		resetSkillCoolBtn.SetActive(false);
		if(CCommon.curGem >= 3){
			for(int i = 0; i < CCommon.skill.Length; i++){
				if(CCommon.skill[i].coolTime > 0){
					resetSkillCoolBtn.SetActive(true);
					break;
				}
			}
		}

		// The sale look is reset on every pass, so the normal sprite and an empty time label come
		// back within 0.05 s.
		SetEnableOffSaleArtifactBuyBtn(false);
	}
	
	void Update ()
	{
		// The pause overlay follows CCommon.isPaused every frame, whichever code changed the flag.
		if(CCommon.isPaused == true){
			pauseUI.SetActive(true);
		}else{
			pauseUI.SetActive(false);
		}
		
		// Escape toggles pause by sending the opposite of the current flag to ModeControl.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			GameObject go = GameObject.Find("ModeControl");
			if(go != null)
			{
				go.SendMessage("Pause", !CCommon.isPaused);
			}
		}

		// InApp process
		if(CCommon.inAppProcessEnd)
		{
			SetEnableIapBtn(true);
			CCommon.inAppProcessEnd = false;
		}
	}
	
	public void ShowHideNewUnit(bool _flag)
	{
		unitNewSpr.SetActive(_flag);
	}
	
	public void ShowHideNewUpg(bool _flag)
	{
		upgNewSpr.SetActive(_flag);
	}
	
	public void ShowHideNewArtifact(bool _flag)
	{
		artifactNewSpr.SetActive(_flag);
	}
	
	public void ShowHideNewSkill(bool _flag)
	{
		skillNewSpr.SetActive(_flag);
	}

	public void ShowHideNewShop(bool _flag)
	{
		shopNewSpr.SetActive(_flag);
	}

	/// <summary>
	/// Help pointer 0 is shown only when CCommon.helpFlag[0] equals 1; the text comes from text
	/// code 117 in the current font.
	/// </summary>
	public void ShowHideHelpCreateUnit()
	{
		if(CCommon.helpFlag[0] == 1)		helpCreateUnit.SetActive(true);
		else								helpCreateUnit.SetActive(false);
		
		helpCreateUnitTxt.trueTypeFont = CCommon.SetFont ();
		helpCreateUnitTxt.text = CDataBase.getText(117);
	}
	
	public void ShowHideUpgCreateUnit()
	{
		if(CCommon.helpFlag[1] == 1)		helpUpgUnit.SetActive(true);
		else								helpUpgUnit.SetActive(false);
		
		helpUpgUnitTxt.trueTypeFont = CCommon.SetFont ();
		helpUpgUnitTxt.text = CDataBase.getText(118);
	}
	
	void MakeArtifactList()
	{
        // Builds one slot per database artifact before filling them, so artifactList lines up
        // index for index with CDataBase.artifact.
        for (int i = 0; i < CDataBase.artifact.Count; i++)
		{
			AddArtifactListSlot();
        }

		UpdateArtifactList();
	}
	
	/// <summary>
	/// Every one of the five bottom toggles is set off, and then the toggle that group 1 reported
	/// as active is set on again. This expects some toggle in group 1 to be active.
	/// </summary>
	public void RefreshBottomUI()
	{
		UIToggle[]	tglBtn	= new UIToggle[5];
		tglBtn[0]	= transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_unit").GetComponent<UIToggle>();
		tglBtn[1]	= transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_upgrade").GetComponent<UIToggle>();
		tglBtn[2]	= transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_shop").GetComponent<UIToggle>();
		tglBtn[3]	= transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_artifact").GetComponent<UIToggle>();
		tglBtn[4]	= transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_skill").GetComponent<UIToggle>();
		
		UIToggle	activeTgl	= UIToggle.GetActiveToggle(1);		
		Debug.Log(activeTgl.name);

		for(int i = 0; i < tglBtn.Length; i++)
		{
			tglBtn[i].value	= false;
		}

		activeTgl.value	= true;
	}
	
	void UpdateArtifactList()
	{
        for (int i = 0; i < CDataBase.artifact.Count; i++)
		{
			// An unowned artifact shows level 0 and "+ 0". An owned one shows value × level with
			// two decimals: value 0.5 at level 3 gives "+ 1.50" followed by its unit.
			CArtifactData artifactInfo	= (CArtifactData)CDataBase.artifact[i];
            CArtifact tmp = CCommon.GetArtifactByID(artifactInfo.id);
            if (tmp == null)
            {
                artifactList[i].SetArtifactData(artifactIconSheet[artifactInfo.iconIdx], CDataBase.getText(artifactInfo.nameTextCode), CDataBase.getText(artifactInfo.descTextCode), "+ 0 " + artifactInfo.unit, 0, artifactInfo.maxLevel, i);
            }
            else
            {
                artifactList[i].SetArtifactData(artifactIconSheet[artifactInfo.iconIdx], CDataBase.getText(artifactInfo.nameTextCode), CDataBase.getText(artifactInfo.descTextCode), "+ " + (artifactInfo.value * tmp.level).ToString("N2") + " " + artifactInfo.unit, tmp.level, artifactInfo.maxLevel, i);
            }
        }

		// Recomputed on every UpdateUI pass: it starts at 10 and adds 15 per owned artifact. For
		// example, 4 owned gives 70, and 35 when artifact50Off is true.
		artifactGemNeed	= 10;
		for(int i = 0; i < CCommon.artifactList.Count; i++){
			artifactGemNeed	+= 15;
		}
		
		if(artifact50Off){
			artifactGemNeed	 = artifactGemNeed / 2;
		}

		artifactPrice.text	= artifactGemNeed.ToString();
	}
	
	/// <summary>
	/// Adds one artifact slot to the grid and records its CArtifactItem. Reposition runs after each
	/// add so the grid lays out the new slot.
	/// </summary>
	public void AddArtifactListSlot()
	{
		GameObject obj = Instantiate(artifactItemPrefab) as GameObject;
		obj.transform.parent = artifactUiGrid.transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		CArtifactItem ctrl = obj.GetComponent(typeof(CArtifactItem)) as CArtifactItem;
		artifactList.Add(ctrl);
		artifactUiGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Dungeon mode shows the dungeon score in a large outlined label. Otherwise _time is cut to
	/// whole seconds and shown as minutes:seconds, so 125.7 becomes "02:05".
	/// </summary>
	public void UpdateGameTime(float _time)
	{
		if(CCommon.isDungeonMode){
			gameTimeLabel.text = CCommon.dungeonScore.ToString("#,##0");
			gameTimeLabel.fontSize = 36;
			gameTimeLabel.color = new Color(1, 0.8f, 0);
			gameTimeLabel.effectStyle = UILabel.Effect.Outline8;
			gameTimeLabel.effectDistance = new Vector2(2, 2);
			gameTimeLabel.effectColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		}else{
			gameTimeLabel.text = ( ((int)(_time) / 60).ToString("D2") + ":" + ((int)(_time) % 60).ToString("D2") );
			gameTimeLabel.fontSize = 18;
			gameTimeLabel.color = new Color(0, 0, 0);
			gameTimeLabel.effectStyle = UILabel.Effect.None;
		}
	}

	public void UpdateMeatGauge(float _value)
	{
		meatCoolTimeGauge.value	= _value;
	}

	/// <summary>
	/// Swaps the buy button between the sale sprite and the normal sprite; only the sale state
	/// shows _leftTime.
	/// </summary>
	public void SetEnableOffSaleArtifactBuyBtn(bool _flag, string _leftTime = "")
	{
		if(_flag){
			artifactBuyBtn.normalSprite	= "get_random_artifact_50off";
			artifactOffSaleLeftTime.text = _leftTime;
		}else{
			artifactBuyBtn.normalSprite	= "get_random_artifact";
			artifactOffSaleLeftTime.text = "";
		}
	}
    #region Wave Setting Reward

	/// <summary>
	/// getStar must be 1 to 3, because it picks starAni[getStar - 1] and the chest sprite. One star
	/// shows chest_3, two show chest_2 and three show chest.
	/// </summary>
	public void SetActivePopNextWnd(bool _flag, int _wave, int getStar)
	{
		rewardStarQnty	= getStar;
		Debug.Log("pop next wave wnd");
		// Turning the window off before setting _flag means that showing it again enables it
		// afresh even when it was already active.
		popNextWnd.SetActive(false);
		popNextWnd.SetActive(_flag);
        if (_flag)
		{
            popClearMsg.text = _wave + " " + CDataBase.getText(42);
		}

		// The Next button stays hidden until a chest is opened; OnChestBtn brings it back through
		// ActiveNextBtn.
		NextBtn.SetActive (false);
        
		rewardTxt.SetActive (true);

		for(int i = 0; i < 3; i++)
		{
           rewardAni[i].SetActive(false);
		   starAni[i].SetActive(false);
		}
		starAni[getStar-1].SetActive(true);
        for(int i = 0; i < 3; i++)
		{
			if(getStar == 1){ rewardBtn[i].GetComponent<UIButton>().normalSprite = "chest_3"; }
			if(getStar == 2){ rewardBtn[i].GetComponent<UIButton>().normalSprite = "chest_2"; }
			if(getStar == 3){ rewardBtn[i].GetComponent<UIButton>().normalSprite = "chest"; }
			rewardBtn[i].SetActive(true);
        }
    }

    private void ActiveNextBtn()
    {
        NextBtn.SetActive(true);
        NextBtn.transform.FindChild("ButtonNext").gameObject.SetActive(false);
        // Up to stage 140, easy always offers Next. Other difficulties offer it only when curStage
        // is below maxStage and the star entry at curStage, in the row for difficulty minus one,
        // is above zero.
        if (CCommon.curStage <= 140) //ChapterSystem ActiveNext Btn
        {
            if (CCommon.difficulty == enumDifficulty.easy)
            {
                NextBtn.transform.FindChild("ButtonNext").gameObject.SetActive(true);
            }
            else if (CCommon.curStage < CCommon.maxStage && CCommon.starCollect[(int)(CCommon.difficulty) - 1, CCommon.curStage] > 0)
            {
                NextBtn.transform.FindChild("ButtonNext").gameObject.SetActive(true);
            }
        }
    }

    // The run ends as Home does: after stage 140's chest, or when the base falls.
    private void gameover()
    {
        OnHomeBtn();
    }

    private void InActiveRewardTxt()
    {
        rewardTxt.SetActive(false);
    }
	/// <summary>
	/// Every one of the three pop slots shows the same icon and amount. Any reward string other
	/// than "gem" or "gold" leaves the icons as they were.
	/// </summary>
	public void SetReward(string _reward, decimal qnt)
	{
		Debug.Log("reward Setting");
		for(int i = 0; i < 3; i++){
			if(_reward == "gem"){
				rewardPopCoin[i].SetActive(false);
				rewardPopGem[i].SetActive(true);
			}
			if(_reward == "gold"){
				rewardPopCoin[i].SetActive(true);
				rewardPopGem[i].SetActive(false);
			}
			rewardPopTxt[i].text = qnt.ToString("#,##0");
        }
	}
    #endregion

	public void OnTopShopBtn(){
		shopBtn.value	= true;
	}

	public void OnPopNextWaveBtn(){ //일반모드(WavePopUp)
		Debug.Log("on pop next wave btn");
		CGameMode.instance.SetEndWave();
	}

	public void OnPopRetryBtn(){ //일반모드(WavePopUp)
		Debug.Log("On Pop Retry Btn");
		OnRetryBtn();
	}

	public void OnPopHomeBtn(){ //일반모드(WavePopUp)
		Debug.Log("On Pop Home Btn");
		OnHomeBtn();
	}
    #region Wave Setting Reward
	public void OnChestBtn(){
		// Stars scale the reward: one star gives 0.5, two give 1.0 and three give 1.5.
		decimal mul = 0.5m;
		if(rewardStarQnty == 2){mul = 1.0m;}
		if(rewardStarQnty == 3){mul = 1.5m;}

        // Random.Range with ints excludes 10, so 0 (one draw in ten) gives gems, 1 to 3 (three in
        // ten) give the large gold reward, and 4 to 9 give the small one.
        switch (Random.Range(0, 10))
        {
            #region Gem Rule
            case 0:
                // Gems are curStage * mul / 10 + 1, rounded down. At stage 45 with two stars,
                // 45/10+1 gives 5. With three stars 67.5/10+1 gives 7.
                SetReward("gem", (int)(CCommon.curStage * mul / 10) + 1);
                CCommon.curGem += (int)(CCommon.curStage * mul / 10) + 1;
                break;
            #endregion

            #region Gold Rule
            case 1: case 2: case 3:
                // Gold is goldDrop × 100 × mul, so goldDrop 20 with two stars pays 2,000, and the
                // default case pays 200.
                SetReward("gold", CCommon.goldDrop * 100 * mul);
                CCommon.curGold += CCommon.goldDrop * 100 * mul;
                break;
            #endregion
            default:
                SetReward("gold", CCommon.goldDrop * 10 * mul);
                CCommon.curGold += CCommon.goldDrop * 10 * mul;
                break;
        }
		// The reward is saved before the animation starts, so it is kept even if the player leaves
		// during the effect.
		CCommon.Save();
        #region Choose and Animation Making
		// The chest under the pointer sets where the opening animation plays: -170, 0 or 170. If
		// no chest matches, it plays at 0.
		float xPos	= 0f;
		if(UICamera.hoveredObject == rewardBtn[0]) xPos	= -170f;
        if(UICamera.hoveredObject == rewardBtn[1]) xPos	= 0f;
        if (UICamera.hoveredObject == rewardBtn[2]) xPos = 170f;
		for(int i = 0; i < 3; i++){
			rewardBtn[i].SetActive(false);
        }
		rewardAni[rewardStarQnty - 1].transform.localPosition	= new Vector2(xPos, -90f);
		rewardAni[rewardStarQnty - 1].SetActive(true);
        #endregion
		rewardStarQnty	= 0;

        #region End Wave Control
        
        // Invoke calls these methods by name after 4.2 s, the length of the reward animation.
        // Stage 140 ends the run through gameover; any other stage reveals Next and hides the
        // reward text.
        if(CCommon.curStage == 140)
        {
            Invoke("gameover", 4.2f);
        }
        else
        {
            Invoke("ActiveNextBtn", 4.2f);
            Invoke("InActiveRewardTxt", 4.2f);
        }
        #endregion
    }
    #endregion
	public void OnPauseBtn(){
		GameObject go = GameObject.Find("ModeControl");
		if(go != null)
		{
			go.SendMessage("Pause", true);
		}
	}
	
    #region Confirm
    /// <summary>
    /// Unpauses first and then switches ModeControl to the dungeon lobby or the mini map, depending
    /// on the mode.
    /// </summary>
    public void OnHomeBtn()
    {
        pauseUI.SetActive(false);
        GameObject go = GameObject.Find("ModeControl");
        if (go != null)
        {
            go.SendMessage("Pause", false);
            if (CCommon.isDungeonMode)
            {
                go.SendMessage("Set", "DungeonLobbyMode");
            }
            else
            {
                go.SendMessage("Set", "MiniMapMode");
            }
        }
        CADManager.instance.ShowCount(3);
	}

    #region Confirm
    public void OnRetryBtn()
    {   //일반모드(PauseUI)
		Debug.Log("On Pause Retry Btn");
		pauseUI.SetActive(false);

		GameObject go = GameObject.Find("ModeControl");
		if(go != null)
		{
			go.SendMessage("Pause", false);
		}
		CCommon.curStage--;
		CGameMode.instance.Retry();
	}
    #endregion

	public void OnResumeBtn()
	{
		pauseUI.SetActive(false);

		GameObject go = GameObject.Find("ModeControl");
		if(go != null)
		{
			go.SendMessage("Pause", false);
		}
	}
	
	/// <summary>
	/// Spends one gem to fill meat to maxMeat. It does nothing when gems are zero or fewer.
	/// </summary>
	public void OnBuyFoodBtn(){ //Main UI
		if(CCommon.curGem <= 0){
			return;
		}

		CCommon.curGem--;
		CCommon.curMeat	= CCommon.maxMeat;
		CCommon.Save();
	}

	/// <summary>
	/// Spends three gems to clear the cooldown of every skill and saves.
	/// </summary>
	public void OnResetSkillCoolBtn(){
		Debug.Log("Reset Skill Cool");
		if(CCommon.curGem < 3){
			return;
		}

		CCommon.curGem -= 3;
		for(int i = 0; i < CCommon.skill.Length; i++){
			CCommon.skill[i].coolTime = 0;
		}
		CCommon.Save();
	}

	/// <summary>
	/// Flips between 1× and 2× time scale. The flag is toggled last because it is read to choose
	/// the branch.
	/// </summary>
	public void OnSpeedBtn(){ //Play Speed 1<->2
		if(CCommon.isDoubleSpeed){
			Time.timeScale = 1.0f;
			speedDefaultBtn.SetActive(true);
			speedDoubleBtn.SetActive(false);
		}else{
			Time.timeScale = 2.0f;
			speedDefaultBtn.SetActive(false);
			speedDoubleBtn.SetActive(true);
		}

		CCommon.isDoubleSpeed = !CCommon.isDoubleSpeed;
	}
	/// <summary>
	/// Pauses the game before adding the Korean or English help prefab as a child with a reset
	/// local transform.
	/// </summary>
	public void OnHelpBtn()
    {
        Debug.Log("helpWnd");
        GameObject go = GameObject.Find("ModeControl");
        if (go != null)
        {
            go.SendMessage("Pause", true);
        }

		GameObject helpUI;
		if(CCommon.language == enumLanguage.korean){
			helpUI	= Instantiate(Resources.Load("UI/Prefabs/HelpUI_Ko")) as GameObject;
		}else{
			helpUI	= Instantiate(Resources.Load("UI/Prefabs/HelpUI_En")) as GameObject;
		}
		helpUI.transform.parent = gameObject.transform;
		helpUI.transform.localPosition = new Vector3(0, 0, 0);
		helpUI.transform.localScale = new Vector3(1, 1, 1);
	}
	#endregion
	
	void UpgradeLevelUp(enumUpgrade _upgType)
	{
		// An upgrade needs enough gold and a level below maxLevel. After paying, Calc recomputes
		// the derived stats before saving, and then the base and tower are recalculated.
		if(CCommon.curGold >= CCommon.upgrade[(int)_upgType].price && CCommon.upgrade[(int)_upgType].level < CCommon.upgrade[(int)_upgType].maxLevel)
		{
			CCommon.curGold -= CCommon.upgrade[(int)_upgType].price;
			
			CCommon.upgrade[(int)_upgType].level += 1;
			
			CCommon.Calc();
			CCommon.Save();
			CGameMode.instance.CalcBaseAndTower();
		}
	}
	
	public void OnUpgradeMaxFoodBtn()
	{
		Debug.Log("OnUpgradeMaxFoodBtn");
		UpgradeLevelUp(enumUpgrade.foodMax); //provide more food
	}

	public void OnUpgradeFoodSpeedBtn()
	{
		Debug.Log("OnUpgradeFoodSpeedBtn");
		UpgradeLevelUp(enumUpgrade.foodGrow); //food grow fast
	}

	public void OnUpgradeGainGoldBtn()
	{
		Debug.Log("OnUpgradeGainGoldBtn");
		UpgradeLevelUp(enumUpgrade.goldGet); //more gold to kill
	}
	
	public void OnUpgradeBaseUpBtn()
	{
		Debug.Log("OnUpgradeGainGoldBtn");
		UpgradeLevelUp(enumUpgrade.baseUp); 
	}
	
	public void OnUpgradeBowTowerBtn()
	{
		Debug.Log("OnUpgradeGainGoldBtn");
		UpgradeLevelUp(enumUpgrade.bowTower);
	}
	
	public void OnRandomArtifact()
	{
		//item pick for random
		int 	i;
		// This first pick is always replaced inside the loop.
		CArtifactData artifact =(CArtifactData)CDataBase.artifact[Random.Range(0, CDataBase.artifact.Count)];

		int		nTryCount	= 0;	// try flag
		bool	bFinFlag	= true;	// for finding artifiact flag
		// Draws random database artifacts until it finds one that is not owned, then adds it at
		// level 1 and leaves the loop. After 2000 owned draws it returns without charging or
		// saving anything.
		while(bFinFlag == true)
		{
			// Checking Max try value
			nTryCount	++;
			if(nTryCount > 2000) return;//다 보유중이면 더이상 진행 의미 없음 2000이상 루프돌기시작하면 보유중인거 이기때문에 return

			// set default flags 
			bFinFlag = false;

			// find artifact
			artifact = (CArtifactData)CDataBase.artifact[Random.Range(0, CDataBase.artifact.Count)];

			for(i = 0; i < CCommon.artifactList.Count; i++){
				if(artifact.id == CCommon.artifactList[i].id){
					bFinFlag = true;
					break;
				}
			}
			if(bFinFlag == true)continue;

			// new owned artifact
			CArtifact	newArtifact	= new CArtifact();

			//Add
			newArtifact.id = artifact.id;
			newArtifact.level = 1;
			CCommon.artifactList.Add(newArtifact);
		}

        // Each unit runs Setting again after the new artifact is added. There is no gem check
        // here, so the purchase depends on UpdateUI having enabled the button only when gems cover
        // the price.
        for (i = 0; i < CCommon.unitList.Count; i++)
        {
            CCommon.unitList[i].Setting();
        }
		CCommon.curGem -= artifactGemNeed;
		CCommon.Save();

		GameObject obj = Instantiate(eftGetArtifact) as GameObject;
		obj.transform.parent = GameObject.Find("UI Root/Camera").transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The reveal effect is parented to the UI camera and destroyed after 2.1 s.
		Destroy(obj, 2.1f);

		CEftGetArtifact ctrl = obj.GetComponent<CEftGetArtifact>();
		ctrl.SetArtifactData(CDataBase.getText(artifact.nameTextCode), artifactIconSheet[artifact.iconIdx]);
		
		UpdateArtifactList();
		CCommon.Calc();
	}
	
	/// <summary>
	/// Trades 100,000 gold for one gem through CItemManager; with less gold it does nothing.
	/// </summary>
	public void OnBuyTicketBtn()
	{
		if(CCommon.curGold < 100000){
			return;
		}
		
		CCommon.curGold -= 100000;
		CItemManager.instance.BuyGem(1);

		CCommon.Save();

		Debug.Log("Buy Ticket 1 Btn");
	}
	
	/// <summary>
	/// Trades 900,000 gold for ten gems through CItemManager; with less gold it does nothing.
	/// </summary>
	public void OnBuyTicket10Btn()
	{
		if(CCommon.curGold < 900000){
			return;
		}
		
		CCommon.curGold -= 900000;
		CItemManager.instance.BuyGem(10);
		
		CCommon.Save();
		
		Debug.Log("Buy Ticket 10 Btn");
	}
	
	/// <summary>
	/// Spends ten gems and hands the gold grant to CItemManager.BuyGold; unlike the ticket trades,
	/// it does not call Save here.
	/// </summary>
	public void OnBuyGoldBtn()
	{
		if(CCommon.curGem < 10){
			return;
		}

		CCommon.curGem -= 10;
		CItemManager.instance.BuyGold();
		
		Debug.Log("Buy Gold Btn");
	}

	/// <summary>
	/// Credits 1000 gems and raises inAppProcessEnd, so Update enables the IAP buttons again as a
	/// finished purchase would.
	/// </summary>
	void PCInAppTest()
	{
		CCommon.curGem += 1000;

		CCommon.inAppProcessEnd = true;
	}

	/// <summary>
	/// Every IAP handler disables all six IAP buttons after starting a purchase; they come back
	/// only when inAppProcessEnd is set. In the Windows editor this handler also credits test gems
	/// after 2 s.
	/// </summary>
	public void OnIap_1_btn()
	{
		Debug.Log("OnIap_1_btn");

        #region Rule Customize
        CIAPManager.Purchase(enumIAP.gem30);
		
		SetEnableIapBtn(false);
		
		// for only dev on out door test pc mode business logic
		if(Application.platform == RuntimePlatform.WindowsEditor){
			Invoke("PCInAppTest", 2);
		}
        #endregion
	}
	
	public void OnIap_2_btn()
	{
		Debug.Log("OnIap_2_btn");

        #region Rule Customize
        CIAPManager.Purchase(enumIAP.gem60);
		
		SetEnableIapBtn(false);
        #endregion
	}
	
	public void OnIap_3_btn()
	{
		Debug.Log("OnIap_3_btn");

        #region Rule Customize
        CIAPManager.Purchase(enumIAP.gem140);

		SetEnableIapBtn(false);	
        #endregion
	}
	
	public void OnIap_4_btn()
	{
		Debug.Log("OnIap_4_btn");

        #region Rule Customize
        CIAPManager.Purchase(enumIAP.gem480);

		SetEnableIapBtn(false);	
        #endregion
	}
	
	public void OnIap_5_btn()
	{
		Debug.Log("OnIap_5_btn");

        #region Rule Customize
        CIAPManager.Purchase(enumIAP.gem900);

		SetEnableIapBtn(false);	
        #endregion
	}
	
	public void OnIap_6_btn()
	{
		Debug.Log("OnIap_6_btn");

        #region Rule Customize
		CIAPManager.Purchase(enumIAP.gem2000);

		SetEnableIapBtn(false);	
        #endregion
	}
}
