/*
 * Turns a flat list of match records into a nested bracket of TournamentElement prefabs. Init on
 * the root element looks up the two previous-round matches that feed its slot. For each one found,
 * it instantiates a copy of the prefab under its Left or Right anchor and recurses, so the tree is
 * built depth first. An element with no feeders becomes a leaf, whose fixed height updateWidth
 * pushes up the left side of the tree. Finished matches are drawn with the winning side in blue.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
    /// <summary>
    /// Base for bracket nodes; Init does nothing here and is overridden by TournamentElement.
    /// </summary>
    public class ChartElement : MonoBehaviour
        {
        protected string name;
        protected int point;

        void Start() {
            }

        void Update() {
            }

        public virtual void Init(TournamentElementData data, GameObject tmPrefab, List<TournamentElementData> allData )
            {
            }
        }

    public class TournamentChartResponse
        {
        public int tournament_id { get; set; }
        public int tournament_type { get; set; }
        public TournamentElementData[] tournament_list;
        }

    public class TournamentElement : ChartElement
        {
        private TournamentElementData _tData;

        /// <summary>
        /// Horizontal offset used both to place each child element left of its anchor and to place
        /// the Left and Right anchors left of the node.
        /// </summary>
        private int _stLendth = 45;

        private ChartElement elementLeft;
        private ChartElement elementRight;

        private UIWidget _left;
        private UIWidget _right;
        private UIWidget _middle;
		
        public UILabel _leftName;
        public UILabel _rightName;
        public UIWidget midWin;

        private bool _isLeaf = false;

        // Use this for initialization
        private void Awake() {
			// These anchors are found when the prefab is instantiated, before Build returns, so
			// Init can use them on a freshly added child.
			_left = transform.Find( "Left" ).GetComponent<UIWidget>();
			_right = transform.Find( "Right" ).GetComponent<UIWidget>();
            _middle = transform.Find( "Middle" ).GetComponent<UIWidget>();
            }

        public override void Init(TournamentElementData data, GameObject tmPrefab, List<TournamentElementData> allData)
            {
            _tData = data;
            if(_tData != null)
                {
                // Feeders of a match sit one round earlier in slots 2c-1 and 2c, so match 3, coat
                // 2 is fed by match 2, coats 3 and 4.
                TournamentElementData leftData = allData.Find( (TournamentElementData a) => { return a.match == _tData.match - 1 && a.coat == _tData.coat * 2 - 1; } );
                TournamentElementData rightData = allData.Find( (TournamentElementData a) => { return a.match == _tData.match - 1 && a.coat == _tData.coat * 2; } );
                _rightName.text = _tData.name2 != null ? _tData.name2 : "hoge";
                _leftName.text = _tData.name1 != null ? _tData.name1 : "hoge";
                // A node is a leaf only when neither feeder exists; with one feeder, only that
                // side gets a child below.
                _isLeaf = leftData == null && rightData == null;
                if (_tData.end_flag != 0) {
                 // Ties count as a left win.
                 bool flag = _tData.point1 >= _tData.point2;
                 MarkedWin(flag);
                }
                else {
                   midWin.gameObject.SetActive(false);
                }
               
                if(_isLeaf) {
                    SetLeaf();
                }
                else {
                    if (leftData != null)
                        {
                        elementLeft = Build(_left.gameObject, tmPrefab);
                        elementLeft.Init(leftData, tmPrefab, allData);
                        }
                    if (rightData != null)
                        {
                        elementRight = Build(_right.gameObject, tmPrefab);
                        elementRight.Init(rightData, tmPrefab, allData);
                        }
                }

                
                }
            }

        public TournamentElement Build(GameObject pr, GameObject tmPrefab)
            {
            Debug.Log(pr.name);
            // AddChild instantiates the prefab as a child of the anchor, and the copy is then
            // shifted left of it.
            GameObject ob = NGUITools.AddChild(pr, tmPrefab);
            ob.transform.parent = pr.transform;
            ob.transform.localPosition =  new Vector3(-_stLendth, 0, 0);
            Debug.Log(ob.name);
            TournamentElement element = ob.GetComponent<TournamentElement>();
            return element;
            }

        public void updateWidth(float d) {
            if (this.transform.parent == null) return;
            // For a leaf at d = 60, this gives a middle height of 60 and a win bar of 45, and
            // places the anchors at y = 15 and -15.
            _middle.height = (int) d;
            midWin.height = (int)(d/2) + 15;
            _left.gameObject.transform.localPosition = new Vector3(-_stLendth, d/2 - 15,0);
            _right.gameObject.transform.localPosition = new Vector3(-_stLendth, -d/2 + 15 ,0);
            // Growth travels upward only from children hanging under a Left anchor. The
            // grandparent is the owning node, which is redrawn at 1.8 times the height, so 60
            // becomes 108, then 194.4 truncated to 194 a level up.
            if (this.transform.parent.gameObject.name != "Left") return;
            this.transform.parent.transform.parent.GetComponent<TournamentElement>().updateWidth(d*1.8f);
            }

        public void MarkedWin(bool isLeftWin) {


            midWin.color = Color.blue;
            // Also colours the anchor this element hangs from, so the line into the parent match
            // turns blue; this needs a parent with a UIWidget.
            this.transform.parent.GetComponent<UIWidget>().color = Color.blue;

            if (isLeftWin) {
                _left.color = Color.blue;
                // With a bottom pivot, the bar grows up from just below centre toward the Left
                // anchor, which sits above centre; the else branch mirrors this toward Right.
                midWin.pivot = UIWidget.Pivot.Bottom;
                midWin.gameObject.transform.localPosition = new Vector3(0,-15,0);
            }
            else {
                _right.color = Color.blue; 
                midWin.pivot = UIWidget.Pivot.Top;
                midWin.gameObject.transform.localPosition = new Vector3(0,15,0);
            }
        }//end fucntion

        public void SetLeaf() {
            updateWidth(60);
            _leftName.transform.localPosition = new Vector3(-100, 0 ,0);
            _rightName.transform.localPosition = new Vector3(-100, 0, 0);
        }
        }

    /// <summary>
    /// Record for one match; Init treats match as the round number and coat as the slot within that
    /// round, and reads a nonzero end_flag as a finished match.
    /// </summary>
    public class TournamentElementData
        {
        public int match;
        public int coat;
        public int uid1;
        public string name1;
        public int point1;
        public int uid2;
        public string name2;
        public int point2;
        public int end_flag;
        }
}
