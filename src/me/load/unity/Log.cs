/*
 * Formats messages with string.Format before logging them; errors are passed to Debug.LogError as
 * they are.
 */
using UnityEngine;

namespace me.load.unity {
	public static class Log {
		public static void message(string format, params object[] args) {
			Debug.Log(string.Format(format, args));
		}

		public static void error(string text) {
			Debug.LogError(text);
		}
	}
}
