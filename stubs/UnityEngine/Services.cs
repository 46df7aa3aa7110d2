// Stand-in for the Unity engine's services, not the services: analytics prints its events, ads show nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(e => e.Key + ": " + e.Value)) + "}");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	/// <summary>Supported; Initialize makes it initialized and ready; Show hands Finished to the callback.</summary>
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			Console.WriteLine("Advertisement.Initialize");
			isInitialized = true;
		}

		public static bool isReady(string zoneId) { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Advertisement.Show " + zoneId);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}

		internal static void Reset() { isInitialized = false; }
	}
}
