/*
 * NGUI button with a normal label and an optional glow label, both kept in step with the text
 * field. SetState picks the sprite, glow and label color for each state: glow shows only while
 * pressed, and disabledColor is used only when disabled. Clicks within clickableInterval seconds
 * of the last accepted one are dropped. An accepted click may register the button for a tween out
 * and plays the sound after delay. Holding for one second runs the onPress delegates, and
 * drag-over only acts on the button last pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
	public class GLStandardButton : UIButton
	{
		
		[Multiline]
		public string text;
		public UILabel normalLabel;
		public UILabel glowLabel;
		public float delay = 0.0f;
		public bool tweenOut = true;
		public SePattern se = SePattern.GLA03_Box_Click;
		public List<EventDelegate> onPress = new List<EventDelegate>();
		
		private Color defaultLabelColor;

		private float clickTime = 0.0f;
		public bool scaleUpTweenOut = true;

		public float clickableInterval = 0.5f;
		public static GLStandardButton lastPressed;
		
		protected override void OnEnable()
		{
			base.OnEnable();
		}

		protected override void OnInit()
		{
			base.OnInit();
			if (normalLabel != null)
			{
				normalLabel.text = text;
				// This color is reused for every state except Disabled.
				defaultLabelColor = normalLabel.color;
				if(glowLabel!= null)
				{
					glowLabel.fontSize = normalLabel.fontSize;
					// The glow label takes the normal label's size and position so it sits exactly
					// over it.
					glowLabel.transform.position = normalLabel.transform.position;
					glowLabel.text = text;
				}
			}
		}

		public override void SetState(State state, bool immediate)
		{
			// Initializes on demand if a state change arrives before the button has done so.
			if (!mInitDone)
			{
				mInitDone = true;
				OnInit();
			}
			
			if (mState != state)
			{
				mState = state;
			}
				
			switch (state)
			{
				case State.Normal: SetSprite(normalSprite); break;
				case State.Hover: SetSprite(hoverSprite); break;
				case State.Pressed: SetSprite(pressedSprite); break;
				case State.Disabled: SetSprite(disabledSprite); break;
			}
			switch (state)
			{
				case State.Normal: SetGlowActive(false); break;
				case State.Hover: SetGlowActive(false); break;
				case State.Pressed: SetGlowActive(true); break;
				case State.Disabled: SetGlowActive(false); break;
			}
			switch (state)
			{
				case State.Normal: SetColor(defaultLabelColor); break;
				case State.Hover: SetColor(defaultLabelColor); break;
				case State.Pressed: SetColor(defaultLabelColor); break;
				case State.Disabled: SetColor(disabledColor); break;
			}
		}
		
		public void SetText(string text)
		{
			this.text = text;
			if (normalLabel != null)
			{
				normalLabel.text = text;
			}
			if (glowLabel != null)
			{
				glowLabel.text = text;
			}
		}
		
		
		public void SetColor(Color color)
		{
			if (normalLabel != null)
			{
				normalLabel.color = color;
			}
			if (glowLabel != null)
			{
				glowLabel.color = color;
			}
		}
		
		protected void SetGlowActive(bool isActive)
		{
			if (glowLabel != null)
			{
				glowLabel.gameObject.SetActive(isActive);
			}
		}

		protected override void OnClick() {
			// Example: with a 0.5 interval, a click at 2.0 is accepted, one at 2.4 is dropped, and
			// one at 2.6 is accepted; dropped clicks do not reset the timer.
			if (Time.time - clickTime <= clickableInterval) {
				return;
			}

			clickTime = Time.time;
			
			if (scaleUpTweenOut) {
				StandbyTweenOut();
			}

			// The sound plays delay seconds after the click, while the base click handling below
			// runs at once.
			LeanTween.delayedCall(delay, () => {
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(se);
			});


			base.OnClick();
		}

		protected override void OnDragOver() {
			// 自分が押したボタン以外の動作はさせない
			if (lastPressed != this) {
				return;
			}

			if (isEnabled) {
				if (!mInitDone) OnInit();
				
				if (tweenTarget != null) {
					SetState(State.Pressed, false);
				}
			}
		}

		protected override void OnPress(bool isPressed) {
			base.OnPress (isPressed);

			if (isPressed) {
				lastPressed = this;
				// Stopping first restarts the one-second hold timer on each press; the string form
				// is used so StopCoroutine by name can stop it.
				StopCoroutine("PressButton");
				StartCoroutine("PressButton");
			} else {
				lastPressed = null;
				// Stopping on release means a press shorter than one second never runs onPress.
				StopCoroutine("PressButton");
			}
		}

		IEnumerator PressButton() {
			yield return new WaitForSeconds(1.0f);
			EventDelegate.Execute(this.onPress);
		}

		public void StandbyTweenOut() {
			// Records this button's rect in UITweenManager as the clicked button.
			MonoBehaviourSingleton<UITweenManager>.Instance.clickedButtonRect = gameObject.GetComponent<UIRect>();
		}
		
		void OnValidate()
		{
			// Unity calls this in the editor when inspector values change, so the labels show the
			// text field while editing.
			if (normalLabel != null)
			{
				normalLabel.text = text;
			}
			if (glowLabel != null)
			{
				glowLabel.text = text;
			}
		}
	}
}
