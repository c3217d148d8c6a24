/*
 * Shows one tool tip with next, previous and close buttons. Awake registers the instance and sets
 * up its buttons and labels. It lays the text out again when a picture is shown. On close it
 * restores the moving input that ToolTipsController turned off.
 */
using UnityEngine;
using me.load.unity;



namespace me.load.unity.cosmo {
	public class ToolTipWindow : BaseWindow {

		#region Public fields

		public static ToolTipWindow Instance;

		public UIButtonClick ButtonClose;
		public UIButtonClick ButtonNext;
		public UIButtonClick ButtonPrevious;
		
		public UILabel TitleText;
		public UILabel Text;
		public UILabel TipCountText;
		public UILabel NextText;
		public UILabel PreviousText;

		public UITexture Picture;
		public GameObject PictureParent;
		
		public delegate void CloseHandler();

		#endregion

		#region UNTY Methods

		private void Awake() {
			ToolTipWindow.Instance = this;
			// With one tip or none, the next and previous buttons are hidden.
			if(Mission.Instance != null && Mission.Instance.ToolTips.Length <= 1) {
				ButtonPrevious.gameObject.SetActive(false);
				ButtonNext.gameObject.SetActive(false);
			}
			
			NextText.text = LocalizationManager.GetText("ToolTipNext");
			PreviousText.text = LocalizationManager.GetText("ToolTipPrevious");
			
			// Uses a copy of the material, so setting this window's texture leaves the shared
			// material unchanged.
			Picture.material = new Material(Picture.material);
		}

		protected override void Start () {
			base.Start ();
			ButtonClose.AddCallback(CloseWndHandler);
		}
		#endregion

		#region Public methods
		
		public event CloseHandler OnClose;

		private Vector3 m_Pos = new Vector3(-70,120,0);
		private Vector2 m_Scale = new Vector2(450,300);
		
		public void InitForPicture() {
			// Makes room for the picture: a 450x300 text area at local position (-70, 120, 0).
			Text.SetDimensions((int)m_Scale.x, (int)m_Scale.y);
			Text.transform.localPosition = m_Pos;
			PictureParent.gameObject.SetActive(true);
		}

		/// <summary>
		/// Raises OnClose, closes through the base class, then re-enables moving input.
		/// </summary>
		public override void CloseWndHandler() {
			if(OnClose != null) {
				OnClose();
			}
			base.CloseWndHandler();
			if(InputManager.Instance != null) {
				InputManager.Instance.EnableMovingInput = true;
			}
			
		}
		
		/// <summary>
		/// Closes without raising OnClose and without re-enabling input.
		/// </summary>
		public void CloseWnd() {
			base.CloseWndHandler();
		}

		
		#endregion
	}
} // ~~~ END namespace me.load.unity.cosmo {
