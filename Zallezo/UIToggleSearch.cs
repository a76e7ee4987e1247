/*
 * Switches groups of components on or off to follow a toggle: components in activate take the on
 * state and those in deactivate take the opposite. Toggle reads the state from UIToggle.current,
 * the toggle whose change is being handled, while ChengeToggle takes the state as an argument.
 * Awake moves a single serialized target into one list when both lists are empty, then subscribes
 * Toggle to this object's own UIToggle.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/Toggled Components")]
[RequireComponent(typeof(UIToggle))]
[ExecuteInEditMode]
public class UIToggleSearch : MonoBehaviour
{
	public List<MonoBehaviour> activate, deactivate,searching;

	[SerializeField][HideInInspector] MonoBehaviour target;
	[SerializeField][HideInInspector] bool inverse = false;

	void Awake ()
	{
		if (target != null)
		{
			// The target is used only when neither list was filled, otherwise it is discarded;
			// inverse puts it in deactivate.
			if (activate.Count == 0 && deactivate.Count == 0)
			{
				if (inverse) deactivate.Add(target);
				else activate.Add(target);
			}
			else 
				target = null;
		}

		UIToggle toggle = GetComponent<UIToggle>();
		EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle ()
	{
		// A disabled component ignores the change.
		if (enabled)
		{
			for (int i = 0, imax = activate.Count; i < imax; ++i)
			{
				MonoBehaviour mb = activate[i];
				// When called from another toggle's handler, as the deck search scene does, the
				// state comes from that toggle rather than this one.
				mb.enabled = UIToggle.current.value;
			}

			for (int i = 0, imax = deactivate.Count; i < imax; ++i)
			{
				MonoBehaviour mb = deactivate[i];
				mb.enabled = !UIToggle.current.value;
			}
		}
	}

	public void ChengeToggle (bool flg)
	{
		// Same rule as Toggle, but with a state the caller supplies.
		if (enabled) {
			for (int i = 0, imax = activate.Count; i < imax; ++i) {
				MonoBehaviour mb = activate [i];
				mb.enabled = flg;
			}

			for (int i = 0, imax = deactivate.Count; i < imax; ++i) {
				MonoBehaviour mb = deactivate [i];
				mb.enabled = !flg;
			}
		}
	}
}
