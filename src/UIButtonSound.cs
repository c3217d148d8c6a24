using UnityEngine;

/// <summary>
/// Attaching this component to any object will make it respond to mouse clicks by playing the specified sound.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class UIButtonSound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

    public static float volumeAll = 1.0f;

	void OnHover (bool isOver)
	{
		// Plays on entering for OnMouseOver and on leaving for OnMouseOut. Disabled components
		// stay silent.
		if (enabled && ((isOver && (trigger == UIButtonSound.Trigger.OnMouseOver)) 
		                || (!isOver && (trigger == UIButtonSound.Trigger.OnMouseOut))))
		{
			volume = volumeAll;
			NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled && ((isPressed && (trigger == UIButtonSound.Trigger.OnPress)) ||
			(!isPressed && trigger == UIButtonSound.Trigger.OnRelease)))
		{
            // The shared volumeAll overwrites this component's volume, as on hover and click.
            volume = volumeAll;
			NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnClick ()
	{	
		if (enabled && trigger == UIButtonSound.Trigger.OnClick)
		{
			volume = volumeAll;
			NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
}
