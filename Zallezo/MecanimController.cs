/*
 * Wraps an Animator and switches every cached renderer on or off depending on whether animator
 * layer 0 is in a state named "None". Awake caches the Animator, scans the renderers and hides
 * them. Update polls the state each frame and changes visibility only on entering or leaving
 * "None".
 */
namespace Zallezo
{
    using UnityEngine;

    //----------------------------------------
    /// <summary>
    /// モーション制御用
    /// </summary>
    public class MecanimController : MonoBehaviour 
    {
        //---------------------------------------------
        // Fields
        //---------------------------------------------
        // キャッシュ
        protected Animator anim;					// アニメーター
        /// <summary>
        /// Refreshed every Update from layer 0 only.
        /// </summary>
        protected AnimatorStateInfo state;		    // アニメータステイト
        /// <summary>
        /// Remembers the last seen None status, so visibility is written only on transitions. It
        /// starts false, so an animator whose first state is not None keeps the renderers hidden
        /// until it has visited None and left it.
        /// </summary>
        protected bool isNoneState;

        /// <summary>
        /// Starts as an empty array, so setting visible before Awake does nothing instead of
        /// failing.
        /// </summary>
        protected Renderer[] rendererList = new Renderer[0];	// 制御するレンダラの配列
        protected bool _visible = true;

        //---------------------------------------------
        // Methods
        //---------------------------------------------
        //----------------------------------------
        protected virtual void Awake()
        {
            anim = gameObject.GetComponent<Animator>();

            InitRendererList();

            visible = false;
        }

        //----------------------------------------
        protected virtual void Update()
        {
            state = anim.GetCurrentAnimatorStateInfo(0);

            if(state.IsName("None") && !isNoneState)
            {
                isNoneState = true;
                visible = false;
            }
            else if(!state.IsName("None") && isNoneState)
            {
                isNoneState = false;
                visible = true;
            }
        }

        //----------------------------------------
        // 制御用レンダラ リストのスキャン
        protected virtual void InitRendererList()
        {
            // Takes renderers on this object and its active children at scan time. Renderers added
            // later are not controlled.
            rendererList = gameObject.GetComponentsInChildren<Renderer>();
        }


        //----------------------------------------
        // モーション操作
        public virtual void SetTrigger(string trigger)
        {
            anim.SetTrigger(trigger);
        }
        public virtual void SetInteger(string name, int value)
        {
            anim.SetInteger(name, value);
        }

        //----------------------------------------
        // 表示制御
        public virtual bool visible
        {
            // Sets enabled on each cached renderer. The getter returns the stored flag, not the
            // renderers' actual state.
            set {
                foreach(Renderer r in rendererList)
                {
                    r.enabled = value;
                }
                _visible = value;
            }
            get {
                return _visible;
            }
        }
    }
}
