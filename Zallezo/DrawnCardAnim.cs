/*
 * Drives a card's Animator: switches between three card states through bool parameters, plays
 * named states directly, and reports the end of an animation to a subscriber.
 */
using System;
using UnityEngine;

public class DrawnCardAnim : MonoBehaviour
{
	public delegate void FinishAnim (GameObject go);
	public enum State{
		Normal,
		Selected,
		SubSelected
	}
	
	private Animator _animator = null;

	private string currentAnim = null;
	private State currentState;
	public FinishAnim finish;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}
	
	public void PlayAnim(State state)
	{
		if (_animator == null) {
			return;
		}
		// For each ordered pair of distinct state names, the bool named first+second is set true
		// only when second is the requested state; for example, Selected sets NormalSelected and
		// SubSelectedSelected true and SelectedNormal false.
		string[] names = Enum.GetNames(typeof(State));
		for(int i = 0 ; i < names.Length; i++)
		{
			for(int j = 0; j < names.Length; j++)
			{
				if(names[i] != names[j])
				{
					if(names[j] == state.ToString())
					{
						_animator.SetBool(names[i]+names[j], true);
					}
					else
					{
						_animator.SetBool(names[i]+names[j], false);
					}
				}				
			}		
		}	
	}

	public void PlaySingleAnim(string anim)
	{
		if (_animator == null) {
			return;
		}
		_animator.Play (anim);
	}

	//----------------------------
	// 終了時コールバック
	//----------------------------
	public void OnAnimFinish()
	{
		// With no subscriber, the finish is ignored.
		if (finish != null) {
			finish( this.gameObject );
		}
	}	
	
}
