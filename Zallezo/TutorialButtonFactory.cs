using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Builds the stage list buttons and decides which stages are unlocked while they are created.
	/// </summary>
	public class TutorialButtonFactory : MonoBehaviour
	{
		public GameObject TutorialPrefab;
		public UIGrid grid;
		public UIScrollBar bar;
		/// <summary>
		/// Number of the latest stage created with clear flag 1; it is kept across calls, so stages
		/// must be created in ascending order.
		/// </summary>
		public int FinallyClearTutorial;
		
		private MatchingWorker mWorker;
		private bool isQuestShowBtn;
		private List<TutorialParam> stageList;
		
		// 初期化が終わった時に呼ばれるデリゲート
		public delegate void OnInitDone(int num);
		public OnInitDone onInitDone;

		void Awake ()
		{
			stageList = new List<TutorialParam>();
		}
		

		public IEnumerator Init(bool isQuestShowBtn)
		{
			yield return CreateGrid();
		}
		
		public IEnumerator CreateGrid()
		{
			yield return 0;
			
		}

		public void SetWoker(MatchingWorker worker){
			mWorker = worker;
		}

		/// <summary>
		/// Cleared stages are open, and so is the first uncleared stage directly after the last
		/// cleared one; for example with stages 1 and 2 cleared, stage 3 is open and stage 4 is
		/// locked.
		/// </summary>
		public void CreateTutorialObject(int number , int clearflag ,string comment,TutorialSubScene tSceneParam = null,GamBitSubScene gSceneParam = null,int stamina = 0 , string stageName = "")
		{
			GameObject ob = NGUITools.AddChild(grid.gameObject, TutorialPrefab);
			TutorialParam param = ob.GetComponent<TutorialParam>();
			if(clearflag == 1)
			{
				FinallyClearTutorial = number;
				param.isRelease = true;
			}
			else if(clearflag == 0 && number == FinallyClearTutorial + 1)
			{
				param.isRelease = true;
			}
			else
			{
				param.isRelease = false;
			}
			param.stamina = stamina;
			param.clearflag = clearflag;
			param.tutorialnum = number;
			param.stageName.text = stageName;
			//かぎマークに変換
			param.ChangeImage();
			param.mWorker = mWorker;
			param.comment = comment;
			// A stage is linked to one scene only; when tSceneParam is given, gScene stays unset.
			if(tSceneParam != null)
			{
				param.tScene = tSceneParam;
			}
			else
			{
				param.gScene = gSceneParam;
			}
			stageList.Add(param);
			// The list scrolls back to the top after each button is added.
			this.gameObject.GetComponent<UIScrollView>().ResetPosition();
			grid.Reposition();
			bar.value = 0.01f;
		}
		
		/// <summary>
		/// Destroy only takes effect at the end of the frame, while stageList is emptied at once.
		/// </summary>
		public void ResetList(){
			foreach(Transform child in grid.transform){
				Destroy(child.gameObject);
			}
			stageList.Clear();
			FinallyClearTutorial = 0;
		}

		/// <summary>
		/// Highlights only the selected stage; zero or a negative stage changes no sprite at all.
		/// </summary>
		public void ChangeStageSprite(int stage)
		{
			if(stage <= 0)
			{
				return;
			}
			for(int i = 0; i < stageList.Count ;i++)
			{
				if(stageList[i].tutorialnum == stage)
				{
					stageList[i].ChangeBGSprite(true);
				}
				else
				{
					stageList[i].ChangeBGSprite(false);
				}
			}
		}

		
		public void ClearGrid()
		{
			GameUtil.RemoveAllChild(grid.transform);
		}
		
		/// <summary>
		/// Arrow is hidden before the matching request is sent.
		/// </summary>
		public void GoTutorial(int tutorialNum,int mode){
			mWorker.stagenum = tutorialNum;
			mWorker.mode = mode;
			//矢印非表示
			MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
			mWorker.SendTutorialMatching();
			return;
		}
		
	}
}
