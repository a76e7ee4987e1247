/*
 * Shows a card thumbnail. It asks the asset bundle loader for the card's texture by mid and
 * chooses a frame sprite from the card's spellType. The mid overload first looks the card up in
 * LocalMasterManager.
 */
using UnityEngine;

namespace Zallezo
{
public class DrawnCardThumbnail : MonoBehaviour
{
	public UITexture cardImage;
	public UISprite frameImage;
	public AspiroiFrameController frame;
	
	
	public void SetCardImage(int mid)
	{
		LoadImage ( mid );

		CardInfo cardInfoStr = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
		SetFrameSprite(cardInfoStr);
	}

	public void SetCardImage(CardInfo info)
	{
		LoadImage ( info.mid );

		SetFrameSprite(info);

	}

	/// <summary>
	/// The champion frame is switched off on every call so a reused thumbnail does not keep it.
	/// Only spellType 5 turns it back on, coloured by faction. Unknown types keep the previous
	/// sprite name.
	/// </summary>
	private	void SetFrameSprite(CardInfo info)
	{
		frame.gameObject.SetActive(false);
		switch(info.spellType)
		{
			case 5://Champion
				frameImage.spriteName = "frame_aspiroi";
				frame.gameObject.SetActive(true);
				frame.ChangeFrameColor(info.faction);
				break;
			case 1://UnitCard
				frameImage.spriteName = "frame_creature";
				break;
			case 2://Spell
				frameImage.spriteName = "frame_sorcery";
				break;
			case 3://Item
				frameImage.spriteName = "frame_enchant";
				break;
			default: break;
		}
	}
	
	protected virtual void LoadImage(int mid)
	{
		AssetsBundleObj assetsBundleObj = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
		// For example, mid 1203 gives "Image/card/card_1203"; the loader is also handed this
		// gameObject.
		string path = "Image/card/card_" + mid.ToString();
		assetsBundleObj.LoadTextureBundle(path, gameObject);
	}
	
	/// <summary>
	/// Puts a loaded texture on the card image.
	/// </summary>
	protected virtual void SetImage(Texture2D texture)
	{
		cardImage.mainTexture = texture;
	}
}
}
