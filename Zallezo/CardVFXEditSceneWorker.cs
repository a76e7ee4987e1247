/*
 * Loads four CSV assets into a fresh master-data object, links each card to its directs through
 * card-effect rows with the same mid, and shows the cards as immediate-mode GUI buttons. Clicking
 * a card plays its directs 1.5 s apart. Each direct loads its VFX prefabs from Resources, spawns
 * one per target, and starts each later VFX after the previous one's duration. UpdateMasterByCsv
 * rebuilds the list and clears the selection. It runs on Start, from the UpdateData button and
 * from OnUpdateCsvInEditorWindow.
 */
namespace Zallezo
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class CardVFXEditSceneWorker : SceneWorker 
    {
        [System.Serializable]
        public class Wgt
        {
            public Animator lightAnim;
            public VFXCamera vfxCam;
        }
        public Wgt wgt;
        public Animator lightAnim { get { return wgt.lightAnim; } }
        public VFXCamera vfxCam { get { return wgt.vfxCam; } }
        public TextAsset mCard_CSV { get { return files.mCard_CSV; } }
        public TextAsset mCardEff_CSV { get { return files.mCardEff_CSV; } }
        public TextAsset mDirect_CSV { get { return files.mDirect_CSV; } }
        public TextAsset mDirectVFX_CSV { get { return files.mDirectVFX_CSV; } }
        [System.Serializable]
        public class Files
        {
            public TextAsset mCard_CSV;
            public TextAsset mCardEff_CSV;
            public TextAsset mDirect_CSV;
            public TextAsset mDirectVFX_CSV;
        }
        public Files files;
        /// <summary>
        /// Filled from the CSV assets by InitMaster, not set in the inspector.
        /// </summary>
        [HideInInspector] public LocalMasterManager.MasterData smd;

        public GameObject actor;
        /// <summary>
        /// Every VFX is spawned once per entry here; with an empty list nothing plays, but the
        /// completion wait still runs.
        /// </summary>
        public List<GameObject> targetList = new List<GameObject>();

        /// <summary>
        /// One entry per m_card row, in CSV order, which is also the button order.
        /// </summary>
        private List<UsefulCardData> uCardList = new List<UsefulCardData>();
        /// <summary>
        /// Pairs a card row with the directs found through its card-effect rows.
        /// </summary>
        public class UsefulCardData
        {
            public Entity_m_card.Param card;
            public List<DirectInfo> directList = new List<DirectInfo>();
        }

        private Vector2 cardListScrollPosition;
        /// <summary>
        /// The card last clicked; PlayCurrent replays it and does nothing while it is null, as
        /// after a reload.
        /// </summary>
        private UsefulCardData currentUCard;
        private bool showUIs = true;

        [HideInInspector]
        public GUISkin cardButtonSkin;
         
        void Start()
        {
            InitMaster();
            lightAnim.Play("Lightset_Battle_Start");
        }


        private void InitMaster()
        {
            smd = new LocalMasterManager.MasterData();
            UpdateMasterByCsv();
        }
        private void UpdateMasterByCsv()
        {
            smd.m_card = Entity_m_card.ParseCsvToData(files.mCard_CSV.text);
            smd.m_card_effect = Entity_m_card_effect.ParseCsvToData(files.mCardEff_CSV.text);
            smd.m_direct = Entity_m_direct.ParseCsvToData(files.mDirect_CSV.text);
            smd.m_direct_vfx = Entity_m_direct_vfx.ParseCsvToData(files.mDirectVFX_CSV.text);

            uCardList.Clear();
            // The old selection points into the discarded list, so it is dropped and PlayCurrent
            // stays idle until a new click.
            currentUCard = null;
            foreach (var card in smd.m_card.param)
            {
                UsefulCardData uCard = new UsefulCardData();
                uCard.card = card;
                // FindAll keeps CSV row order; a card with no matching rows gets an empty
                // directList and plays nothing.
                var relations = smd.m_card_effect.param.FindAll(r => r.mid == uCard.card.mid);
                foreach (var relation in relations)
                {
                    DirectInfo directInfo = new DirectInfo(relation.direct_id, smd);
                    uCard.directList.Add(directInfo);
                }

                uCardList.Add(uCard);
            }
        }

 

        private void OnGUI()
        {
            GUILayout.BeginHorizontal();

            // Hides only the card list and the UpdateData button; the top bar stays visible.
            if(GUILayout.Button("UI", GUILayout.Width(60), GUILayout.Height(30)))
            {
                showUIs = !showUIs;
            }

            GUILayout.FlexibleSpace();

            // play current
            if (GUILayout.Button("PlayCurrent", GUILayout.Width(100), GUILayout.Height(30)))
            {
                if (currentUCard != null)
                {
                    OnClickCardButton(currentUCard);
                }
            }

            GUILayout.EndHorizontal();

            GUILayout.BeginVertical();
            if (showUIs)
            {
                OnGUIofCardList();

                if(GUILayout.Button("UpdateData", GUILayout.Height(30)))
                {
                    UpdateMasterByCsv();
                }
            }
            GUILayout.EndVertical();
        }

        // CardVfxEditorWindowからの呼び出し用.
        public void OnUpdateCsvInEditorWindow()
        {
            UpdateMasterByCsv();
        }



        private void OnGUIofCardList()
        {
            GUILayout.BeginVertical();
            // The custom skin covers only this scroll view; setting GUI.skin back to null restores
            // the default skin for later controls.
            GUI.skin = cardButtonSkin;

            cardListScrollPosition = GUILayout.BeginScrollView(cardListScrollPosition, GUI.skin.box);

            foreach (var uCard in uCardList)
            {
                if (GUILayout.Button(GetButtonLabel(uCard), GUILayout.Width(400)))
                {
                    OnClickCardButton(uCard);
                }
            }

            GUILayout.EndScrollView();

            GUI.skin = null;
            GUILayout.EndVertical();
        }

        private string GetButtonLabel(UsefulCardData uCard)
        {

            string label = string.Empty;
            // For mid 101, spell_type 2 and one direct 5 named X, the label is "101:name[Sc]
            // <5:X>"; spell types without a case add no tag.
            label += uCard.card.mid.ToString() + ":" + uCard.card.name_en;

            // spell_type. 1. clature 2. scheme 3. enhance 5. assault
            switch (uCard.card.spell_type)
            {
                case 1: label += "[Cr]"; break;
                case 2: label += "[Sc]"; break;
                case 3: label += "[En]"; break;
                case 5: label += "[As]"; break;

            }
            foreach (var directInfo in uCard.directList)
            {
                label += "    <" + directInfo.directId + ":" + directInfo.name + ">";
            }
            return label;
        }

        private void OnClickCardButton(UsefulCardData uCard)
        {
            currentUCard = uCard;
            float delay = 0f;
            foreach (var directInfo in uCard.directList)
            {
                PlayDirect(directInfo,delay);
                // The stagger is fixed and does not depend on how long each direct lasts, so three
                // directs start at 0, 1.5 and 3 s and can overlap.
                delay += 1.5f;
            }
        }
        
        
        // 演出単位の再生.
        private void PlayDirect(DirectInfo directInfo, float delay = 0f)
        {
            float baseDelay = delay;
            foreach (var vfxInfo in directInfo.vfxList)
            {
                // vfxType 2 loads from the appearance folder; any other type, including 1, loads
                // from trail.
                string directory = (vfxInfo.vfxType == 2) ? "appearance" : "trail";
                var resource = Resources.Load(string.Format("VFXs/{0}/{1}", directory, vfxInfo.fileName)) as GameObject;

                // A prefab that does not load is skipped and adds no time.
                if (resource != null)
                {
                    float completeDelay = 0f;
                    foreach (var target in targetList)
                    {
                        var trailObj = Instantiate(resource) as GameObject;
                        var trail = trailObj.GetComponent<VFXController>();
                        if (trail == null)
                        {
                            // An instance without a VFXController is not positioned or played and
                            // leaves completeDelay unchanged.
                            continue;
                        }
                        trail.fromPos = target.transform.position;
                        trail.toPos = target.transform.position;
                        // Type 1 travels from the actor to the target; other types start and end
                        // at the target.
                        if (vfxInfo.vfxType == 1)
                        {
                            trail.fromPos = actor.transform.position;
                        }
                        trail.Play(baseDelay, vfxCam);

                        // Overwritten for each target, so the last target's duration sets the
                        // offset: a 0.8 s effect makes the next VFX start 0.8 s later.
                        completeDelay = trail.duration;
                    }
                    baseDelay += completeDelay;
                }
            }

            // Only logs once the summed delay has passed; nothing waits on it.
            StartCoroutine(CoWaitComplete(baseDelay));
        }
        


        private IEnumerator CoWaitComplete(float duration = 1.0f)
        {
            yield return new WaitForSeconds(duration);
            Debug.Log("Direct completed.");
        }


    }
}
