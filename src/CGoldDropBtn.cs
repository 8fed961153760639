/*
 * Button that trades 30 gems for gold. Every half second it refreshes the price label and enables
 * the button only while CCommon.curGem covers the price. It also shows a gold amount of 10,000,000
 * plus 10,000,000 for each full ten stars held across all 200 stages and three difficulties, so 25
 * stars gives 30,000,000.
 */
using UnityEngine;

public class CGoldDropBtn : MonoBehaviour {

	public UILabel priceTxt;
	private 	 int price;
	public UILabel goldTxt;
	private decimal gold= 10000000;

	// Use this for initialization
	void Start ()
	{
		price = 30;
		SetPrice(price);
		InvokeRepeating("UpdateUI", 0.0f, 0.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void UpdateUI()
	{
		SetPrice(price);
		SetGoldValue();
		goldTxt.text = gold.ToString("#,##0");
	}

	public void SetGoldValue()
	{
		int cnt = 0;
		for( int i = 0; i <200 ; i++)
		{
			if(CCommon.starCollect[0,i] >0)
			{
				cnt++;
			}
			if(CCommon.starCollect[1,i] >0)
			{
				cnt++;
			}
			if(CCommon.starCollect[2,i] >0)
			{
				cnt++;
			}
		}
		gold =10000000 + (cnt/10) * 10000000;
	}

	public void SetPrice(int _price)
	{
		priceTxt.text = "X" + _price;
		if( CCommon.curGem < _price)
		{
			priceTxt.color = new Color(0.8f,0.0f,0.0f);
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
		gameObject.GetComponent<UIButton>().isEnabled = true;
			priceTxt.color= new Color(1.0f,1.0f,1.0f);
		}
	}

	public void OnBtnMe()
	{
		Debug.Log("On Gold Bless Btn");
		// The gem count is checked again because it may have dropped since the last half-second
		// refresh.
		if(CCommon.curGem < price)
		{
			return;
		}
		CCommon.curGem -= price;
		CItemManager.instance.BuyGold();
		CCommon.Save();
		SetPrice(price);
	}
}
