/*
 * Drives the menu box's Animator through an integer state parameter and keeps one pending callback
 * for the end of a box move. Sub scene changes go through ChangeCoverBySS, which looks up the
 * scene's group in SubSceneManager and maps it to a BoxState. ChangeCover then stores the
 * callback, and MoveComplete later invokes and clears it before calling
 * SubSceneManager.ClearAfterMove. BattleTurnAnimator sets the turn states and drops any pending
 * callback, and the BoxFrameActive methods show or hide groups of box parts.
 */
using UnityEngine;
using System;


namespace Zallezo
{
	public class BoxController : MonoBehaviourSingleton<BoxController>
	{
		[Serializable]
		public class Widgets
		{
			public BattleCamera3D				battleCamera;
			public GameObject					fieldFrameCollidersObj;
			public GameObject					footer;
			public GameObject					header;
			public InitDirectionController      initDirectionController;

			public AnotherWorldMirrorLite		awMirror;

			public UIPanel RadioMessagePanel;
			public UILabel RadioChat;
			public GameObject opponentGemPlayObj;
		}

		[Serializable]
		public class BoxParts
		{
			public	GameObject	coverA;
			public	GameObject	coverA_parts;
			public	GameObject	coverB;
			public	GameObject	coverB_parts;
			public	GameObject	interior;
			public	GameObject	exterior;
			public	GameObject	exterior_battleFront;
			public	GameObject	exterior_battleBack;
		}

		[Serializable]
		public class Help
		{
			public GameObject	Aspiroi;
			public GameObject	enemyMana;
			public GameObject	Vangurd;
			public GameObject	wing;
			public GameObject	Gard;
		}

		public Animator animator;

		public EventDelegate.Callback onBoxMoveComplete;
		/// <summary>
		/// Holds the last state ChangeCover sent to the animator; BattleTurnAnimator does not
		/// update it.
		/// </summary>
		private BoxState _currentState;

		private AnimatorStateInfo stateInfo;

		public Widgets widgets;
		public BoxParts boxParts;
		public Help helpObject;

		public bool moveFlg;

		void Start()
		{
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		}

		bool isBattleEnd = false;
		public void ChangeCoverBySS( SSType type )
		{

			stateInfo = animator.GetCurrentAnimatorStateInfo(0);

			SubSceneManager.SubSceneInfo info =  MonoBehaviourSingleton<SubSceneManager>.Instance.subScenes.Find(
				delegate (SubSceneManager.SubSceneInfo a){
					return a.name == type;
				});

			BoxState state ;
			// Menu and any group not listed below both give BoxState.normal.
			switch( info.group)
			{
			case SubSceneGroup.Menu:
			default:
				state = BoxState.normal;
				break;

			case SubSceneGroup.Shop:
			state = BoxState.shop;
				break;

			case SubSceneGroup.DeckEditor:
			state = BoxState.deckeditor;
				break;
			}
			ChangeCover(state, null);
		}
		public void ChangeCover(BoxState state, EventDelegate.Callback callback = null){
			// A null callback keeps any callback still pending from an earlier call.
			if(callback != null)
			{
				onBoxMoveComplete = callback;
			}

			// With an unchanged state the callback runs at once and is cleared, as MoveComplete
			// does.
			if(_currentState == state)
			{
				//遷移先が同じ場合はカバーの動きなし
				if( onBoxMoveComplete != null ){
					onBoxMoveComplete();
					onBoxMoveComplete = null;
				}
			}
			else{
				_currentState = state;
				// Shop, deck editor and battle hide the header and footer; other states leave
				// their visibility unchanged.
				if(state == BoxState.shop || state == BoxState.deckeditor || state == BoxState.battle ){
					MonoBehaviourSingleton<HeaderController>.Instance.isVisible = false;
					MonoBehaviourSingleton<FooterController>.Instance.isVisible = false;
				}
				// The callback stays pending until MoveComplete runs or BattleTurnAnimator
				// discards it.
				animator.SetInteger("state" ,(int)state);
			}


		}

		public void MoveComplete()
		{
			if(onBoxMoveComplete != null)
			{
				onBoxMoveComplete();
				onBoxMoveComplete = null;
			}
		// ClearAfterMove runs even when no callback was pending.
		MonoBehaviourSingleton<SubSceneManager>.Instance.ClearAfterMove();
		}

		public void OnClickHomeButton()
		{
		if (MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage != null) {
			 MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.OnClickBack();
		}
		}

		public BattleStage GetBattleStage()
		{
			return MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage ;
		}

		public void BattleTurnAnimator(bool flg)
		{
			

			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			// A move to your turn is skipped while the base layer plays the state named battle; a
			// move to the opponent's turn is applied in every case.
			if( stateInfo.IsName( BoxState.battle.ToString() ) && flg == true )
			{ return; }

			BoxState state ;
			if( flg )
			{//自分
				state = BoxState.yourTurn;
			}else
			{//相手
				state = BoxState.oppornentTurn;
			}

			// Turn moves discard the pending callback, so a later MoveComplete only calls
			// ClearAfterMove.
			if(onBoxMoveComplete != null)
			{
				onBoxMoveComplete = null ;
			}
			animator.SetInteger("state" ,(int)state);
		}

		/// <summary>
		/// Battles the end animator. MoveCompleteは発生させるな
		/// </summary>
		public void BattleEndAnimator()
		{
			// Only sets the flag; the animator and the pending callback are left as they are.
			isBattleEnd = true;
		}
		

		/// <summary>
		/// Boxアニメーション中のfalse動作は全部これで
		/// </summary>
		/// <param name="frameActive">If set to <c>true</c> frame active.</param>
		public void BoxFrameActive(bool frameActive)
		{
				boxParts.coverA.SetActive( frameActive );
				boxParts.coverB.SetActive( frameActive );
				boxParts.interior.SetActive( frameActive );
				boxParts.exterior.SetActive( frameActive );
		}

		/// <summary>
		/// バトル中Boxアニメーション中の強制false動作は全部これで
		/// </summary>
		/// <param name="frameActive">If set to <c>true</c> frame active.</param>
		public void BoxFrameActiveForBattle(bool frameActive)
		{
			// Toggles the cover sub-parts and the battle exterior pieces, separately from the four
			// parts that BoxFrameActive handles.
			boxParts.coverA_parts.SetActive (frameActive);
			boxParts.coverB_parts.SetActive (frameActive);
			boxParts.exterior_battleFront.SetActive (frameActive);
			boxParts.exterior_battleBack.SetActive (frameActive);
		}

		void Update()
		{
		}
	}	
}
