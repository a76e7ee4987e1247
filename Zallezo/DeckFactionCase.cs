/*
 * Moves a case of faction plates in and out along local Z and relays plate clicks through static
 * events, lighting only the clicked plate. Start wires each plate's click to ClickFaction, and
 * because the events are static, all instances share their subscribers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class DeckFactionCase : MonoBehaviour 
	{
		public delegate void OnClickFaction(FactionType type);

		public delegate void OnMoveComplete (bool isShow);

		public static event OnClickFaction onClickFaction;

		public static event OnMoveComplete onMoveComplete;

		private bool _isOpen = false;

		public List<FactionPlate> plateList = new List<FactionPlate>();

		public bool IsOpen
		{
			get {
				return _isOpen;
			}
			set {
				// Setting the current value still raises onMoveComplete; in both paths the event
				// fires as the tween starts, not when it ends.
				if (_isOpen == value) {
					if (onMoveComplete != null) {
						onMoveComplete(_isOpen);
					}
					return;
				}

				_isOpen = value;

				// 3Dの座標を変えて出し入れしてます。
				float moveZ = _isOpen ? -0.038f : 0.0506f;

				LeanTween.moveLocalZ(gameObject, moveZ, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

				if (onMoveComplete != null) {
					onMoveComplete(_isOpen);
				}
			}
		}
		
		void Start () 
		{
			foreach (var plate in plateList) {
				plate.onClickPlate = (a) => {ClickFaction(a);};
			}
		}

		void Update()
		{
		}

		public void ClickFaction (FactionPlate plate)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE (SePattern.GLA03_Box_Click);
			FactionType type = plate.type;

			// Plates of type None do nothing, and lights change only when onClickFaction has a
			// listener.
			if (type == FactionType.None) {return;}

			if (onClickFaction != null){
				onClickFaction(type);
				DisableAllFactionLight();
				plate.GetComponent<FactionPlate> ().SwitchLight (true);
			}
		}

		public void DisableAllFactionLight()
		{
			foreach (var plate in plateList) {
				plate.SwitchLight (false);
			}
		}

		/// <summary>
		/// 引数の勢力と所持カードリストの勢力に該当する物が存在するかを判定す。
		/// </summary>
		public bool SearchActiveFactionType(int factionType)
		{
			bool exists = false;
			foreach (var plate in plateList) {
				if ((int)plate.type == factionType) {
					exists = true;
				}
			}
			return exists;
		}
	}
}
