/*
 * One deck entry in a deck list. SetDeckInfo fills the name, champion, faction tag and image. The
 * selection sprite's active state doubles as the selected flag. StartDrawAnimation fades and
 * slides the entry in after a delay. CPressHold waits two seconds and then opens DeckEdit or
 * DeckMenu, depending on the current sub scene.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Zallezo
{

	public class DrawnDeck : MonoBehaviourExtends
	{
	
	/// <summary>
	/// Serializable so these references can be assigned in the inspector.
	/// </summary>
	[Serializable]
	public class Widgets
	{
		public UILabel deckNameLabel;
		public UITexture championTexture;
		public UISprite factionTag;
		public GameObject selectedSprite;
		public UIWidget startTweenWidget;
	}
	
	[Serializable]
	public class StartTweenParam
	{
		public float delay;
		public float duration;
		public AnimationCurve curve;
	}

	public Widgets wgt;
	public StartTweenParam startTween;

	private CardInfo[] cardInfoList;
	public ChampionInfo champion;
	public DeckInfo deckInfo;

	private DeckEditor deckEditor;

	private bool isHold;
	private bool _isCustom = true;

	public int deckId
	{
		get
		{
			// Returns 0 when no deck has been set.
			return deckInfo != null ? deckInfo.deckId : 0;
		}
	}

	public bool isCustom
	{
		get{ return _isCustom; }
		set{ _isCustom = value; }
	}

	/// <summary>
	/// Reads the sprite's active state, so OnPresss and OnReleases change this value too.
	/// </summary>
	public bool selected
	{
		get 
		{ 
			return wgt.selectedSprite.activeSelf;
		}
		set 
		{ 
			wgt.selectedSprite.SetActive(value);
		}
	}
		
		
	public void SetDeckInfo(DeckInfo info, bool isCustom = true)
	{
		deckInfo = info;
		wgt.deckNameLabel.text = info.deckName;
		champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(info.championMid);
		cardInfoList = info.cardInfoList;
		this.isCustom = isCustom;
		
		// The faction tag comes from the card looked up by info.mid, not championMid. Faction 1
		// gives lawful, 2 gives chaotic, and any other value keeps the current sprite.
		CardInfo card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(info.mid);
		
		if (card.faction == 1)
		{
			wgt.factionTag.spriteName = "deck_tag_lawful";
		}
		else if (card.faction == 2)
		{
			wgt.factionTag.spriteName = "deck_tag_chaotic";
		}

		LoadImage ( info.mid );
	}
		
	public void StartDrawAnimation(float delay)
	{
		// Both tweens share the same duration and curve, fading to alpha 1 and moving to the zero
		// position. Any exception they throw is caught and ignored.
		LeanTween.delayedCall(delay, ()=>{
			try{
				TweenAlpha.Begin(wgt.startTweenWidget.gameObject, startTween.duration, 1f).animationCurve = startTween.curve;
				TweenPosition.Begin(wgt.startTweenWidget.gameObject, startTween.duration, Vector3.zero).animationCurve = startTween.curve;
			}catch(Exception){}
		});
	}
	
	protected virtual void LoadImage(int mid)
	{
		AssetsBundleObj assetsBundleObj = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
		string path = "Image/card/card_" + mid.ToString();
		assetsBundleObj.LoadTextureBundle(path, gameObject);
	}
	
	protected void SetImage(Texture2D texture)
	{
		wgt.championTexture.mainTexture = texture;
	}

	public virtual void OnPresss()
	{
		// Pressing records this deck's id under LastUseDeck in PlayerPrefs.
		PlayerPrefs.SetInt(PPKey.LastUseDeck, deckInfo.deckId);
		wgt.selectedSprite.gameObject.SetActive (true);
	}
	public virtual void OnReleases()
	{
		wgt.selectedSprite.gameObject.SetActive (false);
	}

	protected virtual IEnumerator CPressHold()
	{
		yield return new WaitForSeconds(2f);
		
		// Outside the selection screen, only custom decks open DeckEdit. Inside it, the editor
		// gets this deck's id, info and champion (with spellType forced to 5, the champion type)
		// before DeckMenu opens. A non-custom deck outside the selection screen does nothing.
		if (isCustom && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType != SSType.DeckSelectForEdit)
		{
			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			deckEditor.currentDeckCard = this;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckEdit, 0.5f, false);

		}
		else if(MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckSelectForEdit)
		{
			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			deckEditor.editingDeckId = deckInfo.deckId;
			deckEditor.currentDeckInfo = deckInfo;
			
			champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(deckInfo.championMid);
			champion.baseCard.spellType = 5;
			deckEditor.currentDeckCard = this;
			deckEditor.champion = champion;
			MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckMenu, 0.5f, false);
		}
	}
	
}
}
