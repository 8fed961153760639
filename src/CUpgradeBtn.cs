/*
 * Shows one upgrade's level and price. It enables the button only while it is not at max level and
 * current gold covers the price; CheckMaxLv switches it to the max-level display.
 */
using UnityEngine;

public class CUpgradeBtn : MonoBehaviour
{
    public UILabel level;
    public UILabel price;
    decimal upgradePrice;
    bool isMaxLv;
    public UILabel upgradeValue;

	// Use this for initialization
	void Start ()
    {
	}

    public void SetValueTxt(string _txt) {
        upgradeValue.text = _txt;
    }

    /// <summary>
    /// Marks the button as max level and shows LV.MAX; nothing in this class clears the flag, so
    /// later UpdateData calls keep the button disabled.
    /// </summary>
    public void CheckMaxLv() {
        isMaxLv = true;

        if(isMaxLv)
        {
            DisplayMaxLv();
        }
    }

    void DisplayMaxLv()
    {
        price.color = Color.red;
        price.text = "LV.MAX";
    }

    public void SetData(int lv, decimal price)
    {
        UpdateData(lv, price);
    }

    public void UpdateData(int lv, decimal price)
    {
        upgradePrice = price;

        if (isMaxLv)
        {
            SetEnableBtn(false);
        }
        else if (CCommon.curGold < upgradePrice)
        {
            SetEnableBtn(false);
        }
        else
        {
            SetEnableBtn(true);
        }

        SetLevelTxt(lv);
        // DisplayMaxLv runs after SetEnableBtn, so its red LV.MAX text replaces the disabled price
        // colour.
        if (isMaxLv)
            DisplayMaxLv();
        else
            SetPrice(price);
    }

    void SetLevelTxt(int _lv)
    {
        level.text = "LV."+_lv;
    }
    
    void SetPrice(decimal _price)
    {
        price.text = _price.ToString("#,##0");
    }

    public void SetEnableBtn(bool _flag)
    {
        gameObject.GetComponent<UIButton>().isEnabled = _flag;

        if (_flag)
        {
            level.color = new Color(1f, 1f, 1f);
            price.color = new Color(1f, 1f, 1f);
        }
        else
        {
            level.color = new Color(0.7f, 0.7f, 0.7f);
            price.color = new Color(1f, 0.4f, 0.4f);
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
