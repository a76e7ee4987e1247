/*
 * Fills a card detail panel's labels and sprites from a CardInfo, turning enum-like numbers into
 * display text through GameWord. Regular cards go through the cardInfo setter and champions
 * through the championCardInfo setter. Both setters store into the same backing field and write to
 * many of the same widgets. Each setter also looks up the card's master record by mid to choose
 * the ability icon sprites. The panel is reused from card to card, so each branch resets the
 * widgets the other branch fills.
 */
using UnityEngine;

namespace Zallezo
{
	public class DeckCardDetailContent : MonoBehaviour
	{
		public UILabel type;

		public UILabel name;

		public UILabel faction;

		public UILabel skill;

		public UILabel powernum;

		public UILabel healtnum;

		public UILabel manaCostnum;

		public UILabel series;

		public UISprite abilityR;

		public UISprite abilityO;

		public UILabel Class;

		public UILabel Label;

		public GameObject LabelObj;

		public UILabel notSkillLabel;

		public UILabel flavorLabel;

		public UILabel notOpenLabel;

		/// <summary>
		/// Shared by both setters, so whichever of cardInfo or championCardInfo was set last is
		/// what both getters return.
		/// </summary>
		private CardInfo _cardInfo;

		public UISprite powerIcon;

		public UISprite healtIcon;

		public UISprite manaCostIcon;

		/// <summary>
		/// This large mana icon and label stand in for the small mana icon on cards whose type is
		/// not 1.
		/// </summary>
		public UISprite manaCostIcon_L;

		public UILabel manaCostnum_L;

		private void Start()
		{
		}

		/// <summary>
		/// Setting the card fills the whole panel. Type 1 shows power, health and mana; other types
		/// show only the large mana cost.
		/// </summary>
		public CardInfo cardInfo
		{
			get
			{
				return _cardInfo;
			}
			set
			{
				_cardInfo = value;
				// Label gets the info text before the type check. For a type 1 card with info "-",
				// the label is hidden rather than cleared.
				type.text = GameWord.CardType(_cardInfo.spellType, UpperType.Upper);
				Label.text = _cardInfo.info;
				name.text = _cardInfo.name;
				if (_cardInfo.spellType == 1)
				{
					// Blanks the large mana label so a cost left by an earlier non-type-1 card
					// does not show beside the small stats.
					manaCostnum_L.text = string.Empty;
					powernum.text = _cardInfo.power.ToString();
					healtnum.text = _cardInfo.health.ToString();
					manaCostnum.text = _cardInfo.manaCost.ToString();
					powerIcon.gameObject.SetActive(true);
					healtIcon.gameObject.SetActive(true);
					manaCostIcon_L.gameObject.SetActive(false);
					manaCostIcon.gameObject.SetActive(true);
					// An info of "-" means the card has no skill text, so the no-skill label is
					// shown instead. The else branch restores the skill text for the next card.
					if (_cardInfo.info == "-")
					{
						Label.gameObject.SetActive(false);
						LabelObj.SetActive(false);
						notSkillLabel.gameObject.SetActive(true);
					}
					else
					{
						Label.gameObject.SetActive(true);
						LabelObj.SetActive(true);
						notSkillLabel.gameObject.SetActive(false);
						Label.text = _cardInfo.info;
					}
				}
				else
				{
					// Blanks the small stat labels and hides their icons, so values left by an
					// earlier type 1 card do not stay on screen.
					powernum.text = string.Empty;
					healtnum.text = string.Empty;
					manaCostnum.text = string.Empty;
					powerIcon.gameObject.SetActive(false);
					healtIcon.gameObject.SetActive(false);
					manaCostIcon.gameObject.SetActive(false);
					manaCostIcon_L.gameObject.SetActive(true);
					manaCostnum_L.text = _cardInfo.manaCost.ToString();
				}
				faction.text = GameWord.Faction(_cardInfo.faction, UpperType.None);
				skill.text = _cardInfo.info;
                // Ability icons come from the master card data, not the passed-in info; both must
                // share mid.
                CardInfo card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(value.mid);
				if (abilityR != null)
				{
                    abilityR.spriteName = (card.hasStaticIcon ? "ability_retangcle" : "no_ability_retangcle");
				}
				if (abilityO != null)
				{
                    abilityO.spriteName = (card.hasActivatedIcon ? "ability_oval" : "no_ability_oval");
				}
				series.text = GameWord.Series(_cardInfo.series, UpperType.None);
				if (Class != null)
				{
					// A tribe of 0 leaves the class label empty; any other value is looked up
					// through GameWord.Tribe in upper case.
					Class.text = ((cardInfo.tribe != 0) ? GameWord.Tribe(_cardInfo.tribe, UpperType.Upper) : string.Empty);
				}
				if (flavorLabel != null)
				{
					flavorLabel.text = _cardInfo.flavor;
				}
			}
		}

		/// <summary>
		/// Skips the stats and no-skill handling; Class is used without a null check here.
		/// </summary>
		public CardInfo championCardInfo
		{
			get
			{
				return _cardInfo;
			}
			set
			{
				_cardInfo = value;
				ChampionInfo championInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList.Find((ChampionInfo a) => a.mid == _cardInfo.mid);
				type.text = GameWord.CardType(_cardInfo.spellType, UpperType.Upper);
				name.text = _cardInfo.name;
				faction.text = GameWord.Faction(_cardInfo.faction, UpperType.None);
                // Same master-data lookup as in cardInfo, so the sprite names for the ability
                // icons match across both setters.
                CardInfo card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(value.mid);
				if (abilityR != null)
				{
                    abilityR.spriteName = card.hasStaticIcon ? "ability_retangcle" : "no_ability_retangcle";
				}
				if (abilityO != null)
				{
                    abilityO.spriteName = card.hasActivatedIcon ? "ability_oval" : "no_ability_oval";
				}
				series.text = GameWord.Series(_cardInfo.series, UpperType.None);
				Class.text = ((cardInfo.tribe != 0) ? GameWord.Tribe(_cardInfo.tribe, UpperType.Upper) : string.Empty);
				Label.text = _cardInfo.info;
				if (flavorLabel != null)
				{
					flavorLabel.text = _cardInfo.flavor;
				}
			}
		}
	}
}
