/*
 * Switches the game between screens. ChangeSubScene records the previous and next types, masks
 * input, tweens the old UI out and starts CoChangeSubScene. After a delay, that coroutine either
 * restores a stacked instance or loads the prefab from Resources under SubScenes. It then destroys
 * the old screen, or for an overlay keeps it hidden in the stack. The new screen's Init reports
 * back through OnSubSceneInitDone, which moves the box cover and changes room and lighting when
 * the screen group changes. Option 3D parts are loaded separately from SubScene3Ds and handed to a
 * callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
	[RequireComponent(typeof(MainSceneWorker))]
	public class SubSceneManager : MonoBehaviourSingleton<SubSceneManager>
	{
		public MainSceneWorker main;

		public GameObject currentSubScene;
		public GameObject previousSubScene;

		public SSType currentSSType;		// 現在のサブシーン
		public SSType previousSSType;		// 前のサブシーン
		public SSType nextSSType;         // 次のサブシーン
		public SSType returnBattleMenuSubSceneType;

		private BoxController _boxController;
		/// <summary>
		/// Screens hidden under an overlay, at most one per type because Dictionary.Add throws on a
		/// duplicate key.
		/// </summary>
		private Dictionary<SSType, GameObject> _subSceneStack;
		/// <summary>
		/// Set by each ChangeSubScene call and read later by CoCreateSubScene and DestroyOrStack.
		/// </summary>
		private bool _isOverlay;
		private SubSceneGroup previousGroup;
		/// <summary>
		/// Types whose stacked instance must Refresh when next restored; filled by AddRefresh.
		/// </summary>
		private List<SSType> _refreshList = new List<SSType>();

		[Serializable]
		public class SubSceneInfo
		{
			public SSType name;
			public SubSceneGroup group;
			public string prefabName;
		}

		[Serializable]
		public class Option3DPartsInfo
		{
			public OptionPartsType name;
			public GameObject parentObject;
			public string prefabName;
			public GameObject instance;
		}

		public List<SubSceneInfo> subScenes = new List<SubSceneInfo>();
		public List<Option3DPartsInfo> optionPartsList = new List<Option3DPartsInfo>();

		public override void Awake()
		{
			base.Awake();

			if(main == null) {
				main = this.gameObject.GetComponent<MainSceneWorker>();
			}
		}

		void Start()
		{
			_boxController = MonoBehaviourSingleton<BoxController>.Instance;
			_subSceneStack = new Dictionary<SSType, GameObject>();
		}

		public void ChangeSubScene(SSType name, float delay = 0.5f, bool isOverlay = false)
		{
			// 現在表示しているか表示待ちのサブシーンと同じなら変更しない
			if(name == currentSSType || name == nextSSType) {
				return;
			}
			_isOverlay = isOverlay;

			// 前のサブシーンを保管
			previousSSType = currentSSType;
			nextSSType = name;
			// Input stays masked from here until CoChangeSubScene finishes or exits early.
			InputMask.enabled = true;	
			// サブシーン遷移時の UI tween				
			if(!_isOverlay) {
				// An overlay keeps the underlying UI and footer in place; only the title tweens
				// out.
				MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenOut();						
			}
			MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenOut();
			if(!isOverlay) {
				MonoBehaviourSingleton<FooterController>.Instance.ChangeFooterContents(name);
			}

			StartCoroutine(CoChangeSubScene(name, delay));
		}
		
		public void BackToPreviousScene()
		{
			ChangeSubScene(previousSSType, 0.5f, false);
		}

		public IEnumerator CoChangeSubScene(SSType name, float delay)
		{
			yield return new WaitForSeconds(delay);

			// For a type missing from subScenes, other than None, the pending type falls back to
			// the current one, input is unmasked and no screen changes.
			SubSceneInfo nextssInfo = subScenes.Find(a => a.name == nextSSType);
			if (nextssInfo == null && name != SSType.None)
			{
				nextSSType = currentSSType;
				InputMask.enabled = false;
				yield break;
			}

			previousSubScene = currentSubScene;

			// Stack から引っ張るかどうか
			if(!CheckStack () && nextSSType != SSType.None) {
				// CheckStack may already have restored the screen and set currentSSType; only
				// otherwise is the prefab loaded.
				yield return StartCoroutine(CoCreateSubScene());
			}

			MonoBehaviourSingleton<SoundManager>.Instance.SeLoopStop();

			DestroyOrStack();

			// Runs after the old screen is destroyed, so that screen's assets can be released.
			Resources.UnloadUnusedAssets();
			InputMask.enabled = false;
		}
		
		public void OnSubSceneInitDone(EventDelegate.Callback call = null)
		{
			// The callback runs when the box cover finishes moving; this is how SubScene.StartUI
			// waits for the cover.
			_boxController.onBoxMoveComplete = call;
			_boxController.ChangeCoverBySS(currentSSType);
			ChangeEnvironment();
		}
		
		public void ChangeEnvironment()
		{
			SubSceneInfo nextInfo = subScenes.Find(a => a.name == currentSSType);
			// Two screens of the same group in a row keep the room and lights as they are.
			if(previousGroup == nextInfo.group) {
				return;
			}

			switch(nextInfo.group) {
			case SubSceneGroup.Menu:
				if(previousGroup == SubSceneGroup.Battle) {
					// Leaving Battle for Menu waits 2.5 s before the room and lights switch.
					LeanTween.delayedCall(2.5f, () => {
						RoomManager.ChangeToDetail(0.01f);
						LightManager.PlayAnimation(LightAnimState.Default);
						LightManager.ChangeToBasicSetting();
					});
				} else {
					RoomManager.ChangeToDetail(0.01f);
					LightManager.PlayAnimation(LightAnimState.Default);
					LightManager.ChangeToBasicSetting();
				}
				break;
			case SubSceneGroup.Shop:
				RoomManager.ChangeToSimple(0.01f);
				LightManager.ChangeToShopSetting();
				LightManager.PlayAnimation(LightAnimState.Shop);
				break;
			case SubSceneGroup.DeckEditor:
				RoomManager.ChangeToSimple(0.01f);
				LightManager.ChangeToShopSetting();
				LightManager.PlayAnimation(LightAnimState.DeckEditor);
				break;
			}

			previousGroup = nextInfo.group;
		}

		private bool CheckStack()
		{
			bool isSS = false;
			if(_subSceneStack.ContainsKey(nextSSType)) {
				currentSubScene = _subSceneStack[nextSSType];
				_subSceneStack.Remove(nextSSType);
				currentSubScene.GetComponent<SubScene>().BringToForeground();
				if(_refreshList.Contains(nextSSType)) {
					currentSubScene.GetComponent<SubScene>().Refresh();
				}
				currentSSType = nextSSType;
				isSS = true;
			} else {
				// A new screen's Init sets its own callback through OnSubSceneInitDone, so the old
				// one is cleared here.
				_boxController.onBoxMoveComplete = null;
			}

			// The refresh mark is used once: it is cleared whether or not the screen came from the
			// stack.
			_refreshList.RemoveAll(a => a == nextSSType);

			return isSS;
		}

		public IEnumerator CoCreateSubScene()
		{
			GameObject newGO = null;
			// Set before loading so the new screen's OnSubSceneInitDone sees its own type.
			currentSSType = nextSSType;

			SubSceneInfo nextss = subScenes.Find(a => a.name == nextSSType);
			if(nextss != null) {
				ResourceRequest resReq = Resources.LoadAsync("SubScenes/" + nextss.prefabName);
				yield return resReq;
				newGO = resReq.asset as GameObject;
			} else {
				yield break;
			}

			// A non-overlay screen below FrontLayer discards every stacked screen before it
			// appears.
			if(newGO.layer < LayerMask.NameToLayer("FrontLayer") && !_isOverlay) {
				ReleaseStack();
			}

			currentSubScene = Instantiate(newGO) as GameObject;
			currentSubScene.transform.parent = main.widgets.root2D.transform;
			currentSubScene.transform.localPosition = Vector3.zero;
			currentSubScene.transform.localRotation = Quaternion.identity;
			currentSubScene.transform.localScale = Vector3.one;
		}

		private void DestroyOrStack()
		{
			if(previousSubScene == null) {
				return;
			}
			if(!_isOverlay) {
				NGUITools.Destroy(previousSubScene);
			} else {
				// An overlay keeps the old screen under its type and sends it to the background.
				_subSceneStack.Add(previousSSType, previousSubScene);
				previousSubScene.GetComponent<SubScene>().BringToBackGround();
			}
		}

		public void ClearAfterMove()
		{
			SubSceneInfo currentInfo = subScenes.Find(a => a.name == currentSSType);

			// 戦闘シーンから他のシーンに移行したら戦闘シーンを破棄する
			if(previousSSType == SSType.BattleStage && currentInfo.group != SubSceneGroup.Battle) {
				if (main.widgets.battleStage != null) 
					main.widgets.battleStage.OnExit();
			} else if(previousSSType == SSType.DeckSelectForEdit || previousSSType == SSType.CardCollection) {
				if(currentInfo.group != SubSceneGroup.DeckEditor) {
					main.widgets.deckEditor.OnExit();
				}
			} else if(previousSSType == SSType.Shop) {
				if(currentInfo.group != SubSceneGroup.Shop) {
					Destroy(main.widgets.shop);
					main.widgets.shop = null;
					Resources.UnloadUnusedAssets();
				}
			}
		}

		public void HideMainScene()
		{
			if(main != null) {
				main.gameObject.SetActive(false);
			}
		}

		public void Logout()
		{
			SceneManager.Instance.Logout();
		}

		public void ReleaseStack()
		{
			foreach(KeyValuePair<SSType, GameObject> pair in _subSceneStack) {
				GameObject targetSS = pair.Value;
				Destroy(targetSS);
			}

			// Destroy takes effect at frame end; clearing now stops CheckStack from finding them.
			_subSceneStack.Clear();
		}

		public void AddRefresh(SSType type)
		{
			if(!_refreshList.Contains(type)) {
				_refreshList.Add(type);
			}
		}

		public void LoadOptionPartsInstance(OptionPartsType name, System.Action<GameObject> callback)
		{
			Option3DPartsInfo parts = optionPartsList.Find(a => a.name == name);
			// An unknown name returns without ever calling the callback.
			if(parts == null) {
				return;
			}
			if(parts.instance != null) {
				// Each parts entry holds at most one instance: the old one is destroyed at once
				// before reloading.
				DestroyImmediate(parts.instance);
			}

			StartCoroutine(CoCreateOptionParts(parts, callback));
		}

		private IEnumerator CoCreateOptionParts(Option3DPartsInfo parts, System.Action<GameObject> callback)
		{
			ResourceRequest resReq = Resources.LoadAsync("SubScene3Ds/" + parts.prefabName);
			yield return resReq;
			parts.instance = Instantiate(resReq.asset) as GameObject;
			
			parts.instance.PutInto(parts.parentObject);
			parts.instance.transform.ResetLocal();
			// Strips the "(Clone)" suffix Unity adds to instantiated names.
			parts.instance.name = parts.instance.name.Replace("(Clone)", string.Empty);

			// The callback waits until the end of the frame after placement.
			yield return new WaitForEndOfFrame();

			// 読み込み後、コールバックでインスタンスを返す
			callback(parts.instance);
		}

		public void LoadSubScenePrefab(SSType name)
		{
		}

		public void LoadOptionParts(OptionPartsType name, bool destroy = false)
		{

		}

		void OnValidate()
		{	       

		}
	}
}
