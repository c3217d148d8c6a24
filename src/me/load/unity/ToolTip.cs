using System;
using UnityEngine;


namespace me.load.unity {
	//ToolTip's data container
	[Serializable]
	public class ToolTip {
		#region Public fields

		/// <summary>
		/// Optional. When null, the window keeps its text-only layout.
		/// </summary>
		public Texture2D Picture;
		/// <summary>
		/// TitleTextId and TextId are localization keys.
		/// </summary>
		public string TitleTextId;
		public string TextId;

		#endregion
	}
} // ~~~ END namespace me.load.unity {
