// Stand-ins for Google Analytics V3 (an event is printed), the Unity Ads SDK (an ad is ready and a
// shown video finishes) and the Facebook SDK (its namespace only).
using System;
using UnityEngine;

public class EventHitBuilder
{
	internal string category, action, label;
	internal long value;
	public EventHitBuilder SetEventCategory(string c) { category = c; return this; }
	public EventHitBuilder SetEventAction(string a) { action = a; return this; }
	public EventHitBuilder SetEventLabel(string l) { label = l; return this; }
	public EventHitBuilder SetEventValue(long v) { value = v; return this; }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogEvent(EventHitBuilder b)
	{
		Debug.Log("Analytics event: " + b.category + " / " + b.action + " / " + b.label + " / " + b.value);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) { isInitialized = true; }
		public static bool IsReady() { return isInitialized; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ad shown: " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace IFacebook
{
	/// <summary>Only the namespace is named by the game.</summary>
	internal static class Namespace { }
}
