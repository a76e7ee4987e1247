/*
 * Puts text on the UILabel of the same object. If the label's Wrap output, with line breaks read
 * as spaces, differs from the input, the text was cut, so its last three characters are replaced
 * with "...".
 */
using UnityEngine;

/// <summary>
/// UILabelの折り返し実装に対する文字列の3点リーダの追加と折り返された場合の最後の文字と3点リーダのズレを補正するためのImproperVisibilityMethod
/// </summary>
public class LabelStringEllipsis : MonoBehaviour {
	
	UILabel thisStr;
	
public void SetLabelText( string SetStr ){
		
		if ( null == thisStr )
		{
			// The label is looked up on the first call and cached. Without a UILabel, an error is
			// logged and nothing is set.
			thisStr = gameObject.GetComponent<UILabel>();
			
			if(null == thisStr)
			{
				Debug.LogError("This Object Not UILabel");
				return;
			}
		}
			
		thisStr.text = SetStr;
		
		if( SetStr != string.Empty ){
			CharacterOmittedProtrusion( SetStr );
		}
	}
	
	/// <summary>
	/// 文字が省略されているかを調べ省略されていた場合3点リーダを末尾に追加する
	/// </summary>
	public void CharacterOmittedProtrusion( string cardStr )
	{
		string PLOutStr        = string.Empty;
		string noChangeText    = cardStr;
		thisStr.Wrap( noChangeText, out PLOutStr );
		string NewLinesSpaceStr= PLOutStr.Replace( "\n", " " );
		
		if( NewLinesSpaceStr != noChangeText )
		{
			// Needs the wrapped text to be at least three characters long, or Remove throws.
			PLOutStr = PLOutStr.Remove( PLOutStr.Length - 3 );
			PLOutStr = PLOutStr + "...";
			thisStr.text = PLOutStr;
		}else{
			thisStr.text = PLOutStr;
		}
	}
	
}
