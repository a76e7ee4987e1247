/*
 * Creates dialog instances from a list of prefabs matched by DialogType. GetDialog takes the first
 * entry with the requested type, adds a copy under this object one depth above the previous
 * dialog, and initializes it with the data. OnDialogComplete sets the depth counter back to
 * dialogMinDepth, and on destroy the object clears DialogManager's reference to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
    public class WindowDialog : MonoBehaviour
    {

        [Serializable]
        public class DialogInfo
        {  
            public DialogType name;
            public GameObject prefab;
        }

        private GameObject _currentDialog;
        private int _currentDepth;

        public List<DialogInfo> dialogs = new List<DialogInfo>();
        public int dialogMinDepth = 100;
        public DialogType currentType;
        public DialogType previousType;
        // Use this for initialization
        void Start()
        {
            // The counter is raised before use, so with the default of 100, the first dialog gets
            // depth 101.
            _currentDepth = dialogMinDepth;
        }

        //--- ダイアログの取得
        public DialogBase GetDialog(DialogData data)
        {
            var info = dialogs.Find(x => {return x.name == data.type;});
            // An unknown type returns null without raising the depth.
            if(info == null)
            {
                return null;
            }
            _currentDepth++;

            var obj = NGUITools.AddChild(gameObject, info.prefab);
            NGUITools.AdjustDepth(obj, _currentDepth);
            var dialog = obj.GetComponent<DialogBase>();

            dialog.Init(data);
            return dialog;
        }

        void OnDestroy()
        {            
            if(MonoBehaviourSingleton<DialogManager>.Instance != null)
            {
                MonoBehaviourSingleton<DialogManager>.Instance.windowDialog = null;
            }
        }

        //--- ダイアログが表示されているか
        bool havingDialog()
        {
            // Counts as having a dialog only when this object has more than one child.
            return transform.childCount > 1;
        }
        
        public void LoadDialogPrefab(DialogType name)
        {	
		}

		public void OnDialogComplete()
		{
			// The next dialog after a completion starts again one above dialogMinDepth, whatever
			// depth it had reached before.
			_currentDepth = dialogMinDepth;
		}

    }
}
