/*
 * A singleton that opens windows as child instances under a UI root and tracks them until they
 * close. Prefabs come from staticWindows plus any passed to Initialize, indexed by array position
 * and by the type of their IUIWindow component, or are loaded by resource path. Each instance gets
 * the next winId and joins winList; the window's CloseWindow raises the static onClose event,
 * which reaches removeWindow to destroy it. The open mode decides whether existing windows close
 * first, the open is refused, a modal cover shows, or the window waits until the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Zallezo;

/// <summary>
/// 汎用UIウィンドウ管理クラス
/// </summary>
public class UIWindowManager : MonoBehaviourSingleton<UIWindowManager>
{
    public enum OpenMode
    {
        MULTI = 0, // 複数同時に開く
        SOLO_NEW, // すでに開いているウィンドウを全て閉じる
        SOLO_HOLD, // すでに開いているウィンドウがあれば開かない。
		MODAL, // モーダルを表示して
		QUEUE, // 他のウインドウが開かれていればキューに入れる
    }

    public delegate void onOpenDelegate(int id);
    public delegate void onCloseDelegate(int id);
    public event onOpenDelegate openHandler;
    public event onCloseDelegate closeHandler;

    /// <summary>
    /// Becomes true once a root is found, even if the window array has not been built yet.
    /// </summary>
    public bool isInitialized { get { return this.uiroot != null; } }
    public GameObject[] staticWindows;
    public GameObject modalPrefab;

    private GameObject uiroot;
    private GameObject[] additionalWindows;
    private GameObject[] windows;
    /// <summary>
    /// Maps a component type to its index in windows. When two prefabs share a component type, the
    /// later index overwrites the earlier one.
    /// </summary>
    private Dictionary<System.Type, int> winTypeIndexDict;
    private Stack<GameObject> waitingQueue;
    private List<GameObject> winList;

    private GameObject modalInstance;

    /// <summary>
    /// The next window id starts at 1 and is never reset, so ids only grow over the manager's life.
    /// </summary>
    private int num = 1;

	void Awake()
	{

	}

    void Update()
    {
    }

    /// <summary>
    /// ウインドウ１つに必要なローカル初期化を実行
    /// </summary>
    /// <param name="additionalWindows">プレハブからロードしたウィンドウのGameObjectリスト</param>
    /// <param name="uiroot">Canvas(ウィンドウの親)</param>
    public void Initialize(GameObject[] additionalWindows = null, GameObject uiroot = null)
    {
        // A uiroot passed in is stored; otherwise the root is found through initUIRoot.
        if (uiroot == null)
        {
            this.initUIRoot();
        }
        else
        {
            this.uiroot = uiroot;
        }

        // Static windows come first, so their indexes stay fixed. For example, with 3 static and 2
        // additional windows, the additional ones take indexes 3 and 4.
        List<GameObject> objs = new List<GameObject>(this.staticWindows);

        if (additionalWindows != null)
        {
            this.additionalWindows = additionalWindows;
            objs.AddRange(additionalWindows);
        }

        this.windows = objs.ToArray();

        this.winTypeIndexDict = new Dictionary<System.Type, int>();

        for (var i = 0; i < this.windows.Length; i++)
        {
            var obj = this.windows[i];
            // Objects with no IUIWindow stay in the array, but they can be reached only by index.
            var win = obj.GetComponent(typeof(IUIWindow)) as IUIWindow;
            if (win != null)
            {
                this.winTypeIndexDict[win.GetType()] = i;
            }
        }
    }

    /// <summary>
    /// 指定したウィンドウのインスタンスを
    /// シーンに追加する
    /// </summary>
    /// <param name="t">開くウィンドウの型</param>
    /// <param name="mode">ウインドウの表示モード</param>
    public GameObject showWindow(Type t, OpenMode mode = OpenMode.MULTI)
    {
        // Lazy setup lets showWindow by type run before Initialize has been called, using only
        // staticWindows.
        if (this.winTypeIndexDict == null)
        {
            this.Initialize();
        }
        if (this.winTypeIndexDict.ContainsKey(t))
        {
            return this.showWindow(this.winTypeIndexDict[t], mode);
        }
        else
        {
            Debug.Log("[UIWindowManager Error] window type not found.");
            return null;
        }
    }

    /// <summary>
    /// リソースパスからウィンドウのインスタンスを
    /// シーンに追加する。
    /// シーン上にすでに開いているウィンドウ全てを終了する動作を
    /// 繰り返す場合は、この方法は非効率なため、
    /// Resourcesフォルダに所定のウインドウをプレハブ化して置き、
    /// Initializeメソッドの実行で、ロードしておいて、showWindow(int index)で
    /// 表示する使い方が望ましい
    /// </summary>
    /// <param name="resourcePath">開くウィンドウのパス</param>
    /// <param name="mode">ウインドウの表示モード</param>
    public GameObject showWindow(string resourcePath, OpenMode mode = OpenMode.MULTI)
    {
        var t = Resources.Load(resourcePath) as GameObject;
        if (t == null)
        {
            Debug.Log("[UIWindowManager Error] window resource not found : " + resourcePath);
            return null;
        }
        else
        {
            // Handles the modes before showWindowInternal. SOLO_NEW and MODAL close everything
            // first, and SOLO_HOLD returns null while any window is open.
            if (mode == OpenMode.SOLO_NEW || mode == OpenMode.MODAL)
            {
                this.closeAllWindows();
            }
            else if (mode == OpenMode.SOLO_HOLD && this.winList != null && this.winList.Count > 0)
            {
                return null;
            }
            return this.showWindowInternal(t, mode);
        }
    }

    /// <summary>
    /// 指定したウィンドウのインスタンスをシーンに生成する
    /// </summary>
    /// <param name="index">GameObjectの入っている配列のindex</param>
    /// <param name="mode">ウインドウの表示モード</param>
    public GameObject showWindow(int index, OpenMode mode = OpenMode.MULTI)
    {
        if (this.uiroot == null)
        {
            this.initUIRoot();
        }
        // As with a show by type, the first show loads the window list.
        if (this.windows == null)
        {
            this.Initialize();
        }

        if (this.winList == null)
        {
            this.winList = new List<GameObject>();
        }

        // Existing windows are closed before the index is checked, so an out-of-range index still
        // closes them before it throws.
        if (mode == OpenMode.SOLO_NEW || mode == OpenMode.MODAL)
        {
            this.closeAllWindows();
        }
        else if (mode == OpenMode.SOLO_HOLD)
        {
            if (this.winList.Count > 0)
            {
                return null;
            }
        }

        // Only the upper bound is checked. For example, with 5 windows, index 5 throws.
        if (index > this.windows.Length - 1)
        {
            throw new Exception("[UIWindowManager Error] window id not available.");
        }
        var t = this.windows[index];
        return this.showWindowInternal(t, mode);
    }

    /// <summary>
    /// 指定したウィンドウを閉じる
    /// </summary>
    /// <param name="id">終了させたいウィンドウ</param>
    public void closeWindow(int id)
    {
        if (this.winList == null)
            return;

        foreach (GameObject o in this.winList)
        {
            if (o.GetComponent<UIWindowBase>().winId == id)
            {
                o.GetComponent<UIWindowBase>().CloseWindow();
                // The break must come right after CloseWindow, because CloseWindow can take the
                // entry out of winList through removeWindow, and moving on in a foreach over a
                // changed List throws.
                break;
            }
        }
    }

    /// <summary>
    /// シーン上の全てのウィンドウを終了する
    /// </summary>
    public void closeAllWindows()
    {
        if (this.winList == null)
            return;

        // Walks backwards because each CloseWindow can remove its own entry during the loop, and
        // removing from the end leaves the indexes of earlier entries unchanged.
        for (int i = this.winList.Count - 1; i >= 0; i--)
        {
            GameObject o = this.winList[i];
            if (o != null)
            {
                o.GetComponent<UIWindowBase>().CloseWindow();
            }
        }
    }

    /// <summary>
    /// モーダルの表示
    /// </summary>
    private void showModal()
    {
        // The modal is created once and reused until hideModal clears the reference.
        if (this.modalInstance == null)
        {
            this.modalInstance = NGUITools.AddChild(this.uiroot, modalPrefab);
        }

        CommonDisabled commonDisabled = this.modalInstance.GetComponent<CommonDisabled>();
        commonDisabled.OnOpen();
    }

    /// <summary>
    /// モーダルの非表示
    /// </summary>
    private void hideModal()
    {
        // Called at the end of every removeWindow, so closing any single window removes the modal
        // cover. The reference is always cleared, so the next showModal makes a new instance.
        if (this.modalInstance != null)
        {
            this.modalInstance.GetComponent<CommonDisabled>().CloseWindow();
        }
        this.modalInstance = null;
    }

    /// <summary>
    /// ウィンドウ表示のロジック
    /// </summary>
    /// <param name="window">表示するウィンド</param>
    /// <param name="mode">ウインドウの表示モード</param>
    private GameObject showWindowInternal(GameObject window, OpenMode mode)
    {
        //　配置するキャンバスを決める
		if (this.uiroot == null)
        {
            this.initUIRoot();
        }

        if (this.winList == null)
        {
            this.winList = new List<GameObject>();
        }

        //　モーダル
        if (mode == OpenMode.MODAL)
        {
			// By this point the public showWindow paths have already closed the other windows for
			// MODAL, so the cover goes up over an empty list.
			showModal();
        }

        //　キューに入れる
        if (mode == OpenMode.QUEUE) {
			// The waiting store is a Stack, but windows leave it in the order they were queued. The
			// returned object is the prefab, not an instance.
			if( this.winList.Count > 0 ) {
		        if (this.waitingQueue == null)
		        {
		            this.waitingQueue = new Stack<GameObject>();
		        }
		        // A window waits only while some window is open; when the list is empty, QUEUE
		        // falls through and the window opens at once.
		        this.waitingQueue.Push(window);
		        return window;
			}
		}

        //　子として配置
        NGUITools.SetLayer(window, this.uiroot.gameObject.layer);
        // The layer is set on the source object before it is copied, so the new child takes the
        // root's layer.
        GameObject obj = NGUITools.AddChild(this.uiroot.gameObject, window);

        UIWindowBase component = obj.GetComponent<UIWindowBase>();
        // The id is set before OnOpen and the open event, so both see it. The counter goes up only
        // after the event.
        component.winId = this.num;
        component.OnOpen();
        this.winList.Add(obj);

        //　オープンイベント
        if (this.openHandler != null)
        {
            this.openHandler(this.num);
        }
        this.num++;

        //クローズハンドラのデリゲートだけ登録
		UIWindowBase.onClose -= this.removeWindow;
		// Removing the handler first keeps exactly one subscription, however many windows open,
		// because removing a handler that is not attached does nothing in C#.
		UIWindowBase.onClose += this.removeWindow;

        return obj;
    }

    /// <summary>
    /// ウィンドウを終了する。
    /// </summary>
    /// <param name="id">終了させるウィンドウのID</param>
    private void removeWindow(int id)
    {
        if (this.winList == null)
        {
            return;
        }

        foreach (GameObject obj in this.winList)
        {
            UIWindowBase bec = null;
            // A lookup that fails leaves bec null, and that entry is skipped.
            try
            {
                bec = obj.GetComponent<UIWindowBase>();
            }
            catch (Exception)
            {

            }
            if (bec != null)
            {
                if (bec.winId == id)
                {
                    // The loop breaks right after Remove, so the enumerator never steps past the
                    // changed list.
                    this.winList.Remove(obj);
                    Destroy(obj);
                    break;
                }
            }
        }

        //　クローズイベント
        if (this.closeHandler != null)
        {
            // Raised with the id even when no entry matched it.
            this.closeHandler(id);
        }

        //　シーン上に一つもウィンドウが無くなった場合に、待機キューに残っているウィンドウの初期化
        if (this.winList.Count <= 0)
        {
            if (this.waitingQueue != null && this.waitingQueue.Count > 0)
            {
                // Copying a Stack enumerates it top first, so the copy holds the oldest window on
                // top. For example, if A, B and C were pushed, Pop gives A, and rebuilding from B
                // and C restores C on top.
                var oldestFirst = new Stack<GameObject>(this.waitingQueue);
                var next = oldestFirst.Pop();
                this.waitingQueue = new Stack<GameObject>(oldestFirst);
                // Opened in MULTI mode, which adds it to winList and subscribes removeWindow
                // again.
                this.showWindowInternal(next, OpenMode.MULTI);
            }
            else
            {
                // The handler is detached only when no window is left and nothing is waiting.
                UIWindowBase.onClose -= this.removeWindow;
            }
        }

        // モーダルを非表示
        this.hideModal();
    }

    /// <summary>
    /// UIRootの検索
    /// </summary>
    private void initUIRoot()
    {
        // Prefers UIManager's root, falls back to any UIRoot in the scene, and throws when neither
        // exists.
        if (MonoBehaviourSingleton<UIManager>.Instance.ui.uiroot != null)
        {
            this.uiroot = MonoBehaviourSingleton<UIManager>.Instance.ui.uiroot.gameObject;
        }
        else
        {
            UIRoot root = GameObject.FindObjectOfType<UIRoot>();

            if (root != null)
            {
                this.uiroot = root.gameObject;
            }
            else
            {
                throw new Exception("[UIWindowManager Error] UIRoot not found.");
            }
        }
    }
}
