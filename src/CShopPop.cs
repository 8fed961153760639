/*
 * Runs the shop popup. A timer every 0.1 s copies the current gold, gems and the six in-app prices
 * from CCommon into the labels. OnBuyGold trades gems for gold. The six IAP buttons all disable
 * when a purchase starts, and Update re-enables them once CCommon.inAppProcessEnd is raised, then
 * clears that flag so it fires once. SetActivePop plays the background tween forward, and
 * OnCloseBtn reverses it and deactivates the object 0.2 s later.
 */
using UnityEngine;

public class CShopPop : MonoBehaviour {

		public UILabel priceTxt;
		private int price;
		public GameObject popBg;
		public UILabel goldTxt;
		public UILabel gemTxt;
		public UIButton[] iapBtn = new UIButton[6];
		public UILabel[] iapPrice = new UILabel[6];



		// Use this for initialization
		void Start () {
				// Fixes the gem cost of the gold purchase at 30.
				SetPrice (30);
				InvokeRepeating("UpdateBuyGold",0.0f,0.1f);
		}
		
		// Update is called once per frame
		void Update () {

				if (CCommon.inAppProcessEnd)
				{
						SetEnableIapBtn(true);
						CCommon.inAppProcessEnd = false;
				}

		}

		void UpdateBuyGold()
		{
				// Hard-coded 6: iapPrice and CCommon.iapInfoPrice each need at least six entries.
				for(int i = 0 ; i < 6 ; i ++)
					{
							iapPrice[i].text = CCommon.iapInfoPrice[i];
					}

				goldTxt.text = CCommon.curGold.ToString("#,##0");
				gemTxt.text = CCommon.curGem.ToString();
		}

		public void SetPrice(int _price)
		{
				price = _price;
				priceTxt.text = "X" + _price;

				// The price turns red when the player holds fewer gems than it costs; this
				// reflects gems only at the time SetPrice is called.
				if(CCommon.curGem < _price)
						priceTxt.color = new Color(0.8f,0f,0f);
				else
						priceTxt.color = new Color(1.0f,1.0f,1.0f);

		}

		public void SetActivePop()
		{
				TweenPosition bg =	popBg.GetComponent<TweenPosition>();
				bg.enabled = true;
				bg.PlayForward();
		}
	
		void SetInActivePop()
		{
				gameObject.SetActive(false);
		}

		public void SetEnableIapBtn(bool _flag)
		{
				for(int i = 0 ; i < iapBtn.Length ; i++)
					{
							iapBtn[i].isEnabled = _flag;
					}
		}

		public void OnCloseBtn ()
		{
				TweenPosition bg =	popBg.GetComponent<TweenPosition>();
				bg.enabled = true;
				bg.PlayReverse();
				Invoke ("SetInActivePop" , 0.2f);
				CCommon.isActiveShopPop = false;
		}

		//산다.
		public void OnBuyGold ()
		{
				Debug.Log("On Gold Bless Btn");
				
				// Gems are checked and deducted before any gold is granted; too few gems means
				// nothing changes.
				if(CCommon.curGem < price)
						return;
				
				CCommon.curGem -= price;


				int collectStar = 0;
				// Counts every nonzero entry across the three rows of 200, so collectStar ranges
				// from 0 to 600.
				for(int i = 0 ; i < 200 ; i ++)
					{
							if(CCommon.starCollect[0,i] > 0 )
									collectStar ++;
		
							if(CCommon.starCollect[1,i] > 0 )
									collectStar ++;
		
							if(CCommon.starCollect[2,i] > 0 )
									collectStar ++;

					}

				// Integer division drops partial tens: 25 stars gives 25/10=2, so 10,000,000 +
				// 20,000,000 = 30,000,000 gold. The maximum is 60*10,000,000 = 600,000,000, which
				// still fits in int before it is widened to decimal.
				decimal rewardGold = 10000000 + (collectStar/10*10000000);

				CCommon.curGold += rewardGold;
				CCommon.Save();
		}


		void PCInAppTest()
		{
				CCommon.curGem+= 1000;
				CCommon.inAppProcessEnd = true;
		}

		public void OnIap_1_btn()
		{
				Debug.Log("OnIap_1_btn");
				CIAPManager.Purchase(enumIAP.gem30);
				SetEnableIapBtn(false);

			if(Application.platform == RuntimePlatform.WindowsEditor)
				{
					Invoke ("PCInAppTest",2);
				}
		
		}

		public void OnIap_2_btn()
		{
				Debug.Log("OnIap_2_btn");
				CIAPManager.Purchase(enumIAP.gem60);
				SetEnableIapBtn(false);
		}

		public void OnIap_3_btn()
		{
				Debug.Log("OnIap_3_btn");
				CIAPManager.Purchase(enumIAP.gem140);
				SetEnableIapBtn(false);
		}

		public void OnIap_4_btn()
		{
				Debug.Log("OnIap_4_btn");
				CIAPManager.Purchase(enumIAP.gem480);
				SetEnableIapBtn(false);
		}

		public void OnIap_5_btn()
		{
				Debug.Log("OnIap_5_btn");
				CIAPManager.Purchase(enumIAP.gem900);
				SetEnableIapBtn(false);
		}
		public void OnIap_6_btn()
		{
				Debug.Log("OnIap_6_btn");
				CIAPManager.Purchase(enumIAP.gem2000);
				SetEnableIapBtn(false);
		}

}
