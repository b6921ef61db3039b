/*
 * Shared static game state used across scenes: the current game state, the score and best score,
 * scene names, and a score multiplier that grows with each call and is later reset. It also opens
 * the Android share sheet and the store page through platform calls.
 */
using UnityEngine;

namespace AssemblyCSharp 
{
	public static class Global
	{
		public enum BallState
		{
			flying,
			idle,
			pulling,
			disabled,
			back
		}
		public enum GameState
		{
			intro = 0,
			running,
			over,
			pause
		}
		public static int game_over_time;
		public static GameState gameState;
		public static string GameName = "Bird Shooter";
		public static string PackageName = "com.gg.birdshooter";

		public static float ball_distance = 0.58f;

		public static int score;
		public static int bestScore;

		public static float addScore = 1f;

		public static string MainScene = "scene6";
		public static string IntroScene = "scene_intro";
		public static string SumaryScene = "scene_sumary";

		public enum BirdState
		{
			flying,
			falling,
			throwOut
		}

		public enum BirdType
		{
			normal,
			physics,
			fixedAngle
		}

		/// <summary>
		/// Adds 0.33 per call while the multiplier is below 7. Starting from 1, it takes 19 calls
		/// to stop, and the last step lands at about 7.27, just over the cap.
		/// </summary>
		public static void AddScore()
		{
			if (addScore < 7)
				addScore += 0.33f;
		}

		/// <summary>
		/// Reports whether the multiplier had reached 3, then always resets it to 1. From 1, seven
		/// AddScore calls give about 3.31 (true), while six give about 2.98 (false).
		/// </summary>
		public static bool ResetAddScore()
		{
			bool active = false;
			if (addScore >= 3)
				active = true;

			addScore = 1;
			return active;
		}

		/// <summary>
		/// Builds an ACTION_SEND plain-text intent with GameName as the subject and a store link
		/// made from PackageName, then starts it from Unity's current activity through the Android
		/// Java bridge.
		/// </summary>
		public static void ShareApp() 
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), GameName);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Checkout '" + GameName + "' for Android: https://play.google.com/store/apps/details?id=" + PackageName);
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}

		public static void RateApp() 
		{
			// Opens the store listing through the market URL scheme, keyed by PackageName.
			Application.OpenURL("market://details?id=" + PackageName);
		}
		
	}

}
