using UnityEngine;
using System;
using System.Collections.Generic;

namespace me.load.unity {
	/// <summary>
	/// Texts of the one language, read from Resources/Localization as key=value lines.
	/// </summary>
	public static class LocalizationManager {
		private static Dictionary<string, string> m_Texts;

		/// <summary>
		/// An unknown key gives the key back.
		/// </summary>
		public static string GetText(string key) {
			if(m_Texts == null) {
				m_Texts = new Dictionary<string, string>();
				TextAsset file = Resources.Load("Localization") as TextAsset;
				foreach(string line in file.text.Split('\n')) {
					int separator = line.IndexOf('=');
					if(separator > 0) {
						m_Texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r');
					}
				}
			}
			string text;
			return m_Texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
