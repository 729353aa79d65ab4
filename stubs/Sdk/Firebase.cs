// Stand-in for the Firebase Analytics and Dynamic Links SDKs: events are recorded and printed ("[analytics] NAME PARAM=VALUE");
// the host raises a received dynamic link with DynamicLinks.Receive(url).
using System;
using UnityEngine;

namespace Firebase.Analytics {
	public static class FirebaseAnalytics {
		public static void SetAnalyticsCollectionEnabled(bool enabled) { EngineHost.Print("[analytics] collection " + (enabled ? "on" : "off")); }
		public static void LogEvent(string name) { EngineHost.Print("[analytics] " + name); }
		public static void LogEvent(string name, string parameterName, string parameterValue) { EngineHost.Print("[analytics] " + name + " " + parameterName + "=" + parameterValue); }
		public static void LogEvent(string name, string parameterName, int parameterValue) { LogEvent(name, parameterName, parameterValue.ToString()); }
		public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, parameterName, parameterValue.ToString()); }
		public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, parameterName, parameterValue.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}
}

namespace Firebase.DynamicLinks {
	public class ReceivedDynamicLink {
		public Uri Url { get; set; }
	}

	public class ReceivedDynamicLinkEventArgs : EventArgs {
		public ReceivedDynamicLink ReceivedDynamicLink { get; set; }
	}

	public static class DynamicLinks {
		public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;

		/// <summary>Host only: the app receives a dynamic link. Handlers of destroyed objects (earlier worlds) are dropped.</summary>
		public static void Receive(string url) {
			EngineHost.Print("[dynamic link] " + url);
			if (DynamicLinkReceived == null) return;
			var args = new ReceivedDynamicLinkEventArgs { ReceivedDynamicLink = new ReceivedDynamicLink { Url = new Uri(url) } };
			foreach (EventHandler<ReceivedDynamicLinkEventArgs> handler in DynamicLinkReceived.GetInvocationList()) {
				if (handler.Target is UnityEngine.Object owner && owner == null) DynamicLinkReceived -= handler;
				else handler(null, args);
			}
		}
	}
}
