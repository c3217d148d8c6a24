// Stand-in for NGUI, the interface widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture,
// NGUITools): they hold what the scripts set; nothing is drawn and no sound is played.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width, height;

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName;
	Type m_Type = Type.Simple;

	public virtual Type type {
		get { return m_Type; }
		set { m_Type = value; }
	}
}

public class UISlicedSprite : UISprite {
	public override Type type {
		get { return Type.Sliced; }
	}
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public Material material;
}

public static class NGUITools {
	/// <summary>No audio device here: says what it would play.</summary>
	public static void PlaySound(AudioClip clip, float volume, float pitch) {
		Console.WriteLine(string.Format("NGUITools.PlaySound: would play {0} at volume {1}, pitch {2}", clip == null ? "nothing" : clip.name, volume, pitch));
	}
}
