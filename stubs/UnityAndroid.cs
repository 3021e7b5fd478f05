// Stand-in for the Android side that the game reaches through UnityAndroid, not the real services: ads,
// Google Play sign-in, leaderboard and achievements, the saved game, the store and leaving the app.
// It prints what each would show, and calls the menu back by name as the Android side does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class UnityAndroid
{
	/// <summary>
	/// The best score sent to each leaderboard.
	/// </summary>
	public static Dictionary<string, int> leaderboards = new Dictionary<string, int>();

	/// <summary>
	/// The saved game lies beside the PlayerPrefs file.
	/// </summary>
	static string savedGame { get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.file)), "savedgame.txt"); } }

	public static void showBannerJNI () { Console.WriteLine("ad: banner shown"); }

	public static void hideBannerJNI () { Console.WriteLine("ad: banner hidden"); }

	public static void showAdJNI () { Console.WriteLine("ad: interstitial shown"); }

	public static void moregamesJNI () { Console.WriteLine("store: more games page"); }

	public static void showAchievementsJNI () { Console.WriteLine("google: achievements page"); }

	public static void showLeaderBoardsJNI () {
		Console.WriteLine("google: leaderboards page");
		foreach (KeyValuePair<string, int> board in leaderboards)
			Console.WriteLine("  " + board.Key + ": " + board.Value);
	}

	public static void submitScoreJNI (string leaderboardId, int score) {
		int best;
		if (!leaderboards.TryGetValue(leaderboardId, out best) || score > best)
			leaderboards[leaderboardId] = score;
		Console.WriteLine("google: score " + score + " sent to " + leaderboardId);
	}

	public static void saveGameStateJNI (string state) {
		File.WriteAllText(savedGame, state);
		Console.WriteLine("google: game saved: " + state);
	}

	/// <summary>
	/// Signs in, then calls the menu object back with the result and any saved game.
	/// </summary>
	public static void connectWithGoogleJNI () {
		Console.WriteLine("google: signed in");
		GameObject menu = GameObject.Find("Gui");
		menu.SendMessage("callBackGoogleLogin", "true");
		if (File.Exists(savedGame))
			menu.SendMessage("callBackRetainGameStatus", File.ReadAllText(savedGame));
	}

	public static void onExitJNI () {
		Console.WriteLine("exit");
		Engine.quit = true;
	}
}
