/*
 * One entry in a list of practice opponents. Setting Info stores the data and fills the labels and
 * card image from the champion that LocalMasterManager finds by championMid. A click passes this
 * item's ObjectNumber to the PracticeChooseSubScene that owns it.
 */
using UnityEngine;

namespace Zallezo
{
    public class NPCListItem : MonoBehaviour
    {
        public UISprite champion;
        public UILabel factionLabel;
        public UILabel aspiroiLabel;
        private PracticeInfo _info;

        public DrawnCardThumbnail enemyImage;

        public UISprite background;
        public PracticeChooseSubScene pScene;
        public int ObjectNumber;

        public PracticeInfo Info
        {
            set 
            {
                _info = value;
                var loadChampion =MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(_info.championMid);
                // Builds the label as the card-type word for 5, then a colon and the champion's
                // name, all in parentheses.
                aspiroiLabel.text = "(" + GameWord.CardType(5, UpperType.None)
                    + ": " + loadChampion.name
                    + ")";


                factionLabel.text =      GameWord.Faction(loadChampion.faction,       UpperType.None);

                enemyImage.SetCardImage( _info.championMid );

            }
            get { return _info; }
        }

        //--- UIイベント
        public void ClickButton()
        {
            // Ignored when no PracticeChooseSubScene has been assigned.
            if(pScene != null){
                pScene.ChangeEnemy(ObjectNumber);
            }
        }

    }
}
