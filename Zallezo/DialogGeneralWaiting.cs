/*
 * Opens a waiting dialog showing a message under WaitLabel, "Waiting..." by default. It overrides
 * Awake and Start with empty bodies so the base versions never run.
 */
using UnityEngine;

namespace Zallezo
{
	public class DialogGeneralWaiting : DialogBase
	{
		protected override void Awake()
		{
			//  Over Write
		}

		public override void Start()
		{
			//  Over Write
		}

		public static void Create(string msg = null)
		{
			msg = msg != null ? msg : "Waiting...";

			DialogData data = new DialogData();
			data.type = DialogType.DialogGeneralWaiting;
			data.textData.Add("WaitLabel", msg);

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}
	}
}
