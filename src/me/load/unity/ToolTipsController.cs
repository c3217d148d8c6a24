/*
 * Drives the mission's tool-tip button and the tip window it opens. Start hides the controller
 * when the mission has no tips. Otherwise it shows the tip count and makes a click open tip 0.
 * Each shown window gets next and previous handlers that call ShowTipWindow again with a wrapped
 * index, closing the open window first. The static ShowedToolTipIndex and ToolTipWindow.Instance
 * together decide whether a click repeats what is already shown.
 */
using UnityEngine;
using me.load.unity.cosmo;
using System;

namespace me.load.unity {
	public class ToolTipsController : MonoBehaviour {
		#region Public fields

		public GameObject ToolTip;
		public UILabel ToolTipCount;
		public GameObject ToolTipWindowPrefab;
		
		[HideInInspector]
		public static ToolTipsController Instance;
		#endregion

		#region Private members

		private static int ShowedToolTipIndex = -1;
		private ToolTipWindow tipWindow = null;
		#endregion
		#region UNITY Methods
	
		void Awake () {
			ToolTipsController.Instance = this;
		}
	
		void Start () {
			if(Mission.Instance.ToolTips == null || Mission.Instance.ToolTips.Length <= 0) {
				gameObject.SetActive(false);
				return;
			}
			ToolTipCount.text = Mission.Instance.ToolTips.Length.ToString();
			// The button itself only ever opens the first tip; the others are reached through the
			// window's next and previous buttons.
			ToolTip.GetComponent<UIButtonClick>().OnMouseUpClick += () => {ClickOnTip(0);};
		}
		#endregion

		#region Public methods
	
		private void ClickOnTip(int index) {
			// A click is ignored only when a window is open and already showing this index;
			// otherwise the tip is shown again.
			if(ToolTipWindow.Instance != null && ShowedToolTipIndex == index) {
				return;
			}
			ShowTipWindow(Mission.Instance.ToolTips[index], index);
		}

		private void ShowTipWindow(ToolTip tip, int index) {
			ShowedToolTipIndex = index;
			if(ToolTipWindow.Instance != null) {
				// Closing the old window re-enables moving input through
				// ToolTipWindow.CloseWndHandler, so input is disabled after this call and not
				// before.
				ToolTipWindow.Instance.CloseWndHandler();
			}
			
			InputManager.Instance.EnableMovingInput = false;
			Vector3 camPos = InputManager.Instance.camera_.transform.position;
			// Places the window 5 units further along z than the camera.
			camPos.z += 5;
			BaseWindow window = WindowsManager.Instance.ShowToolTipWindow(transform.parent.gameObject);
			window.transform.position = camPos;
			window.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			ToolTipWindow tipWindow = window.GetComponent<ToolTipWindow>();
			
		
			tipWindow.TitleText.text = LocalizationManager.GetText(tip.TitleTextId).ToUpper();
			tipWindow.Text.text = LocalizationManager.GetText(tip.TextId);

			if (tip.Picture != null) {
				tipWindow.Picture.mainTexture = tip.Picture;
				tipWindow.InitForPicture();
			} else {
			}

			tipWindow.TipCountText.text = ((index + 1) + "/" + Mission.Instance.ToolTips.Length);
			// Indices wrap both ways: with 3 tips, index 2 gives next 0 and index 0 gives previous
			// 2, and the counter shows index + 1, so "3/3" for the last.
			int nextIndex = (index + 1) % Mission.Instance.ToolTips.Length;
			int prevIndex = index - 1 >= 0 ? index - 1 : Mission.Instance.ToolTips.Length - 1;
			tipWindow.ButtonNext.OnMouseUpClick += () => {
				ShowTipWindow(Mission.Instance.ToolTips[nextIndex], nextIndex); 
			};
			tipWindow.ButtonPrevious.OnMouseUpClick += () => {
				ShowTipWindow(Mission.Instance.ToolTips[prevIndex], prevIndex);
			};
		}

		#endregion
	}
} // ~~~ END namespace me.load.unity {
