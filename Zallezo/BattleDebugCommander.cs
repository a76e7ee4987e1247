/*
 * Turns keyboard shortcuts into battle debug actions while this object is active. Update polls the
 * keys and calls one private sender per key. Each sender builds a ClientToServerParam, mostly a
 * DebugCommand told apart only by abilityId, and sends it through the scene, usually followed by
 * an on-screen message. The free-card panel and Shift+F share the last submitted card value in
 * preinput.
 */
using UnityEngine;

namespace Zallezo
{

	public class BattleDebugCommander : MonoBehaviourExtends
	{

		public BattleStageSubScene scene;
		public GameObject fcinputpanel;
		public UIInput fcinput;
		public UIInput numinput;

		/// <summary>
		/// Last card value submitted through SendFreeCard, which SendPreCard reuses, so Shift+F
		/// before any submission sends card value 1.
		/// </summary>
		private string preinput = "1";

		public void Awake(){
			// Starts inactive, so Update polls no keys until other code activates this object.
			gameObject.SetActive (false);
		}

		public void Update(){
			if (Input.anyKeyDown) {
				if (Input.GetKeyDown ("f")) {
					// Shift+F resends the stored card value without opening the panel.
					if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
						SendPreCard();
					}
					else {
						ToggleFreeCardPanel ();
					}
				}

				if (Input.GetKeyDown ("m"))
					FillManaPool ();

				if (Input.GetKeyDown ("a"))
					RestoreActionFlag ();

				if (Input.GetKeyDown ("r"))
					RefleshEveryThings ();

				if (Input.GetKeyDown ("t"))
					DisableTimeLimit ();

				if (Input.GetKeyDown ("n"))
					TurnEnd ();

				if (Input.GetKeyDown ("s"))
					ShakePermanent (DirectionController3D.ShakeType.Small);

				if (Input.GetKeyDown ("l"))
					ShakePermanent (DirectionController3D.ShakeType.Large);
			}
		}

		private void ToggleFreeCardPanel(){
			// Focus goes to the card input only when the panel is opening.
			fcinputpanel.SetActive (!fcinputpanel.activeSelf);
			if (fcinputpanel.activeSelf)
				fcinput.selected = true;
		}

		public void SendFreeCard(){
			// Stored before parsing, so a non-numeric entry throws here and is also kept for later
			// Shift+F presses, which throw too.
			preinput = fcinput.value;
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 1;
				// The count is parsed again on each pass; for example, count 3 and card 12 add
				// three TargetInfo(0, 12), and count 0 sends an empty list.
				for(int i = 0 ; i < int.Parse(numinput.value) ; i++)
					param.targetInfoList.Add (new TargetInfo (0, int.Parse (preinput)));
				scene.scene.Send (param, true);
			}
			ToggleFreeCardPanel ();
			scene.scene.bui.ShowMessage ("Free card: " + fcinput.value, true);
		}

		private void SendPreCard(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 1;
				for(int i = 0 ; i < int.Parse(numinput.value) ; i++)
					param.targetInfoList.Add (new TargetInfo (0, int.Parse (preinput)));
				scene.scene.Send (param, true);
			}
			scene.scene.bui.ShowMessage ("Free card: " + preinput, true);
		}

		private void FillManaPool(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 2;
				scene.scene.Send (param, true);
			}
			scene.scene.bui.ShowMessage ("Add 10 Manas", true);
		}

		private void RestoreActionFlag(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 4;
				scene.scene.Send (param, true);
			}
			scene.scene.bui.ShowMessage ("Restore all action flag", true);
		}

		private void RefleshEveryThings(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 5;
				scene.scene.Send (param, true);
			}
			scene.scene.bui.ShowMessage ("Reflesh Everythings", true);
		}

		private void DisableTimeLimit(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.DebugCommand);
				param.abilityId = 6;
				scene.scene.Send(param, true);
			}
			scene.scene.bui.ShowMessage ("Disable TimeLimit", true);
		}

		private void TurnEnd(){
			{
				ClientToServerParam param = new ClientToServerParam (ClientToServerHeader.TurnEnd);
				// Sends the scene's current turn number with the end-turn request.
				param.turn = scene.scene.turn;
				scene.scene.Send (param, true);
			}
		}

		private void ShakePermanent(DirectionController3D.ShakeType type){
			// Starts one shake coroutine per permanent, each with zero delay, so all of them shake
			// at once.
			foreach (DrawnPermanent perm in scene.scene.battleData.GetAllPermanents()) {
				StartCoroutine(scene.scene.stage3D.directionCrtl.ShakePermanent (perm, 0f, type));
			}
		}

	}

}
