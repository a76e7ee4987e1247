/*
 * Dimming overlay that anchors its sprite to all four edges of the UI root and sizes its box
 * collider to match, so it catches input over the whole screen. OnOpen fades the sprite in to 0.7
 * alpha. CloseWindow removes the collider, fades out from the current alpha and then destroys the
 * parent object.
 */
using UnityEngine;
using System.Collections;

namespace Zallezo
{
	public class CommonDisabled : MonoBehaviour
	{
		const float MAX_ALPHA = 0.7f;
		UISprite sprite;
		BoxCollider collider;
		delegate void AnimationFinishHandler();
		
		void Start()
		{
			sprite = GetComponent<UISprite>();
			sprite.SetDimensions(Screen.width, Screen.height);
			UIRoot uiroot = MonoBehaviourSingleton<UIManager>.Instance.ui.uiroot;
			sprite.leftAnchor.target = uiroot.transform;
			sprite.leftAnchor.relative = 0;
			sprite.leftAnchor.absolute = 0;
			sprite.rightAnchor.target = uiroot.transform;
			sprite.rightAnchor.relative = 1;
			sprite.rightAnchor.absolute = 0;
			sprite.topAnchor.target = uiroot.transform;
			sprite.topAnchor.relative = 1;
			sprite.topAnchor.absolute = 0;
			sprite.bottomAnchor.target = uiroot.transform;
			sprite.bottomAnchor.relative = 0;
			sprite.bottomAnchor.absolute = 0;
			sprite.ResetAnchors();
			sprite.UpdateAnchors();
			
			collider = GetComponent<BoxCollider>();
			collider.size = new Vector3(sprite.width, sprite.height, 1);
		}
		
		public void OnOpen()
		{
			sprite = GetComponent<UISprite>();
			sprite.alpha = 0;
			// With speed 1 the fade takes about one second, because step grows by speed times
			// frame time until it reaches 1.
			StartCoroutine(fade(0, MAX_ALPHA, 1, null));
		}
		
		public void CloseWindow()
		{
			// The collider goes first so input passes through while the fade-out runs.
			Destroy(collider);
			// Stops a fade-in that may still be running so two fades do not both write alpha.
			StopAllCoroutines();
			StartCoroutine(fade(sprite.alpha, 0, 1, new AnimationFinishHandler(closedHandler)));
		}
		
		/// <summary>
		/// Duration is about 1/speed seconds. End is written after the loop because Lerp is only
		/// sampled while step is below 1 and so never quite reaches end inside it.
		/// </summary>
		IEnumerator fade(float start, float end, float speed = 1, AnimationFinishHandler callback = null)
		{
			var step = 0f;
			while(step < 1)
			{
				sprite.alpha = Mathf.Lerp(start, end, step);
				step += speed * Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			sprite.alpha = end;
			if(callback!=null) callback();
		}
		
		void closedHandler()
		{
			// Destroys the parent, not just this object, so the overlay's whole container goes.
			Destroy(transform.parent.gameObject);
		}
	}
}
