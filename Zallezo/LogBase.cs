/*
 * Fills one battle-log row from either a faction record or a champion record. Each Init overload
 * stores its record, writes game, win and loss counts and a rounded win percentage, then switches
 * the row between the faction sprite and the champion panel. Champion rows also request their card
 * texture by master id. OnClickBtn hands the row to the registered onClickBtn handler once.
 */
using UnityEngine;

namespace Zallezo
{
public class LogBase : MonoBehaviour {

	public UILabel number;
	public UISprite achievement;
	public UILabel Name;
	public UILabel gameCount;
	public UILabel winCount;
	public UILabel loseCount;
	public UILabel winningPercentage;
	public UISprite Icon;
	public UIPanel ASPIROIIcon;
    public UITexture AIcon;
    public UISprite Waku;
    public AspiroiFrameController frame;
    public delegate void ClickHandler(LogBase qbase);

	FactionInfo _factionInfo;
	ChampionInfo _champion;
    public ClickHandler onClickBtn;
    

	public FactionInfo factionInfo {get{return _factionInfo;}}
	public ChampionInfo championInfo {get{return _champion;}}

	// Use this for initialization
	void Awake()
	{
		
	}
    public void Init(FactionInfo fInfo)
    {
        _factionInfo = fInfo;
		FInitInfo();
		ShowFaction ();
    }
	public void Init(ChampionInfo cInfo)
	{
		_champion = cInfo;
		CInitInfo();
		ShowAspiroi ();
	}

	protected void FInitInfo()
	{
		// Total games is wins plus losses; it is also the divisor for the percentage below.
		int count = _factionInfo.win_count + _factionInfo.lose_count;
		gameCount.text = count.ToString ();
		winCount.text = _factionInfo.win_count.ToString ();
		loseCount.text = _factionInfo.lose_count.ToString ();
		// Only faction values 1 and 2 set the icon and name; any other value leaves both as they
		// were.
		if (_factionInfo.faction == 1) {
			Icon.spriteName = "deck_tag_lawful";
			Name.text = "LAWFUL";
		} else if(_factionInfo.faction == 2) {
			Icon.spriteName = "deck_tag_chaotic";
			Name.text = "CHAOTIC";
		}

		double per = _factionInfo.win_count;
		// When count is 0 this double division gives NaN rather than throwing, and the count check
		// below shows "(0%)" instead. Example: 7 wins of 9 gives 77.777..., rounded to one decimal
		// as 77.8.
		per /= count;
		per *= 100;
        per = System.Math.Round(per,1,System.MidpointRounding.AwayFromZero);
        if (count == 0)
        {
            winningPercentage.text = "(0%)";
        }
        else
        {
            winningPercentage.text = "(" + per.ToString() + "%)";
        }
	}

	protected void CInitInfo()
	{
		// Loads master data into the champion record before its name and mid are read below.
		_champion.InitFromMaster ();
		int count = _champion.win_count + _champion.lose_count;
		gameCount.text = count.ToString ();
		winCount.text = _champion.win_count.ToString ();
		loseCount.text = _champion.lose_count.ToString ();
		Name.text = _champion.name;
		LoadImage (_champion.mid);

		double per = _champion.win_count;
		per /= count;
		per *= 100;
		per = System.Math.Round (per, 1, System.MidpointRounding.AwayFromZero);
        if (count == 0)
        {
            winningPercentage.text = "(0%)";
        }
        else
        {
            winningPercentage.text = "(" + per.ToString() + "%)";
        }
	}

	//キャラ画像の読み込み
    protected virtual void LoadImage(int mid)
    {
        string szPath = "Image/card/card_" + mid;
        // Hands the path and this GameObject to the bundle loader; for mid 12 the path is
        // "Image/card/card_12".
        MonoBehaviourSingleton<AssetsBundleObj>.Instance.LoadTextureBundle(szPath,gameObject);
    }
        
    protected void SetImage(Texture2D texture)
    {
        AIcon.mainTexture = texture;
    }
    public void OnClickBtn()
    {
		if (onClickBtn != null) {
			onClickBtn (this);
			// The handler is cleared after it fires, so repeat clicks do nothing until a new
			// handler is assigned.
			onClickBtn = null;
		}
    }
	public void ShowFaction()
	{
		Icon.gameObject.SetActive (true);
		ASPIROIIcon.gameObject.SetActive (false);
	}

	public void ShowAspiroi(){
		Icon.gameObject.SetActive (false);
		ASPIROIIcon.gameObject.SetActive (true);
	}


}

}
