using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Opens every dialog and closes it again. A dialog's prefab comes from the scene's WindowDialog
	/// list when it holds one for the type, otherwise from Resources at
	/// "Prefab/Dialog/&lt;DialogType&gt;" (see DialogResourcePath); it is put under the dialog layer
	/// (WindowDialog) or the UI root and filled from its DialogData.
	/// </summary>
	public class DialogManager : MonoBehaviourSingleton<DialogManager>
	{
		private const string RESOURCE_DIR = "Prefab/Dialog/";
		private const int DIALOG_MIN_DEPTH = 100;

		/// <summary>
		/// The dialog layer of the current scene; it clears this when it is destroyed.
		/// </summary>
		public WindowDialog windowDialog;

		/// <summary>
		/// Open dialogs, the newest last, with the frame each was opened in.
		/// </summary>
		private List<DialogBase> _dialogs = new List<DialogBase>();
		private List<int> _openFrames = new List<int>();
		private int _completeFrame = -1;

		/// <summary>
		/// Opens the dialog for data.type and returns it, or null when it has no prefab. With
		/// multiSameDialog off, an open dialog of that type is returned instead of a new one.
		/// isFront puts the dialog above those already open; with false it stays at the base depth
		/// and does not hide them.
		/// </summary>
		public DialogBase OpenDialog(DialogData data, bool isFront = true)
		{
			RemoveClosed();
			if (!data.multiSameDialog)
			{
				DialogBase same = _dialogs.FindLast(a => a.dialogData.type == data.type);
				if (same != null)
				{
					return same;
				}
			}

			if (windowDialog == null)
			{
				windowDialog = FindObjectOfType<WindowDialog>();
			}

			DialogBase dialog = (windowDialog != null) ? windowDialog.GetDialog(data) : null;
			if (dialog == null)
			{
				GameObject prefab = Resources.Load(RESOURCE_DIR + data.type) as GameObject;
				if (prefab == null)
				{
					Debug.LogError("dialog prefab not found : " + RESOURCE_DIR + data.type);
					return null;
				}

				GameObject obj = NGUITools.AddChild(GetParent(), prefab);
				NGUITools.AdjustDepth(obj, isFront ? DIALOG_MIN_DEPTH + _dialogs.Count + 1 : DIALOG_MIN_DEPTH);
				dialog = obj.GetComponent<DialogBase>();
				if (dialog == null)
				{
					Debug.LogError("no dialog on prefab : " + RESOURCE_DIR + data.type);
					Destroy(obj);
					return null;
				}
				dialog.Init(data);
			}

			_dialogs.Add(dialog);
			_openFrames.Add(Time.frameCount);
			return dialog;
		}

		/// <summary>
		/// Closes the dialog in front. A button press runs its own event and then AfterClick, and
		/// both may call this: one press closes one dialog, so only one dialog closes per frame here,
		/// and a dialog that the press itself opened stays open.
		/// </summary>
		public void Complete()
		{
			RemoveClosed();
			if (_dialogs.Count == 0 || _completeFrame == Time.frameCount)
			{
				return;
			}

			int index = _openFrames.FindLastIndex(a => a < Time.frameCount);
			if (index < 0)
			{
				index = _dialogs.Count - 1;
			}
			_completeFrame = Time.frameCount;
			Close(index, false);
		}

		/// <summary>
		/// Closes the newest open dialog of the given type; isImmediate removes it at once, without
		/// its closing animation.
		/// </summary>
		public void Complete(DialogType type, bool isImmediate = false)
		{
			RemoveClosed();
			int index = _dialogs.FindLastIndex(a => a.dialogData.type == type);
			if (index >= 0)
			{
				Close(index, isImmediate);
			}
		}

		private void Close(int index, bool isImmediate)
		{
			DialogBase dialog = _dialogs[index];
			_dialogs.RemoveAt(index);
			_openFrames.RemoveAt(index);

			if (isImmediate)
			{
				Destroy(dialog.gameObject);
			}
			else
			{
				dialog.Close();
			}

			if (_dialogs.Count == 0 && windowDialog != null)
			{
				windowDialog.OnDialogComplete();
			}
		}

		/// <summary>
		/// Drops dialogs destroyed in the meantime, e.g. with their scene.
		/// </summary>
		private void RemoveClosed()
		{
			for (int i = _dialogs.Count - 1; i >= 0; i--)
			{
				if (_dialogs[i] == null)
				{
					_dialogs.RemoveAt(i);
					_openFrames.RemoveAt(i);
				}
			}
		}

		private GameObject GetParent()
		{
			if (windowDialog != null)
			{
				return windowDialog.gameObject;
			}
			UIRoot root = FindObjectOfType<UIRoot>();
			return (root != null) ? root.gameObject : gameObject;
		}
	}
}
