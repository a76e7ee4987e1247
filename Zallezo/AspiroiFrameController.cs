/*
 * Tints every sprite in frameSprite with one of four faction colours set in the inspector, chosen
 * by a faction number; Update is empty, so the colour changes only through ChangeFrameColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class AspiroiFrameController : MonoBehaviour {
	public List<UISprite> frameSprite;
	[System.Serializable]
	public class ColorSet
	{
		public Color lawful = new Color();
		public Color chaotic = new Color();
		public Color feral = new Color();
		public Color sapient = new Color();
	}
	public	ColorSet colorSet;

	public void ChangeFrameColor(int faction)
	{
		if( this.frameSprite == null ){
			Debug.LogError("null frame");
		}else if( this.frameSprite.Count != 2 ){
			Debug.LogError("frameObj not enough");
		}

		// Factions 1 to 4 map to lawful, chaotic, feral and sapient; any other number logs an
		// error and leaves this default Color, whose components are all zero.
		Color color = new Color() ;
		if( faction == 1 ){
			color = this.colorSet.lawful;
		}else if( faction == 2 ){
			color = this.colorSet.chaotic;
		}else if( faction == 3 ){
			color  = this.colorSet.feral;
		}else if( faction == 4 ){
			color  = this.colorSet.sapient ;
		}else{
			Debug.LogError("not factionType:" + faction );
		}

		for( int i = 0; i < this.frameSprite.Count ; i++){
			this.frameSprite[i].color = color;
		}
	}
	void Update(){

	}
}
