/*
 * A window that plays an open animation, and on close plays a close animation before finishing.
 * The base CloseWindow, which raises onClose, runs only once the animator reaches its finish
 * state.
 */
using UnityEngine;
using System.Collections;

public class UIAnimatedWindow : UIWindowBase
{
	private delegate void AnimationFinishHandler();

    public override void OnOpen()
    {
        this.GetComponent<Animator>().Play("window_open");
    }

    public override void CloseWindow()
    {
        this.GetComponent<Animator>().Play("window_close");
        this.StartCoroutine(this.WaitForAnimation("window_finish", delegate
		{
			base.CloseWindow();
		}));
    }


    /// <summary>
    /// Checks every frame until layer 0's current state has the given name, then calls back. If
    /// that state is never reached, it waits without end.
    /// </summary>
    IEnumerator WaitForAnimation(string name, AnimationFinishHandler callback)
    {
        while (!this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(name))
        {
            yield return 0;
        }
        callback();
    }
}
