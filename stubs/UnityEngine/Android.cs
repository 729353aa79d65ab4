// Stand-in for Unity's engine API (UnityEngine.dll): AndroidJavaClass/AndroidJavaObject — enough of android.content.Intent,
// android.net.Uri and UnityPlayer.currentActivity for a share intent; the started chooser is printed through EngineHost.Print.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		readonly string className;
		string value, action, type, title;
		AndroidJavaObject intent;
		readonly List<string> extras = new List<string>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (args.Length > 0) value = args[0]?.ToString();
		}

		/// <summary>Intent.setAction/setType/putExtra record what they are given and return the intent.</summary>
		public T Call<T>(string methodName, params object[] args) {
			switch (methodName) {
				case "setAction": action = args[0]?.ToString(); break;
				case "setType": type = args[0]?.ToString(); break;
				case "putExtra": extras.Add(args[0] + "=" + args[1]); break;
			}
			return this is T t ? t : default;
		}

		/// <summary>Activity.startActivity(chooser) prints the share: [share] chooser "TITLE" action=... type=... extras: NAME=VALUE; ...</summary>
		public void Call(string methodName, params object[] args) {
			if (methodName != "startActivity" || !(args[0] is AndroidJavaObject chooser)) return;
			AndroidJavaObject i = chooser.intent ?? chooser;
			EngineHost.Print("[share] chooser \"" + chooser.title + "\" action=" + i.action + " type=" + i.type + " extras: " + string.Join("; ", i.extras));
		}

		public T GetStatic<T>(string fieldName) {
			object r = fieldName switch {
				"ACTION_SEND" => "android.intent.action.SEND",
				"EXTRA_STREAM" => "android.intent.extra.STREAM",
				"EXTRA_TEXT" => "android.intent.extra.TEXT",
				"EXTRA_SUBJECT" => "android.intent.extra.SUBJECT",
				"currentActivity" => new AndroidJavaObject("android.app.Activity"),
				_ => null
			};
			return r is T t ? t : default;
		}

		/// <summary>Uri.parse(s) gives an object holding s; Intent.createChooser(intent, title) one wrapping the intent.</summary>
		public T CallStatic<T>(string methodName, params object[] args) {
			object r = methodName switch {
				"parse" => new AndroidJavaObject("android.net.Uri", args[0]),
				"createChooser" => new AndroidJavaObject("android.content.Intent") { intent = args[0] as AndroidJavaObject, title = args[1]?.ToString() },
				_ => null
			};
			return r is T t ? t : default;
		}

		public override string ToString() => value ?? className;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
