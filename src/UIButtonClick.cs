/*
 * Shrinks an NGUI button on press and restores it on release, firing the down or up event when the
 * scaling finishes, or at once when isScaled is false. OnPress sets a start and destination scale,
 * and Update lerps between them over ScaleTime, treating a zero destination as idle. When param is
 * not -1, it is copied into the shared static difficultyLevel on both press and release.
 * GUIClicked is set on every press.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Color")]
public class UIButtonClick : MonoBehaviour
{
	#region ControlForMap
	public int param;						// for Upgrade ButtonDone
	public static int difficultyLevel;		// for UI_BtnDifficultyMiddle
	#endregion
	#region otherBullshit
	public bool playFromSource;
	public bool playInScene;
	#endregion

    #region Scaling
    public float ScaleTime = 0.2f;
    float m_Time = 0f;
    bool m_onUpClick = false;
    public bool isScaled = true;

    /// <summary>
    /// m_InitScale is captured in Start and is the resting size; a press targets 88% of it.
    /// </summary>
    Vector3 m_InitScale = Vector3.zero;
    Vector3 m_StartScale = Vector3.zero;
    Vector3 m_DestScale = Vector3.zero;
    #endregion

    #region Delegate
    public delegate void MouseUpClickHeadler();
    public event MouseUpClickHeadler OnMouseUpClick;

    public delegate void MouseDownClickHeadler();
    public event MouseDownClickHeadler OnMouseDownClick;
    #endregion

    /// <summary>
    /// Prior to ScaleTime, State of button
    /// </summary>
    bool isMouseDown = true;

    public static bool GUIClicked = false;

    void Start()
    {
        m_InitScale = transform.localScale;
    }

    public void AddCallback(MouseUpClickHeadler method)
    {
        OnMouseUpClick += method;
    }

    public Vector3 GetM_DestScale()
    {
        return m_DestScale;
    }

	protected virtual void OnPress (bool isPressed)
	{
		if (!isPressed) // release
        {
            #region ControlForMap
            if (param != -1)
            {
                difficultyLevel = param;
            }
			#endregion

            if (isScaled)
            {
                m_StartScale = transform.localScale;
                m_DestScale = m_InitScale;
                isMouseDown = false;

                // Reversing mid-animation keeps the remaining time symmetric: with ScaleTime 0.2
                // and 0.05 elapsed, m_Time becomes 0.15, so the new lerp starts at fraction 0.75
                // from the current scale and ends 0.05 seconds later.
                if (m_Time > 0f) m_Time = ScaleTime - m_Time;
            }
            else
            {
                if (OnMouseUpClick != null)
                    OnMouseUpClick();
            }
        }
		else // pressed
        {
            GUIClicked = true;

            if (isScaled)
            {

                m_StartScale = transform.localScale;
                m_DestScale = m_InitScale * 0.88f;
                isMouseDown = true;
				
                if (m_Time > 0f) m_Time = ScaleTime - m_Time;
            }
            else
			{
                if (OnMouseDownClick != null)
                    OnMouseDownClick();
			}
            #region ControlForMap
            if (param != -1)
			{
				difficultyLevel = param;
			}
			#endregion
        }
	}

    void Update()
    {
        // A zero destination marks that no animation is running; it is reset to zero once m_Time
        // reaches ScaleTime.
        if (m_DestScale != Vector3.zero)
        {
            m_Time += Time.deltaTime;
            transform.localScale = Vector3.Lerp(m_StartScale, m_DestScale, m_Time / ScaleTime);

            if (m_Time >= ScaleTime)
            {
                m_Time = 0f;
                m_DestScale = Vector3.zero;
                m_StartScale = Vector3.zero;

                // isMouseDown records whether the last OnPress was a press, so only the matching
                // event fires, once, when scaling ends.
                if (isMouseDown && OnMouseDownClick != null)
                    OnMouseDownClick();
                else if (!isMouseDown && OnMouseUpClick != null)
                    OnMouseUpClick();
            }
        }
    }
}
