/*
 * Shows a countdown digit on a renderer by swapping its texture. Digits are capped at 9, and the
 * object is hidden when the count is zero or less.
 */
using UnityEngine;

namespace Zallezo
{
public class CrumbleCountdown : MonoBehaviour {
	
	public Renderer rendNum;

	bool matInstantiated = false;

	// カウントダウンの数字
	int crumbleNum;
	
	// 数字を表示する
	public void SetNum ( int num )
	{
		// The uncapped value is stored, and SetVisible later checks it.
		crumbleNum = num;
		// マテリアルを複製
		if (!matInstantiated) {
			// Reading Renderer.material returns a per-renderer copy, so texture changes affect
			// only this counter. The flag ensures the copy is made once.
			rendNum.material = rendNum.material;
			matInstantiated = true;
		}
		
		if (num > 9) { num = 9; }
		Texture numTex = CommonAssets.JemNum(num);
		rendNum.material.mainTexture = numTex;
		
		gameObject.SetActive (num > 0);
	}
	
	// 表示する。
	public void SetVisible (bool b)
	{
		// SetVisible(true) cannot show the counter while the count is zero or less.
		if (crumbleNum > 0) {
			gameObject.SetActive (b);
		} else {
			gameObject.SetActive (false);
		}
	}
}
}
