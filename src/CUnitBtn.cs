/*
 * Runs one unit slot in the game UI. SetData binds the slot to an index in CCommon.unitList, and
 * UpdateData refreshes labels and enabled states from current gold, meat and cooldown. Pressing
 * the slot summons the unit through CGameMode and starts a cooldown that Update draws as the gauge
 * fill. Upgrades spend gold at the price last given to UpdateData, and when enough gold remains
 * the 10x and 100x shortcut buttons appear for five seconds.
 */
using UnityEngine;

public class CUnitBtn : MonoBehaviour
{
    public UILabel level;
    public UILabel needMeat;
    UI2DSprite heroImg;
    public GameObject dmgIcon;
    public GameObject healIcon;
    public UILabel dmg;
    public UILabel def;
    public UIButton upBtn;
    public UILabel btnName;
    public UILabel price;
    public UILabel medalNum;
    /// <summary>
    /// Index into CCommon.unitList set by SetData; it reads as 0 until then.
    /// </summary>
    int unitIndex;
    /// <summary>
    /// Upgrade cost after the artifact discount, stored by UpdateData and charged by DoUpgrade.
    /// </summary>
    decimal upgradePrice;
    public UISlider coolTimeGauge;
    /// <summary>
    /// Seconds left before the shortcut buttons hide again; DoUpgrade resets it to 5 whenever
    /// either button is shown.
    /// </summary>
    float upgrade100Time;
    public GameObject upgrade10Btn;
    public GameObject upgrade100Btn;

	// Use this for initialization
	void Start ()
    {
        btnName.trueTypeFont = CCommon.SetFont();

        SetVisibleUpgrade10Btn(false);
        SetVisibleUpgrade100Btn(false);
	}

	// Update is called once per frame
	void Update ()
    {
        if(CCommon.unitList[unitIndex].coolTime > 0)
        {
            // Fill is the elapsed share of the cooldown: with coolTime 0.6 and coolTimeMax 1.5 it
            // shows 1 - 0.4 = 0.6; a finished cooldown shows full.
            UpdateCoolTimeGauge(1f - CCommon.unitList[unitIndex].coolTime/CCommon.unitList[unitIndex].coolTimeMax);
        }
        else
        {
            UpdateCoolTimeGauge(1f);
        }

        if(upgrade100Time > 0f) {
            // Counts the shortcut display time down; reaching zero hides both buttons.
            upgrade100Time -= Time.deltaTime;
            if(upgrade100Time <= 0f) {
                SetVisibleUpgrade10Btn(false);
                SetVisibleUpgrade100Btn(false);
            }
        }
	}

    public void SetData(Sprite icon, int lv, int food, decimal dmg, decimal def, decimal price, int _unitIndex, int medal)
    {
        // The icon is looked up by the child path unitInfo/Icon on each call.
        heroImg = transform.FindChild("unitInfo/Icon").GetComponent<UI2DSprite>();
        heroImg.sprite2D = icon;
        unitIndex = _unitIndex;

        UpdateData(lv, food, dmg, def, price, medal);

        // Index 4 shows the heal icon in place of the damage icon.
        if(unitIndex == 4) {
            healIcon.SetActive(true);
            dmgIcon.SetActive(false);
        }
        else {
            healIcon.SetActive(false);
            dmgIcon.SetActive(true);
        }
    }

    public void UpdateData(int lv, int food, decimal dmg, decimal def, decimal price, int medal)
    {
        // The artifact price value is a percent discount: with 20 the factor is 0.8, so a price of
        // 1000 becomes 800. This discounted price is displayed, compared with gold and stored for
        // charging.
        decimal downVal = 1.0m - ((decimal)CCommon.GetArtifactValue("price") / 100.0m);
        price *= downVal;

        if(CCommon.curGold < price)
        {
            SetEnableUpBtn(false);
        }
        else
        {
            // Sets the shared availableFlag slot 0 when this upgrade is affordable; this method
            // never clears it.
            CCommon.availableFlag[0] = true;
            SetEnableUpBtn(true);
        }

        // Locked units are greyed out with text id 34; unlocked ones need enough meat and a
        // finished cooldown to be summoned, and show text id 33.
        if(lv == 0) // 레벨이 0이면 해금 안된것
        {
            SetEnableUnit(false);
            needMeat.color = new Color(0.7f, 0.7f, 0.7f);
            btnName.text = CDataBase.getText(34);
        }
        else
        {
            if(CCommon.curMeat < food)
            {
                SetEnableUnit(false);
            }
            else if(CCommon.unitList[unitIndex].coolTime > 0)
            {
                SetEnableUnit(false);
            }
            else {
                SetEnableUnit(true);
            }

            btnName.text = CDataBase.getText(33);
        }

        upgradePrice = price;

        medalNum.text = "X "+medal;
        SetLevelTxt(lv);
        SetNeedMeatTxt(food);
        SetDmgTxt(dmg);
        SetDefTxt(def);
        SetPrice(price);
    }

    void SetLevelTxt(int _lv)
    {
        level.text = "LV."+_lv;
    }

    void SetNeedMeatTxt(int _num)
    {
        needMeat.text = "X " + _num;
    }

    void SetDmgTxt(decimal _dmg)
    {
        dmg.text = _dmg.ToString("#,##0");
    }

    void SetDefTxt(decimal _def)
    {
        def.text = _def.ToString("#,##0");
    }
    void SetPrice(decimal _price)
    {
        price.text = _price.ToString("#,##0");
    }

