using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// The tutorial overlay: an arrow that points at a target or a position, and a label that shows
	/// a list of texts one at a time. While texts are shown the arrow is hidden; tapping the label
	/// moves to the next text, and after the last one the arrow appears.
	/// </summary>
	public class TutorialController : MonoBehaviourSingleton<TutorialController>
	{
		/// <summary>
		/// TutorialInfo.targetType values (see TutorialTargetType).
		/// </summary>
		public static class TargetType
		{
			public const int TutorialAbility = (int)TutorialTargetType.Ability;
		}

		public enum arrowAmimType
		{
			Short,
			Long
		}

		/// <summary>
		/// Tutorial kinds sent to SkipTutorialService: 2 cabal (deck edit).
		/// </summary>
		public enum tutorialDivisions
		{
			DECK_EDIT = 2
		}

		public GameObject tutorialArrow;
		public UIWidget tutorialLabel;
		public UILabel tutorialLabelText;

		/// <summary>
		/// Index of the text shown from the list given to TextFollowingActive.
		/// </summary>
		public int currentTextNum;
		/// <summary>
		/// Set when the battle ended while tutorial texts were still unread.
		/// </summary>
		public bool isBattleEndFlg;
		public bool tutorialCabalFlg;

		private GameObject _arrowTarget;
		private List<TextInfo> _textList = new List<TextInfo>();

		void LateUpdate()
		{
			// The arrow follows a moving target.
			if (_arrowTarget != null)
			{
				tutorialArrow.transform.position = _arrowTarget.transform.position;
			}
		}

		public void ArrowActiveChange(bool isActive)
		{
			tutorialArrow.SetActive(isActive);
		}

		public void TutorialLabelActiveChange(bool isActive)
		{
			tutorialLabel.gameObject.SetActive(isActive);
		}

		public void TutorialAllActiveChange(bool isActive)
		{
			ArrowActiveChange(isActive);
			TutorialLabelActiveChange(isActive);
		}

		/// <summary>
		/// Plays the arrow's animation state of that name (a long or a short tap).
		/// </summary>
		public void ChangeArrowAnimation(arrowAmimType type)
		{
			Animator animator = tutorialArrow.GetComponent<Animator>();
			if (animator != null)
			{
				animator.Play(type.ToString());
			}
		}

		/// <summary>
		/// Puts the arrow at a position, in its parent's space when isLocal.
		/// </summary>
		public void SetArrowPosition(Vector3 position, bool isLocal)
		{
			_arrowTarget = null;
			if (isLocal)
			{
				tutorialArrow.transform.localPosition = position;
			}
			else
			{
				tutorialArrow.transform.position = position;
			}
		}

		/// <summary>
		/// Points the arrow at target, following it, or at position when target is null. The arrow
		/// is mirrored sideways with reverseX and upside down with reverseY.
		/// </summary>
		public void SetArrowTarget(GameObject target, Vector3 position = default(Vector3), bool reverseX = false, bool reverseY = false)
		{
			_arrowTarget = target;
			tutorialArrow.transform.position = (target != null) ? target.transform.position : position;

			Vector3 scale = tutorialArrow.transform.localScale;
			scale.x = Mathf.Abs(scale.x) * (reverseX ? -1 : 1);
			scale.y = Mathf.Abs(scale.y) * (reverseY ? -1 : 1);
			tutorialArrow.transform.localScale = scale;
		}

		public void DeleteBattleTarget()
		{
			_arrowTarget = null;
			ArrowActiveChange(false);
		}

		/// <summary>
		/// Shows the first of the texts; with none the label is hidden and the arrow shown.
		/// </summary>
		public void TextFollowingActive(List<TextInfo> textList)
		{
			_textList = textList;
			currentTextNum = 0;
			ShowText();
		}

		/// <summary>
		/// Tap on the label: the next text, or the arrow after the last one.
		/// </summary>
		public void OnClickTutorialLabel()
		{
			currentTextNum++;
			ShowText();
		}

		private void ShowText()
		{
			if (_textList != null && currentTextNum < _textList.Count)
			{
				tutorialLabelText.text = _textList[currentTextNum].text;
				TutorialLabelActiveChange(true);
				ArrowActiveChange(false);
				return;
			}

			tutorialLabelText.text = string.Empty;
			TutorialLabelActiveChange(false);
			ArrowActiveChange(true);
		}
	}
}
