/*
 * Holds one stage button's settings in a stage list. ChangeImage refreshes its stage number,
 * cleared label and locked look. OnClickMatching copies the stage settings into the GamBitSubScene
 * when one is set, and otherwise copies only the stage number into the TutorialSubScene.
 * ChangeBGSprite swaps between the pressed and normal backgrounds.
 */
using UnityEngine;

namespace Zallezo
{
    public class TutorialParam : MonoBehaviour
        {
        public int tutorialnum;
        public UILabel StageNum;	// Stage
		public UILabel CrealLabel;
		public UISprite keySprite;
        public bool isRelease;
        public int clearflag;
		public int stamina;
        public MatchingWorker mWorker;
        public UISprite BGSprite;
        public string comment;
        public TutorialSubScene tScene;
        public GamBitSubScene gScene;
        public UILabel stageName;
		
		public void ChangeImage()
		{
			UISprite uis = base.gameObject.transform.GetComponent<UISprite>();
			// Emptied first so that any flag other than 1 leaves no stale text.
			CrealLabel.text = string.Empty;
			if(clearflag == 1)
			{
				CrealLabel.text = "CLEARED";
			}
			// Locked stages show the key and the normal background; nothing here hides the key
			// again once the stage is released.
			if(!isRelease)
			{
				keySprite.gameObject.SetActive (true);
				GetComponent<UISprite>().spriteName = "scroll_btn_n";
			}
			StageNum.text = tutorialnum.ToString();
		}
		
		public void OnClickMatching()
		{
            // Clicks on locked stages change nothing.
            if(isRelease)
            {
                if(gScene != null)
                {
                    gScene.stamina = stamina;
                    gScene.comment = comment;
                    gScene.currentStageNumber = tutorialnum;
                    gScene.stageName = stageName.text;
                }
                else
                {
                    //カウントするので保存
                    tScene.currentStageNumber = tutorialnum;
                }
            }
		}

        public void ChangeBGSprite(bool isClick)
        {
            if(isClick)
            {
                BGSprite.spriteName = "scroll_btn_p";
            }
            else
            {
                BGSprite.spriteName = "scroll_btn_n";
            }
        }

        }

}
