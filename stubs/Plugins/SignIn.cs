// Stand-in for the game-services sign-in plug-in: a connection that connect and disconnect change,
// and boards it prints instead of showing ("sign-in: …"). Written for this project from the game's calls.
using System;

public class SA_Singleton<T> where T : new()
{
	static T single = new T();

	public static T instance { get { return single; } }
}

public class GooglePlayConnection
{
	public bool isConnected;

	public void connect()
	{
		isConnected = true;
		Console.WriteLine("sign-in: connected");
	}

	public void disconnect()
	{
		isConnected = false;
		Console.WriteLine("sign-in: disconnected");
	}

	public void showLeaderboards() { Console.WriteLine("sign-in: leaderboard"); }

	public void showAchievements() { Console.WriteLine("sign-in: achievements"); }
}
