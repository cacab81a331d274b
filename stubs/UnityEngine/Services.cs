// Plain stand-ins for two outside services the scripts call: the ad service (UnityEngine.Advertisements: ready once
// initialized, prints what it shows, reports a shown video as finished) and the Android device
// (AndroidJavaClass/AndroidJavaObject: builds the intent the code asks for and prints the activity it would start).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Advertisement keeps one initialized flag that decides whether Show reports Failed or
	/// Finished; AndroidJavaObject answers a fixed set of field and method names, storing action,
	/// type and extras in dictionaries that ToString prints.
	/// </summary>
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		internal static void Reset() { isInitialized = false; }

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Console.WriteLine("ad: initialized " + gameId);
		}
		public static bool IsReady(string placementId) { return isInitialized; }
		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			if (!isInitialized) { if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Failed); return; }
			Console.WriteLine("ad: shown " + placementId);
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}

		public static class Banner
		{
			public static void Show(string placementId) { Console.WriteLine("ad: banner shown"); }
			/// <summary>
			/// destroy is ignored: even Hide(false) reports the banner destroyed, though in Unity
			/// Ads it only hides it.
			/// </summary>
			public static void Hide(bool destroy) { Console.WriteLine("ad: banner destroyed"); }
		}
	}
}

namespace UnityEngine
{
	/// <summary>The Android device: Intent, UnityPlayer.currentActivity and startActivity, as the share button uses them.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public T GetStatic<T>(string fieldName) { return (T)Static(fieldName); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		object Static(string field)
		{
			switch (className + "." + field)
			{
				case "android.content.Intent.ACTION_SEND": return "android.intent.action.SEND";
				case "android.content.Intent.EXTRA_SUBJECT": return "android.intent.extra.SUBJECT";
				case "android.content.Intent.EXTRA_TEXT": return "android.intent.extra.TEXT";
				case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
			}
			throw new ArgumentException("no static field " + field + " on " + className);
		}

		object Invoke(string method, object[] args)
		{
			switch (method)
			{
				case "setAction": fields["act"] = args[0]; return this;
				case "setType": fields["type"] = args[0]; return this;
				case "putExtra": extras[(string)args[0]] = args[1]; return this;
				case "createChooser":
					var chooser = new AndroidJavaObject("android.content.Intent");
					chooser.fields["act"] = "android.intent.action.CHOOSER";
					chooser.extras["android.intent.extra.INTENT"] = args[0];
					chooser.extras["android.intent.extra.TITLE"] = args[1];
					return chooser;
				case "startActivity": Console.WriteLine("activity: " + args[0]); return null;
			}
			throw new ArgumentException("no method " + method + " on " + className);
		}

		public override string ToString()
		{
			return "Intent { " + string.Join(" ", fields.Select(f => f.Key + "=" + f.Value))
				+ " extras={" + string.Join(", ", extras.Select(e => e.Key + "=" + e.Value)) + "} }";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
