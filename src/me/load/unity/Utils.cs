/*
 * Helpers for Unity's legacy GUIText and GUITexture layout, prefab spawning, time and numeral
 * formatting, and renderer lookup. The static constructor runs once, before any member is used. It
 * reads the current screen size and picks three resolution multipliers: a tuned set when the size
 * is in the table, otherwise the all-ones defaults. CorrectGUITextPosition reads those
 * multipliers, and it checks which set was picked to choose how to scale the text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


namespace me.load.unity {
	public class Utils : MonoBehaviour {
		/// <summary>
		/// Keys have the form "width_height", matching the string the static constructor builds
		/// from Screen.width and Screen.height.
		/// </summary>
		private static Dictionary<String, float[]> resolutionScaleTable = new Dictionary<string, float[]> ();

		// Resolution coefficients
		// [0] - OffsetX Multiplier
		// [1] - OffsetY Multiplier
		// [2] - Scale Multiplier
		private static float[] curResolusionParams = null;
		private static float[] defResolusionParams = new float[3] { 1, 1, 1 };

		/// <summary>
		/// Holds prefabs that createSingleton has already instantiated; the list grows and is never
		/// cleared here.
		/// </summary>
		public static List<GameObject> ObjectInstance = new List<GameObject>();

	static Utils()
	{
		resolutionScaleTable.Add("480_320", new float[]{0.97f, 1f, 0.95f});
		resolutionScaleTable.Add("1024_768", new float[]{0.97f, 1f, 0.7f});
		resolutionScaleTable.Add("1280_800", new float[]{0.96f, 1f, 0.6f});
		resolutionScaleTable.Add("1280_1024", new float[]{0.96f, 1f, 0.6f});

		String widthHeightStr = String.Format("{0}_{1}", Screen.width, Screen.height);
		
		if(resolutionScaleTable.ContainsKey(widthHeightStr) == true)
		{
			curResolusionParams = resolutionScaleTable[widthHeightStr];
		}
		else
		{
			// Points to the same array as defResolusionParams, so the reference comparison in
			// CorrectGUITextPosition can tell that no table entry matched.
			curResolusionParams = defResolusionParams;
		}
	}

	public static void InitLog()
	{
	}

		public static GameObject createSingleton(string name,GameObject prefab)
		{
			// The check is by prefab reference, so a second call with the same prefab returns null
			// even if the name differs.
			if(ObjectInstance.Contains(prefab) == false)
			{
				ObjectInstance.Add(prefab); 
				GameObject singleton  = (GameObject)Instantiate(prefab);
				singleton.name = name;
				return singleton;
			}
			return null;
		
		}
		

		public static void CorrectGUITextPosition(GUIText pTextObj, Vector3 pOffset, float pScaleCoeff, float pAspectRatio) 
		{
			
		
			
			// Turns the pixel offset into screen-fraction units; e.g. at 1024x768 with
			// pixelOffset.x 100 and coefficient 1, this adds 100/1024*0.97, about 0.095.
			pOffset.x += pScaleCoeff * pTextObj.pixelOffset.x / Screen.width * curResolusionParams[0];
			pOffset.y += pScaleCoeff * pTextObj.pixelOffset.y / Screen.height * curResolusionParams[1];
			pOffset.z = pTextObj.transform.position.z;

			pTextObj.transform.position = pOffset;
			// Zeroing the pixel offset keeps it from being applied twice, since it now lives in
			// the transform position.
			pTextObj.pixelOffset = new Vector2(0f, 0f);

			Vector3 localScale = pTextObj.transform.localScale;

			if (pAspectRatio == 0f)
			{
				Log.error("CorrectGUITextPosition pAspectRatio == 0.0f");
			}

			// A table match uses its fixed scale alone; otherwise the scale comes from pScaleCoeff
			// and x is divided by the aspect ratio.
			if (curResolusionParams != defResolusionParams)
			{
				localScale *= curResolusionParams[2];
			}
			else
			{
				localScale *= pScaleCoeff;
				localScale.x /= pAspectRatio;
			}

			pTextObj.transform.localScale = localScale;
		}

		public static void CorrectGUITexturePosition(GUITexture pTextureObj, Vector3 pOffset, float pScaleCoeff)
		{
			Rect rect = pTextureObj.pixelInset;

			// Only the inset size is scaled; the inset origin is scaled only where it becomes the
			// position offset below.
			rect.width *= pScaleCoeff;
			rect.height *= pScaleCoeff;
			
			pOffset.x += pScaleCoeff * rect.x / Screen.width;
			pOffset.y += pScaleCoeff * rect.y / Screen.height;
			pOffset.z = pTextureObj.transform.position.z;

			pTextureObj.transform.position = pOffset;

			rect.x = 0f;
			rect.y = 0f;
			pTextureObj.pixelInset = rect;
		}

		public static String TimeToString(float pTime)
		{
			TimeSpan t = TimeSpan.FromSeconds(pTime);
			// Only the hour, minute and second parts are shown; e.g. 3725 seconds gives
			// "01:02:05".
			return string.Format("{0}:{1}:{2}", t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
		}


		public static string GetUnitSeries(int pSeries)
		{
			switch (pSeries)
			{
				case 0: return "I";
				case 1: return "II";
				case 2: return "III";
				case 3: return "IV";

				default: return String.Empty;
			}
		}

		/// <summary>
		/// Depth-first search: the node's own renderer wins, then children in order, returning the
		/// first one found.
		/// </summary>
		public static Renderer GetRendererRecursively(Transform trans)
		{
			
			if (trans.renderer != null)
			{
				return trans.renderer;
			}

			foreach (Transform child in trans)
			{
				Renderer result = GetRendererRecursively(child);
				if (result != null)
				{
					return result;
				}
			}
			
			return null;
		}


	}
}
