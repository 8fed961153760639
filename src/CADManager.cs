/*
 * Runs the ads in the free build. Start creates three hidden medium-rectangle banners and
 * schedules an interstitial load. Update shows the banner that matches the static mode each frame.
 * ShowCount and Show display the interstitial. Every entry point returns early when CCommon.isFree
 * is false or CCommon.inAppPurchase is 1, so a paid or purchased game never reaches the ad calls.
 */
using UnityEngine;
public class CADManager : MonoBehaviour {
	/// <summary>
	/// Counts ShowCount calls since the last interstitial and goes back to 0 each time one is
	/// shown.
	/// </summary>
	int adCount = 0;
	GoogleMobileAdBanner stageSelect_banner;
	GoogleMobileAdBanner pause_banner;
	GoogleMobileAdBanner result_banner;
	/// <summary>
	/// Static, so any script can switch banners; any value other than the three handled cases hides
	/// all of them.
	/// </summary>
	public static enumBannerMode mode = enumBannerMode.none;
	private static CADManager _instance = null;	
	/// <summary>
	/// Finds the component on the GameObject named Managers and caches it; returns null if there is
	/// no such object; the setter ignores assignments.
	/// </summary>
	public static CADManager instance
	{
		get	{
			if (_instance != null)
				return _instance;		
			GameObject obj = GameObject.Find("Managers");
			if (obj) {	
				_instance = obj.GetComponent<CADManager>();
				return _instance;
			}					
			return null;
		}
		set	{			          
		}
	}

	// Use this for initialization
	void Start () {	

		if( !CCommon.isFree || CCommon.inAppPurchase==1 )
				return;

		GoogleMobileAd.Init();			
		stageSelect_banner = GoogleMobileAd.CreateAdBanner(TextAnchor.MiddleLeft, GADBannerSize.MEDIUM_RECTANGLE);
		pause_banner = GoogleMobileAd.CreateAdBanner(TextAnchor.MiddleLeft, GADBannerSize.MEDIUM_RECTANGLE);
		result_banner = GoogleMobileAd.CreateAdBanner(TextAnchor.MiddleLeft, GADBannerSize.MEDIUM_RECTANGLE);
		stageSelect_banner.ShowOnLoad = false;
		pause_banner.ShowOnLoad=false;
		result_banner.ShowOnLoad=false;				
		// The interstitial loads 0.1 seconds later through Load, which checks the purchase state
		// again.
		Invoke("Load",0.1f);
	}	
	// Update is called once per frame
	void Update () {
		if( !CCommon.isFree || CCommon.inAppPurchase==1 )
				return;	

		switch(mode)
		{
			case enumBannerMode.stage_select:
			// The banner is positioned and shown only while it is off screen, so a visible banner
			// is not placed again every frame.
			if( !stageSelect_banner.IsOnScreen )
			{
				// Sits at the right edge with a Screen.width/70 margin, centred vertically; at
				// 1280 pixels wide the integer margin is 18.
				stageSelect_banner.SetBannerPosition((Screen.width-stageSelect_banner.width)-Screen.width/70 , (Screen.height-stageSelect_banner.height)/2 );					
				stageSelect_banner.Show();
			}
			if( pause_banner.IsOnScreen )
				pause_banner.Hide();
			if( result_banner.IsOnScreen )
				result_banner.Hide();
			break;
			
			case enumBannerMode.pause:
			if( !pause_banner.IsOnScreen )
			{					
				pause_banner.SetBannerPosition(Screen.width/25 , (Screen.height-pause_banner.height)/2 );
				pause_banner.Show();
			}
			if( stageSelect_banner.IsOnScreen )
				stageSelect_banner.Hide();
			if( result_banner.IsOnScreen )
				result_banner.Hide();
			break;
			
			case enumBannerMode.result:
			if( !result_banner.IsOnScreen )
			{
				result_banner.SetBannerPosition(Screen.width/50, (Screen.height-result_banner.height)/2 );					
				result_banner.Show();
			}
			if( pause_banner.IsOnScreen )
				pause_banner.Hide();
			if( stageSelect_banner.IsOnScreen )
				stageSelect_banner.Hide();
			break;	
			
			default:
			if( stageSelect_banner.IsOnScreen )
				stageSelect_banner.Hide();
			if( pause_banner.IsOnScreen )
				pause_banner.Hide();
			if( result_banner.IsOnScreen )
				result_banner.Hide();
			break;
		}				
	}	
		
	void Load()
	{
		if( !CCommon.isFree || CCommon.inAppPurchase==1 )
			return;						
		GoogleMobileAd.LoadInterstitialAd();
	}
	
	public void ShowCount(int cnt)
	{
		if( !CCommon.isFree || CCommon.inAppPurchase==1 )
				return;			
		adCount ++;
		// With cnt 3 the third call shows the ad; a cnt of 1 or less shows it on every call.
		if( adCount>=cnt )
		{
			Show();
			adCount = 0;
		}
	}
	
	public void Show()
	{
		if( !CCommon.isFree || CCommon.inAppPurchase==1 )
				return;
		GoogleMobileAd.ShowInterstitialAd();
	}	
}
