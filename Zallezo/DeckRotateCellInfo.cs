/*
 * Shows the text and icons for one card slot of the rotating deck: count, tribe, name, effect
 * text, ability markers, limit warning, new marker and lock icon. UpdateInfo first fades the
 * widget out. After the parent grid's fade time plus its delay, it fills the UI according to the
 * card's spell type and fades the widget back in. Timing comes from the parent DeckRotateGridInfo
 * when one is set, with fallbacks of 0.5 and 0.01 seconds otherwise.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// ローテーションセルの情報を表示する
	/// </summary>
	public class DeckRotateCellInfo : MonoBehaviour
	{
		/// <summary>
		/// カードの枚数
		/// </summary>
		public UILabel number;

		/// <summary>
		/// 種族
		/// </summary>
		public UILabel tribe;

		/// <summary>
		/// 名前
		/// </summary>
		public UILabel name;

		/// <summary>
		/// 効果
		/// </summary>
		public LabelStringEllipsis info;

		/// <summary>
		/// 上限警告
		/// </summary>
		public UILabel warning;

		/// <summary>
		/// 能力種別 レクタングル
		/// </summary>
		public UISprite abilityR;

		/// <summary>
		/// 能力種別 オーバル
		/// </summary>
		public UISprite abilityO;

		/// <summary>
		/// 鍵アイコン
		/// </summary>
		public UISprite lockIcon;

		/// <summary>
		/// 動くカードアイコン
		/// </summary>
		public UISprite BatMoveCard;

		/// <summary>
		/// New アイコン
		/// </summary>
		public UILabel newIconLabel;

		/// <summary>
		/// 鍵アイコンを表示するか
		/// </summary>
		bool _isShowLock = false;

		/// <summary>
		/// デッキが持てる枚数
		/// </summary>
		private int cardRemaining = 0;

		/// <summary>
		/// 表示中のカード
		/// </summary>
		private CardInfo _cardInfo;

		/// <summary>
		/// 親のGrid、表示タイミング制御に使用
		/// </summary>
		public DeckRotateGridInfo parentGrid { get; set; }

		/// <summary>
		/// With a parent grid at its default of 0.3, fades last 0.3 seconds rather than this
		/// fallback of 0.5.
		/// </summary>
		private float ShowHideTime
		{
			get
			{
				if ( parentGrid != null ) return parentGrid.ShowHideTime;
				return 0.5f;
			}
		}
		private float HideToShowDelay
		{
			get
			{
				if ( parentGrid != null ) return parentGrid.HideToShowDelay;
				return 0.01f;
			}
		}

        public CardInfo cardInfo
        {
            get { return _cardInfo; }
            set { _cardInfo = value; }
		}

		public int mid
		{
			get
			{
				if ( _cardInfo == null ) return 0;
				return _cardInfo.mid;
			}
		}

		/// <summary>
		/// 鍵を表示するか
		/// </summary>
		public bool showLock { set { _isShowLock = value; } }

		/// <summary>
		/// 情報を更新する
		/// </summary>
		public void UpdateInfo( CardInfo cInfo = null, bool isMaxSet = false )
		{
			// The card is stored before the delayed call is scheduled. If several updates arrive
			// in quick succession, each pending callback draws whichever card was stored last,
			// using its own isMaxSet. Passing null leaves the widget faded out.
			_cardInfo = cInfo;

			// 現在のUIを消す
			SetWidgetActive( false );

			// カードの情報がない場合は終了
			if ( _cardInfo == null ) return;

			// 一定時間後に表示できる状態になる
			LeanTween.delayedCall( ShowHideTime + HideToShowDelay, () =>
			{
				// カードの情報がなくなっていたら表示しない
				if ( _cardInfo == null ) return;

				// The UI is filled before the fade-in starts, so the widget comes back already
				// showing the new card.
				UpdateUI( isMaxSet );
				SetWidgetActive( true );
			});
		}

		private void UpdateUI( bool isMaxSet )
		{
			// spellType is an int compared against the SpellType values; every type other than
			// Champion and Creature uses the generic layout.
			switch ( _cardInfo.spellType )
			{
				case (int)SpellType.Champion:
					UpdateUIForChampion();

					break;

				case (int)SpellType.Creature:
					UpdateUIForCreature( isMaxSet );

					break;

				default:
					UpdateUIForOther( isMaxSet );

					break;
			}
			// enableFlag 2 shows the lock icon and any other value hides it, whatever the spell
			// type.
			if ( _cardInfo.enableFlag == 2 )
			{
				lockIcon.gameObject.SetActive( true );
			}
			else
			{
				lockIcon.gameObject.SetActive( false );
			}
    }

		private void UpdateUIForChampion()
		{
			ChampionInfo cInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion( _cardInfo.mid );

			// ClearInfo blanks the labels first. A champion with enableFlag 0 is therefore shown
			// with empty text and only the ability markers.
			ClearInfo();

			if ( _cardInfo.enableFlag != 0 )
			{
				name.text = cInfo.name;
				info.SetLabelText( _cardInfo.info );
			}
			
			abilityR.gameObject.SetActive( true );
			abilityO.gameObject.SetActive( true );
			// Champions show the empty rectangle marker and the filled oval marker, and hide the
			// warning and new marker.
			abilityR.spriteName = "no_ability_retangcle";
			abilityO.spriteName = "ability_oval";
			warning.gameObject.SetActive( false );
			newIconLabel.gameObject.SetActive( false );
		}

		private void UpdateUIForCreature( bool isMaxSet )
		{
			// For example, num 150 shows x99+, num 3 shows x3, and num 0 shows x0 in red.
			number.text = _cardInfo.num > 99 ? "x99+" : "x" + _cardInfo.num;

			if ( _cardInfo.num <= 0 )
			{
				number.color = Color.red;
			}
			else
			{
				number.color = Color.white;
			}

			// Tribe.None gives an empty label instead of a looked-up tribe word.
			tribe.text = _cardInfo.tribe == Tribe.None ? string.Empty : GameWord.Tribe( _cardInfo.tribe, UpperType.Upper );
			name.text = _cardInfo.name;
			info.SetLabelText( _cardInfo.info );

			abilityR.gameObject.SetActive( true );
			abilityO.gameObject.SetActive( true );
			abilityR.spriteName = _cardInfo.hasStaticIcon ? "ability_retangcle" : "no_ability_retangcle";
			abilityO.spriteName = _cardInfo.hasActivatedIcon ? "ability_oval" : "no_ability_oval";

			// 上限の警告を表示する
			if ( _cardInfo.num > 0 && isMaxSet )
			{
				// The warning needs both a count above zero and isMaxSet; the grids pass isMaxSet
				// as true when the deck already holds two or more copies of the mid.
				warning.gameObject.SetActive( true );
			}
			else
			{
				warning.gameObject.SetActive( false );
			}

			// newフラグ判定
			if ( _cardInfo.newFlag == 1 )
			{
				newIconLabel.gameObject.SetActive( true );
			}
			else
			{
				newIconLabel.gameObject.SetActive( false );
			}
		}

		private void UpdateUIForOther( bool isMaxSet )
		{
			number.text = _cardInfo.num > 99 ? "x99+" : "x" + _cardInfo.num;

			if ( _cardInfo.num <= 0 )
			{
				number.color = Color.red;
			}
			else
			{
				number.color = Color.white;
			}
			
			tribe.text = _cardInfo.tribe == Tribe.None ? string.Empty : GameWord.Tribe( _cardInfo.tribe, UpperType.Upper );
			name.text = _cardInfo.name;
			info.SetLabelText( _cardInfo.info );

            // Cards that are neither champions nor creatures hide both ability markers.
            abilityR.gameObject.SetActive( false );
            abilityO.gameObject.SetActive( false );

			// 上限の警告を表示する
			if ( _cardInfo.num > 0 && isMaxSet )
			{
				warning.gameObject.SetActive( true );
			}
			else
			{
				warning.gameObject.SetActive( false );
			}

			// newフラグ判定
			if ( _cardInfo.newFlag == 1 )
			{
				newIconLabel.gameObject.SetActive( true );
			}
			else
			{
				newIconLabel.gameObject.SetActive( false );
			}
		}

		/// <summary>
		/// ウィジェットの表示切替
		/// </summary>
		public void SetWidgetActive( bool b )
		{
			// Showing activates the object first so the fade-in can run; hiding only fades alpha
			// to 0 and leaves the object active.
			if ( b )
			{
				gameObject.SetActive( true );

				TweenAlpha ta = TweenAlpha.Begin( gameObject, ShowHideTime, 1f );
				ta.animationCurve = MonoBehaviourSingleton<UITweenManager>.Instance.animationCurve;
			}
			else
			{
				TweenAlpha ta = TweenAlpha.Begin( gameObject, ShowHideTime, 0f );
				ta.animationCurve = MonoBehaviourSingleton<UITweenManager>.Instance.animationCurve;

			}
		}

		private void ClearInfo()
		{
			// Resets only the text labels and the count color; the icons and markers are set by
			// each layout method.
			number.text = string.Empty;
			number.color = Color.white;
			name.text = string.Empty;
			tribe.text = string.Empty;
			info.SetLabelText( string.Empty );
		}
	}
}
