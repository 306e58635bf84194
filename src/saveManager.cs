/*
 * Holds game-wide state in static fields and persists some of it through PlayerPrefs: saveData
 * writes games played, high score and the first-game and rated flags, and getData reads them back
 * or writes defaults on first run.
 */
using UnityEngine;

public static class saveManager{

	public static int score = 0;
	public static  int highscore = 0;
	public static  int level = 1;
	public static bool isTestMode = false;
	public static bool isPaused = false;
	public static string gameTitle = "Colored Blocks ";
	public static bool canQuitGame = true;
	public static int removeAd = 0;
	public static bool gamestarted = false;
	public static int gamesPlayed = 0;
	public static bool userRated = false;
	public static bool rateUsShown = false;
	public static bool isFirstGame = true;
	public static string[] colorCodes={"59765F" , "2D7469" , "5D036B" , "742D2D" , "2D5774" , "2D7437" , "5A5A5A" , "016189" , "7A004E" , "C17C00"}; 

	public static int selectedColor = 0;

	public static string rateURL = "market://details?id=com.torbeza.coloredBlocks";
	public static string leaderboardID = "tetrisLeaderboard";

	public static void saveData() {
	
		PlayerPrefs.SetInt ("gamesPlayed" , gamesPlayed);
		PlayerPrefs.SetInt ("highscore" , highscore);
		// isFirstGame is stored inverted: true saves 0 and false saves 1, and getData maps 0 back
		// to true.
		PlayerPrefs.SetInt ("isFirstGame" , isFirstGame == true  ? 0  : 1);
		if (userRated) {
			PlayerPrefs.SetInt ("userRated" , 1);
		} else {
			PlayerPrefs.SetInt ("userRated" , 0);
		}
	}

	public static void getData() {
		// The highscore key marks that saved data exists; without it the current defaults are
		// written and nothing is read.
		if (!PlayerPrefs.HasKey ("highscore")) {
			saveData ();
			return;
		} else {
		

			isFirstGame =  PlayerPrefs.GetInt( "isFirstGame") == 0 ? true : false;
			gamesPlayed = PlayerPrefs.GetInt ("gamesPlayed");
			highscore = PlayerPrefs.GetInt ("highscore");
			userRated = PlayerPrefs.GetInt ("userRated") == 1 ? true : false;
		}
	}
}
