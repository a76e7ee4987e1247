/*
 * Test values set in the inspector for protocol requests. GetCards copies the first num entries of
 * cards into SendCardData items. It returns null while cards is unset, and num must not exceed the
 * number of cards.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo;
using Zallezo.data;

namespace Zallezo
{
	public class Params : MonoBehaviour {
		
		public List<CardInfo> cards;

		public string userid="debuguser2";
		public string pass = "pass";
		public string payId = "abc";
		public int replayId = 1;
		
		public int deckId=1;
		public string deckName="deck1";
		public int numCards = 1;
		
		
		public List<SendCardData> GetCards(){
			return GetCards(numCards);
		}
		
		public List<SendCardData> GetCards(int num){
			if(cards==null){return null;}
			List<SendCardData> ret = new List<SendCardData>();
			for(int i=0;i<num;i++){
				SendCardData d = new SendCardData();
				d.mid = cards[i].mid;
				d.num = cards[i].num;
				ret.Add(d);
			}
			return ret;
		}
	}
}
