/*
 * Sets up the tournament screen's buttons from the ApplicationModel singleton's tournament info.
 * init first hides the join, chart and start buttons and leaves them hidden when entryFlag is 0;
 * otherwise term decides which ones appear.
 */
using UnityEngine;

namespace Zallezo {
    public class TournamentView : MonoBehaviour {
        private TournamentInfo _info;

        public UIButton joinBtn;
        public UIButton chartBtn;
        public UIButton startBtn;
        public UIButton matchBtn;

        public UILabel infoLabel;
        // Use this for initialization
        void Awake() {

        }

        public void init() {
            _info = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament;
            infoLabel.text = _info.information;
            joinBtn.gameObject.SetActive(false);
            chartBtn.gameObject.SetActive(false);
            startBtn.gameObject.SetActive(false);
            if(_info.entryFlag == 0) return;

            // Term 1 shows nothing, 2 shows start, 3 shows join, 4 shows chart, 5 shows chart and
            // start, and any other value shows chart only.
            switch(_info.term) {
                case 1:
                break;
                case 2:
                startBtn.gameObject.SetActive(true);
                break;
                case 3:
                joinBtn.gameObject.SetActive(true);
                // A joinType of 1 keeps join visible but disabled, with its label changed.
                if(_info.joinType == 1) SetTournamentJoin();
                break;
                case 4:
                chartBtn.gameObject.SetActive(true);
                break;
                case 5:
                chartBtn.gameObject.SetActive(true);
                startBtn.gameObject.SetActive(true);
                break;
                default:
                chartBtn.gameObject.SetActive(true);
                break;
            }
        }

        public void SetTournamentJoin() {
            joinBtn.GetComponentInChildren<UILabel>().text = "Join Already";
            joinBtn.isEnabled = false;
        }
    }

}
