/*
 * Lists either all directs or all single VFX from LocalMasterManager as GUI buttons, chosen by
 * listMode, and plays the clicked entry on every target. Direct playback chains the direct's VFX,
 * starting each one after the previous one's duration. Single-VFX playback starts at once. Both
 * load prefabs from Resources by vfxType and lower both end points by 0.04 on Y. UpdateLocalData
 * writes the two CSV assets into local data and reloads them into the manager.
 */
namespace Zallezo
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class VFXEditSceneWorker : SceneWorker 
    {
        public GameObject actor;
        public VFXCamera vfxCam;
        public TextAsset mDirect_CSV;
        public TextAsset mDirectVFX_CSV;
        private Vector2 scrollPosition;

        public enum ListMode
        {
            Direct,
            VFX
        }
        /// <summary>
        /// Chooses which list OnGUI draws; no code here changes it.
        /// </summary>
        public ListMode listMode;

        public List<GameObject> targetList = new List<GameObject>();

        /// <summary>
        /// Both lists are fetched once in Start from LocalMasterManager.
        /// </summary>
        private List<DirectInfo> directList = new List<DirectInfo>();
        private List<DirectVfxInfo> vfxList = new List<DirectVfxInfo>();


        private void OnGUI()
        {
            GUILayout.BeginHorizontal();

            GUILayout.BeginVertical();
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUI.skin.box);

            // The unbraced if/else governs whole foreach loops: Direct draws directList, and any
            // other mode draws vfxList.
            if(listMode ==ListMode.Direct)
            foreach (var directInfo in directList)
            {
                if (GUILayout.Button(directInfo.directId.ToString() + ":" + directInfo.name.ToString(), GUILayout.Width(200)))
                {
                    OnClickDirectButton(directInfo.directId);
                }
            }
            else foreach (var vfxInfo in vfxList)
            {

                if (GUILayout.Button(vfxInfo.vfxId.ToString() + ":" + vfxInfo.name.ToString(), GUILayout.Width(200)))
                {
                    OnClickVfxButton(vfxInfo.vfxId);
                }
            }

            GUILayout.EndScrollView();
            GUILayout.EndVertical();

            GUILayout.EndHorizontal();

            if (GUILayout.Button("UpdateLocalData", GUILayout.Height(50)))
            {


                // Passing true also reloads m_direct and m_direct_vfx into the running
                // LocalMasterManager.
                UpdateLocalMasterByCSV(true);

            }
        }


        void Start()
        {
            directList = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAllDirectInfo();
            vfxList = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAllVfxInfo();

            LightManager.PlayAnimation(LightAnimState.Battle);
            LightManager.ChangeToBattleSetting();

        }


        [ContextMenu("UpdateByCSV")]
        public void UpdateLocalMasterByCSV(bool isPlaying = false)
        {
            Entity_m_direct.UpdateLocalData(mDirect_CSV.text);
            Entity_m_direct_vfx.UpdateLocalData(mDirectVFX_CSV.text);
            if (isPlaying)
            {
                MonoBehaviourSingleton<LocalMasterManager>.Instance.LoadLocalDataInEditor("m_direct");
                MonoBehaviourSingleton<LocalMasterManager>.Instance.LoadLocalDataInEditor("m_direct_vfx");
            }
        }

        private void OnClickDirectButton(int directId)
        {
            DirectInfo directInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetDirectInfo(directId);
            float delay = 0f;
            foreach (var vfxInfo in directInfo.vfxList)
            {
                // vfxType 2 maps to the appearance folder and every other type to trail.
                string directory = (vfxInfo.vfxType == 2) ? "appearance" : "trail";
                var resource = Resources.Load(string.Format("VFXs/{0}/{1}", directory, vfxInfo.fileName)) as GameObject;

                if (resource != null)
                {
                    float completeDelay = 0f;
                    foreach (var target in targetList)
                    {
                        var trailObj = Instantiate(resource) as GameObject;
                        var trail = trailObj.GetComponent<VFXController>();
                        if (trail == null)
                        {
                            continue;
                        }
                        // The Y offset applies to both ends: a target at (1, 0, 2) becomes (1,
                        // -0.04, 2).
                        trail.fromPos = target.transform.position + new Vector3(0, -0.04f,0);
                        trail.toPos = target.transform.position + new Vector3(0, -0.04f, 0);
                        // Type 1 starts at the actor and ends at the target.
                        if (vfxInfo.vfxType == 1)
                        {
                            trail.fromPos = actor.transform.position + new Vector3(0, -0.04f, 0);
                        }
                        trail.Play(delay, vfxCam);

                        // The last target's duration wins for this VFX.
                        completeDelay = trail.duration;
                    }
                    // For VFX durations 0.5 and 1.2, the second starts at 0.5 and CoWaitComplete
                    // receives 1.7 s.
                    delay += completeDelay;
                }
                else
                {
                    // A missing prefab logs its path and adds nothing to delay.
                    Debug.Log(string.Format("VFXs/{0}/{1}", directory, vfxInfo.fileName) + " not found");
                }
            }

            StartCoroutine(CoWaitComplete(delay));
        }

        private void OnClickVfxButton(int vfxId)
        {
            // The id comes from a button built from vfxList.
            DirectVfxInfo vfxInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetVfxInfo(vfxId);
            string directory = (vfxInfo.vfxType == 2) ? "appearance" : "trail";
            var resource = Resources.Load(string.Format("VFXs/{0}/{1}", directory, vfxInfo.fileName)) as GameObject;

            if (resource != null)
            {
                foreach (var target in targetList)
                {
                    var trailObj = Instantiate(resource) as GameObject;
                    var trail = trailObj.GetComponent<VFXController>();
                    if (trail == null)
                    {
                        continue;
                    }
                    trail.fromPos = target.transform.position + new Vector3(0, -0.04f, 0);
                    trail.toPos = target.transform.position + new Vector3(0, -0.04f, 0);
                    if (vfxInfo.vfxType == 1)
                    {
                        trail.fromPos = actor.transform.position + new Vector3(0, -0.04f, 0);
                    }
                    // Delay 0: every target's effect starts at once, with no chaining.
                    trail.Play(0, vfxCam);
                }
            }
            else
            {
                Debug.Log(string.Format("VFXs/{0}/{1}", directory, vfxInfo.fileName) + " not found");
            }
        }

        private IEnumerator CoWaitComplete(float duration = 1.0f)
        {
            // Only logs after the wait; nothing else depends on it.
            yield return new WaitForSeconds(duration);
            Debug.Log("Direct completed.");
        }



    }
}
