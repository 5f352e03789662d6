// Stand-in for Unity's bridge to Android's Java classes (no Android here): an intent keeps its action,
// type and extras, and starting the activity prints the share dialog that would open.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public string className, action, type;
		public Dictionary<string, string> extras = new Dictionary<string, string> ();

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
		}

		public T Call<T> (string methodName, params object[] args) {
			Call (methodName, args);
			return (T)(object)this;
		}

		public void Call (string methodName, params object[] args) {
			switch (methodName) {
			case "setAction":
				action = (string)args[0];
				break;
			case "setType":
				type = (string)args[0];
				break;
			case "putExtra":
				extras[(string)args[0]] = (string)args[1];
				break;
			case "startActivity":
				var intent = (AndroidJavaObject)args[0];
				Console.WriteLine ("startActivity " + intent.action + " " + intent.type);
				foreach (var extra in intent.extras)
					Console.WriteLine ("  " + extra.Key + ": " + extra.Value);
				break;
			}
		}

		/// <summary>Android's intent constants (ACTION_SEND is android.intent.action.SEND), and the current activity.</summary>
		public T GetStatic<T> (string fieldName) {
			if (fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject ("android.app.Activity");
			int cut = fieldName.IndexOf ('_');
			return (T)(object)("android.intent." + fieldName.Substring (0, cut).ToLowerInvariant () + "." + fieldName.Substring (cut + 1));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}
}
