// Stand-in for the mobile ads plug-in: it prints what it would show ("ad: …") and serves no ad.
// Written for this project from the game's calls.
using System;
using UnityEngine;

public enum GADBannerSize { MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner
{
	public bool ShowOnLoad = true;
	public bool IsOnScreen;
	public int width = 300;
	public int height = 250;
	int x, y;

	public void SetBannerPosition(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public void Show()
	{
		IsOnScreen = true;
		Console.WriteLine("ad: banner at " + x + "," + y);
	}

	public void Hide()
	{
		IsOnScreen = false;
		Console.WriteLine("ad: banner hidden");
	}
}

public static class GoogleMobileAd
{
	public static void Init() { }

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		return new GoogleMobileAdBanner();
	}

	public static void LoadInterstitialAd() { }

	public static void ShowInterstitialAd()
	{
		Console.WriteLine("ad: full-screen ad");
	}
}