    /// <summary>
    /// Greys the level and stats and turns the meat cost reddish when summoning is unavailable;
    /// white otherwise.
    /// </summary>
    public void SetEnableUnit(bool _flag)
    {
        gameObject.GetComponent<UIButton>().isEnabled = _flag;

        if (_flag)
        {
            needMeat.color = new Color(1f, 1f, 1f);
            level.color = new Color(1f, 1f, 1f);
            dmg.color = new Color(1f, 1f, 1f);
            def.color = new Color(1f, 1f, 1f);
        }
        else
        {
            needMeat.color = new Color(1f, 0.4f, 0.4f);
            level.color = new Color(0.7f, 0.7f, 0.7f);
            dmg.color = new Color(0.7f, 0.7f, 0.7f);
            def.color = new Color(0.7f, 0.7f, 0.7f);
        }
    }

    public void SetEnableUpBtn(bool _flag)
    {
        upBtn.isEnabled = _flag;

        if(_flag)
        {
            price.color = new Color(0f, 0f, 0f, 1f);
        }
        else
        {
            price.color = new Color(1f, 0f, 0f, 1f);
        }
    }

    public void UpdateCoolTimeGauge(float _value)
    {
        coolTimeGauge.value = _value;
    }

    void SetVisibleUpgrade10Btn(bool flag) {
        if(flag) {
            upgrade10Btn.SetActive(true);
        }
        else {
            upgrade10Btn.SetActive(false);
        }
    }

    void SetVisibleUpgrade100Btn(bool flag) {
        if(flag) {
            upgrade100Btn.SetActive(true);
        }
        else {
            upgrade100Btn.SetActive(false);
        }
    }

    // 버튼을 누르면 소환되는 버튼
    public void OnBtnMe()
    {
        if(CCommon.unitList[unitIndex].coolTime > 0)
        {
            return;
        }

        // The cooldown is 1.5 seconds less the artifact cooltime value, for example 1.5 - 0.3 =
        // 1.2 seconds. Setting coolTime to the max both blocks repeat presses and starts the gauge
        // from empty.
        CCommon.unitList[unitIndex].coolTimeMax = 1.5f;
        CCommon.unitList[unitIndex].coolTimeMax -= CCommon.GetArtifactValue("cooltime");
        CCommon.unitList[unitIndex].coolTime = CCommon.unitList[unitIndex].coolTimeMax;
        CGameMode.instance.CreatePlayer(unitIndex);

        // 첫 유닛 생성 설명
        if (CCommon.helpFlag[0] == 1) {
            // A helpFlag[0] of 1 means the first-summon hint is pending; clearing and saving it
            // makes the hint show once.
            CCommon.helpFlag[0] = 0;
            CCommon.Save();
            GameObject gameUIRoot = GameObject.Find("GameUI(Clone)");
            if (gameUIRoot) {
                gameUIRoot.SendMessage("ShowHideHelpCreateUnit");
            }
        }
    }

    /// <summary>
    /// Spends gold and raises the level only when the stored price is affordable; otherwise the
    /// call just refreshes the shortcut buttons. bSave false lets the 10x and 100x loops save once
    /// at the end instead of after every level.
    /// </summary>
    void DoUpgrade(bool bSave = true) {
        if(CCommon.curGold >= upgradePrice) {
            CCommon.curGold -= upgradePrice;
            CCommon.unitList[unitIndex].level++;
            CCommon.unitList[unitIndex].Setting();
            if(bSave) {
                CCommon.Save();
            }

            CCommon.IncDailyQuest(5);
        }

        // 첫 업그레이드 설명
        if (CCommon.helpFlag[1] == 1) {
            // Same once-only pattern as the summon hint, for the first upgrade.
            CCommon.helpFlag[1] = 0;
            CCommon.Save();
            GameObject gameUIRoot = GameObject.Find("GameUI(Clone)");
            if (gameUIRoot) {
                gameUIRoot.SendMessage("ShowHideUpgCreateUnit");
            }
        }

        // 10번 업그레이드 되는 금액으로 골드를 가지고 있는지?
        if(CCommon.curGold >= upgradePrice * 10) {
            // Compares the remaining gold with multiples of the stored price: with price 800 and
            // 9000 gold left, 10x shows (needs 8000) and 100x hides (needs 80000).
            upgrade100Time = 5f;
            SetVisibleUpgrade10Btn(true);
        }
        else {
            SetVisibleUpgrade10Btn(false);
        }

        // 100번 업그레이드 되는 금액으로 골드를 가지고 있는지?
        if(CCommon.curGold >= upgradePrice * 100) {
            upgrade100Time = 5f;
            SetVisibleUpgrade100Btn(true);
        }
        else {
            SetVisibleUpgrade100Btn(false);
        }
    }

    public void OnUpgradeBtn()
    {
        DoUpgrade();
    }

    // 10번 강화
    public void OnUpgrade10Btn() {
        Debug.Log("on upgrade 10 btn");
        // Ten DoUpgrade calls; calls made after gold runs short change nothing, so fewer than ten
        // levels may be gained.
        for(int i = 0; i < 10; i++) {
            DoUpgrade(false);
        }
        CCommon.Save();
    }

    // 100번 강화
    public void OnUpgrade100Btn() {
        Debug.Log("on upgrade 100 btn");
        // Same as the 10x loop with a hundred calls, followed by a single save.
        for(int i = 0; i < 100; i++) {
            DoUpgrade(false);
        }
        CCommon.Save();
    }
}
