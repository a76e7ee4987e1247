/*
 * Holds the deck screen's inspector-wired objects, tuning values and runtime state. Runtime state
 * is kept in auto-properties that other components read and write. The grid accessors chain
 * through wgt.collectionGrid, so they need that widget assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class DeckBody : MonoBehaviour
	{
		/// <summary>
		/// Groups inspector references so they serialize as one nested block.
		/// </summary>
		[System.Serializable]
		public class Widgets
		{
			public DeckFloorCover floorCover;

			public DeckFactionCase factionCase;

			public GemCaseVelvet gemCase;

			public CommonCard cardDetail;

			public GameObject deckMenuBtn;

			public CommonCard selectedChampion;

			public Renderer rendChampionGoldFrame;

			public GameObject descriptionBoard;

			public GameObject gemCaseMeshObj;

			public CollectionCards collectionGrid;

			public CardDetail3D cardDetail3D;
		}

		/// <summary>
		/// Tuning for the gem case shake: a range, a duration and an easing curve.
		/// </summary>
		[System.Serializable]
		public class GemShakeParams
		{
			public float shakeRenge;

			public float duration;

			public AnimationCurve curve;
		}

		public DeckBody.Widgets wgt;

		public List<Color> boardColor;

		public List<Color> gemCaseColor;

		public float deleteCardTime = 0.05f;

		public float championDrawTime = 1f;

		public float effectDeleteTime = 1.5f;

		public DeckBody.GemShakeParams gemShekeParams;

		public int tutorrialCabal = 1;

		public List<TextInfo> tutorialText = new List<TextInfo>();

		/// <summary>
		/// Hidden from the inspector, so these must be assigned from code.
		/// </summary>
		[HideInInspector]
		public List<UIToggle> toggleLists;

		[HideInInspector]
		public bool Searchflg;

		[HideInInspector]
		public UIButton leftButton;

		[HideInInspector]
		public UIButton rightButton;

		[HideInInspector]
		public UILabel cardNumLabel;

		[HideInInspector]
		public GLStandardButton endIcon;

		public int lastEditDeckid;

		/// <summary>
		/// Throws NullReferenceException if wgt or its collectionGrid is unassigned.
		/// </summary>
		public DeckRotateGrid gridPage
		{
			get
			{
				return wgt.collectionGrid.gridPage;
			}
		}

		public DeckRotateGridInfo gridInfo
		{
			get
			{
				return gridPage.gridInfo;
			}
		}

		public bool changeAspiroi
		{
			get;
			set;
		}

		public DeckInfo currentDeckInfo
		{
			get;
			set;
		}

		public List<CardInfo> AspiroiCardInformation
		{
			get;
			set;
		}

		public FactionType currentFaction
		{
			get;
			set;
		}

		public DrawnCard currentSelectdCard
		{
			get;
			set;
		}

		public List<CardInfo> cards
		{
			get;
			set;
		}

		public int editingDeckId
		{
			get;
			set;
		}

		public ChampionInfo champion
		{
			get;
			set;
		}

		public DrawnDeck currentDeckCard
		{
			get;
			set;
		}

		public int deleteDeckID
		{
			get;
			set;
		}

		/// <summary>
		/// Creates the card list early, so it is not null once Awake has run.
		/// </summary>
		private void Awake()
		{
			cards = new List<CardInfo>();
		}
	}
}
