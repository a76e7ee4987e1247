/*
 * Assembly-internal contract for windows, with an OnOpen hook and a CloseWindow call.
 */
using UnityEngine;

namespace Zallezo
{
	internal interface IUIWindow
	{
		void OnOpen();

		void CloseWindow();
	}
}
