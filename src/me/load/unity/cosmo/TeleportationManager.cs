/*
 * Makes one end of a linked pair of map teleports. Start marks its cell as a teleport, caches the
 * partner from secondTeleport and hides both effect spheres. Teleportation plays the effect at
 * both ends. Through waitSphere it moves the unit to the partner's cell while moving input is off,
 * then gives input back and raises OnEndTeleport.
 */
using UnityEngine;
using System.Collections;
using me.load.unity.cosmo.achivements;

#region TDS
namespace me.load.unity.cosmo {

	public class TeleportationManager : BaseActiveTile {

		#region Public fields

		public GameObject secondTeleport;
		public ParticleSystem teleportationSphere;
		public GameObject teleportSides;

		public delegate void TeleportEndHandler(object sender);
		public static event TeleportEndHandler OnEndTeleport;

		#endregion

		#region Private members
		
		private string telWarning;
		private TeleportationManager secondTel;
		#endregion

		#region Public methods
		
		public override void Start () {
			base.Start ();
			MapManager.Instance.SetMiscBusy(MapPosition, MiscType.Teleport);
			secondTel = secondTeleport.GetComponent<TeleportationManager>();

			teleportationSphere.gameObject.SetActive(false);
			secondTel.teleportationSphere.gameObject.SetActive(false);
			telWarning = LocalizationManager.GetText("TeleportIsBusy");
			// After 0.1 s, the side effect is hidden if something already occupies this cell.
			StartCoroutine(CheckUnitOnTeleport(0.1f));
		}

		public IEnumerator CheckUnitOnTeleport(float t){
			yield return new WaitForSeconds(t);
			if(MapManager.Instance.GetObjectByCellIndex(MapPosition) != null){
				TurnTeleports(false);
			}
		}

		public void TurnTeleports(bool state){
			teleportSides.gameObject.SetActive(state);
		}

		public void Teleportation(BaseUnit unit) {
			// Units carrying a flag are not teleported.
			if(unit.CaptureFlag != null) return;
			InputManager.Instance.BreakUndo();
			// The jump goes ahead only when the partner cell is free; otherwise the unit shows the
			// busy warning.
			if(!secondTel.isObjectInCell) {
				teleportSides.gameObject.SetActive(false);

				teleportationSphere.gameObject.SetActive(true);

				// The arrival sphere starts later: with a 2 s duration it waits about 0.31 s.
				secondTel.teleportationSphere.startDelay = teleportationSphere.duration / 6.5f;
				secondTel.teleportationSphere.gameObject.SetActive(true);
				secondTel.teleportSides.gameObject.SetActive(false);

				InputManager.Instance.EnableMovingInput = false;
				StartCoroutine(waitSphere(teleportationSphere.duration / 2f, unit, secondTel.MapPosition));
			} else {
				unit.ShowPopUpText(telWarning, Color.yellow);
			}
		}

		private IEnumerator waitSphere(float time, BaseUnit unit, Point point) {
			yield return new WaitForSeconds(time);
			CameraManager.Instance.MoveCamera(secondTeleport.transform.position);
			InputManager.Instance.UnSelectUnit(unit);
			// The unit moves on screen at the sphere's midpoint, but MapManager records the new
			// cell only at the end.
			unit.transform.position =
				MapManager.Instance.GetPositionByCellIndex(point, unit.MoveType == UnitMoveType.Fly);
			unit.UpdateHealthBarPos();
			// With a 2 s sphere, these steps come at 1 s, 2.4 s and 3.4 s.
			yield return new WaitForSeconds(time * 1.4f);
			// Only this end's sides come back; the partner's stay hidden because the unit now
			// stands there.
			teleportSides.gameObject.SetActive(true);

			teleportationSphere.gameObject.SetActive(false);
			teleportationSphere.startDelay = 0f;
			secondTel.teleportationSphere.gameObject.SetActive(false);
			secondTel.teleportationSphere.startDelay = 0f;

			yield return new WaitForSeconds(1f);

			MapManager.Instance.MoveObject(unit, point);
			InputManager.Instance.SelectUnit(unit, true);
			BaseCameraManager.isMoving = false;
			
			InputManager.Instance.EnableMovingInput = true;
			
			if(Achivement.Instance != null) {
				Achivement.Instance.teleport = 1;
			}

			InputManager.Instance.EnableMovingInput = true;
			if(OnEndTeleport != null) {
				OnEndTeleport(this);
			}

		}

		#endregion
	}
} // ~~~ namespace me.load.unity.cosmo {
#endregion
