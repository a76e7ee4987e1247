/*
 * Fills a scroll grid at Start with numVFX numbered buttons, each wired to the battle scene's VFX
 * click handler, so effects can be triggered one by one.
 */
using UnityEngine;

namespace Zallezo
{
// エフェクトのテスト用
public class TestVFX : MonoBehaviour {

	public UIGrid grid;
	public UIScrollView scrollView;
	public GameObject cmBtn;
	public int numVFX;
	public BattleStageSubScene battle;
	// Use this for initialization
	void Start () {
		Create();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Create()
	{
		for( int n = 0 ; n < numVFX ; n ++ ){
			GameObject obj = NGUITools.AddChild( grid.gameObject , cmBtn);
			// Names run from 1 to numVFX and double as button labels.
			obj.name = (n+1).ToString();
			obj.GetComponent<UIWidget>().SetDimensions( 100,65);
			GLStandardButton button = obj.GetComponent<GLStandardButton>();
			EventDelegate.Add( button.onClick , battle.OnClickButtonVfx );
			button.SetText( obj.name );
			obj.AddComponent<UIDragScrollView>();
		}
		// Layout is done once, after all children are added.
		grid.Reposition();
		scrollView.ResetPosition();
	}
}
}
