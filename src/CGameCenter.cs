using UnityEngine;

/// <summary>
/// Sign-in state and the boards of the game services.
/// </summary>
public class CGameCenter {
	public static bool isOnline()
	{
		return SA_Singleton<GooglePlayConnection>.instance.isConnected;
	}

	public static void ShowLeaderboard()
	{
		if(isOnline())
			SA_Singleton<GooglePlayConnection>.instance.showLeaderboards();
	}

	public static void ShowAchievement()
	{
		if(isOnline())
			SA_Singleton<GooglePlayConnection>.instance.showAchievements();
	}
}
