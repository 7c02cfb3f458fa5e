// Stand-ins for the sign-in, ad and device services the game calls: Google Play Games (through
// Unity's Social API), Unity Ads, Facebook, local notifications and the Android toast plug-in.
// None reaches a service: each prints its calls with their arguments; sign-in always signs in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Console.WriteLine ("Play Games: signed in");
			callback (true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();

		/// <summary>
		/// Unlike the real Social API, which passes on the service's result, both report calls here
		/// answer true at once.
		/// </summary>
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine ("Play Games: achievement " + achievementID + " " + progress + "%");
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Console.WriteLine ("Play Games: score " + score + " to " + board);
			callback (true);
		}

		public static void ShowLeaderboardUI () {
			Console.WriteLine ("Play Games: leaderboard shown");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show () {
			Console.WriteLine ("ad shown");
		}
	}
}

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static void Activate () {
			Console.WriteLine ("Play Games activated");
		}
	}
}

namespace Facebook.Unity
{
	public enum HttpMethod { POST }

	public static class FB
	{
		/// <summary>
		/// Unlike the Facebook SDK, this never calls the callback, and a null formData throws here
		/// where the SDK accepts it.
		/// </summary>
		public static void API (string query, HttpMethod method, Action<object> callback, Dictionary<string, string> formData) {
			Console.WriteLine ("Facebook: " + method + " " + query + " " + string.Join (" ", formData.Select (f => f.Key + "=" + f.Value)));
		}
	}
}

public class AndroidDialogAndToastBinding
{
	public static AndroidDialogAndToastBinding instance = new AndroidDialogAndToastBinding ();

	public void toastLong (string text) {
		Console.WriteLine ("toast: " + text);
	}
}

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact }

	public static void SendNotification (int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) {
		Console.WriteLine ("notification " + id + " in " + delay + " s: " + title + ": " + message);
	}

	public static void CancelNotification (int id) {
		Console.WriteLine ("notification " + id + " cancelled");
	}
}
