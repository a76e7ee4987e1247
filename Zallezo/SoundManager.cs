/*
 * Runs the game's audio as a singleton that survives scene loads. Background music plays on two
 * AudioSources that take turns, so one can fade in while the other fades out; sound effects play
 * on a one-shot source and a looping source. BGM clips are cached in _bgmList by SetBgmList, and
 * play requests are queued in waitBgmUnitList. Each FixedUpdate, CheckAndPlayWaitBGM plays the
 * head of that queue once it has loaded, when the current clip ends or wraps, or when the queued
 * play type changes. Update recomputes every BGM volume each frame. SE clips are cached in
 * _seList, and a short recent-use history limits how many stay loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class SoundManager : MonoBehaviourSingleton<SoundManager>
    {
        [Serializable]
        public class BgmUnit
        {
            /// <summary>
            /// PlayLoopBGM and AddWaitLoopBGM look units up with List.Find, so when several units
            /// share a type only the first one is ever used.
            /// </summary>
            public BgmPlayType type;
            public List<BgmPattern> bgmList;
        }
        [Serializable]
        public class WaitBgmUnit
        {
            public BgmPlayType type;
            /// <summary>
            /// Starts as an empty list so AddWaitLoopBGM can AddRange onto a unit it has just
            /// created.
            /// </summary>
            public List<BgmPattern> bgmList = new List<BgmPattern>();
        }
        public List<BgmUnit> bgmUnitList;
        /// <summary>
        /// Only index 0 is consumed; FirstWaitBGMRemove drops the head pattern after it plays and
        /// drops the unit once its list is empty.
        /// </summary>
        public List<WaitBgmUnit> waitBgmUnitList;
        /// <summary>
        /// In seconds. It is passed to StopBGM when the queued play type changes, and
        /// bfrCrossFadeDelay must grow past it before the next queued pattern starts.
        /// </summary>
        public float crossFadeDelay;
        /// <summary>
        /// 現在プレイしているバトルBGMの種類
        /// </summary>
        private BgmPlayType playingBGMType;
        /// <summary>
        /// 現在プレイしているバトルBGMの種類
        /// </summary>
		public BgmPlayType playingBGMPattern { get; set; }

        [SerializeField]
        private Dictionary<BgmPattern, AudioClip> _bgmList = new Dictionary<BgmPattern, AudioClip>();
        private Dictionary<SePattern, AudioClip> _seList = new Dictionary<SePattern, AudioClip>();
        /// <summary>
        /// Holds unique patterns from oldest (index 0) to newest, at most SE_CACHE_LIMIT of them.
        /// </summary>
        private List<SePattern> seHistory = new List<SePattern>();
        /// <summary>
        /// Also the number of cached SE clips that UnloadUnusedSEs allows.
        /// </summary>
        private const int SE_CACHE_LIMIT = 10;

        [SerializeField]
        private AudioSource _bgmSource1;
        [SerializeField]
        private AudioSource _bgmSource2;

        public float BGMFadeTime = 3.0f;     // BGMのクロスフェードの時間
        /// <summary>
        /// The fade flags and elapsed timers that TempVolumeCheck advances; each timer resets to
        /// zero when its fade ends.
        /// </summary>
        private bool isFadein = false;
        private bool isFadeout = false;
        private float fadeInTime = 0.0f;
        private float fadeOutTime = 0.0f;

        private AudioSource _currentBGMSource;
        private AudioSource _stopBGMSource;
        private AudioSource fadeInBGMSource = new AudioSource();
        private AudioSource fadeOutBGMSource = new AudioSource();

        private float _bgmVolume = 0.6f;

        /// <summary>
        /// Crossfade multipliers for _bgmSource1 and _bgmSource2, in the same order.
        /// </summary>
        private float _bgmTempVolume1 = 1.0f;
        private float _bgmTempVolume2 = 1.0f;

        /// <summary>
        /// The quiet fade scales both sources through the single factor _bgmQuietVolume.
        /// </summary>
        private bool isQuietFadein = false;
        private bool isQuietFadeout = false;
        private float quietFadeInTime = 0.0f;
        private float quietFadeOutTime = 0.0f;
        private float _bgmQuietVolume = 1.0f;

        private float _seVolume = 0.6f;

        [SerializeField]
        private AudioSource _seSource;
        [SerializeField]
        private AudioSource _seLoopSource;
        /// <summary>
        /// Set by PlaySE(pattern, SePlayType) and read by PlaySE(pattern, bool) to pick the loop
        /// source; it keeps its value until the next call of the former.
        /// </summary>
        public bool isSeLoopPlay = false;

        private int leanId;

        //1frame内に同一SEを重複して発生させないためのフラグ
        private Dictionary<SePattern, float> _singularSeExpireTime = new Dictionary<SePattern, float>();

        public static string SE_3DEffect = "SE_3DEffect";



        /// <summary>
        /// Tracking state for CheckAndPlayWaitBGM: bfrtime and bfrclip are the last playback time
        /// and the clip it was read from; bfrType is the play type last seen at the queue head;
        /// bfrCrossFadeDelay counts seconds since that type changed (0 means not counting); bfrFlag
        /// is true while that wait runs.
        /// </summary>
        float bfrtime = 0;
        AudioClip bfrclip;
        BgmPlayType bfrType = BgmPlayType.FirstMain;
        float bfrCrossFadeDelay = 0;
        bool bfrFlag = false;

        /// <summary>
        /// Set to None by StopBGM; PlayBGM ignores a request for the pattern that is already
        /// current.
        /// </summary>
        public BgmPattern currentBGM { get; set; }

        public float BGMVolume
        {
            get { return _bgmVolume; }
            set
            {
                _bgmVolume = value;
                // Applies the new value to both BGM sources at once, multiplied by their current
                // fade factors.
                UpdateAllVolume();
            }
        }

        public float SEVolume
        {
            get { return _seVolume; }
            set
            {
                _seVolume = value;
                if (_seSource != null)
                {
                    _seSource.volume = _seVolume;
                }
                if (_seLoopSource != null)
                {
                    _seLoopSource.volume = _seVolume;
                }
            }
        }

        public delegate void SoundHandler(AudioClip audioClip, object data);
        public override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
                   
            // With playingBGMType at FirstMain and no clip on _bgmSource1, CheckAndPlayWaitBGM
            // starts the first loaded queued pattern straight away.
            playingBGMPattern = BgmPlayType.None;
            playingBGMType = BgmPlayType.FirstMain;

            _currentBGMSource = _bgmSource1;
        }
        public override void Start()
        {
            base.Start();
            // The saved settings (0.5 if none are saved) replace the 0.6 set in the field
            // initializers.
            BGMVolume = PlayerPrefs.GetFloat(PPKey.BgmVolume, 0.5f);
            SEVolume = PlayerPrefs.GetFloat(PPKey.SeVolume, 0.5f);
        }

        void Update()
        {
            // Restarts the loop SE whenever it has stopped but still holds a clip; SeLoopStop
            // clears the clip to end this.
            if (_seLoopSource.clip != null && !_seLoopSource.isPlaying)
            {
                _seLoopSource.Play();
            }

            // Both of these call UpdateAllVolume, so BGM volumes are rewritten every frame even
            // when no fade is running.
            TempVolume();
            QuietVolume();

            if (_singularSeExpireTime.Count == 0) return;

            var now = Time.time;            
            // Copies the keys first, because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            var seList = new List<SePattern>(_singularSeExpireTime.Keys);
            foreach (var se in seList)
            {
                var expire = _singularSeExpireTime[se];
                if (expire <= now)
                {
                    _singularSeExpireTime.Remove(se);
                }
            }
        }

        void FixedUpdate()
        {
            // These guards ensure index 0 of the queue and of its list exist before
            // CheckAndPlayWaitBGM reads them.
            if(waitBgmUnitList.Count == 0){
                return;
            }            
            if(waitBgmUnitList[0].bgmList.Count == 0){
                return;
            }            
            CheckAndPlayWaitBGM();
        }
        void CheckAndPlayWaitBGM(){
            // If the head clip hasn't loaded yet (for example, a bundle download is still
            // running), this step does nothing and the check repeats next FixedUpdate.
            if(!_bgmList.ContainsKey(waitBgmUnitList[0].bgmList[0])){
                return;
            }            
            // Startup case: nothing has played yet, so the first queued pattern starts at once
            // with a crossfade.
            if(playingBGMType == BgmPlayType.FirstMain && _currentBGMSource.clip == null){
                PlayBGM(waitBgmUnitList[0].bgmList[0], true, 1f,false);                
				FirstWaitBGMRemove();
            }
            // FirstWaitBGMRemove above may have emptied the queue.
            if(_currentBGMSource.clip == null || waitBgmUnitList.Count == 0){
                return;
            }
            // A new clip resets bfrtime so that the wrap check doesn't compare against the
            // previous clip's position.
            if(bfrclip != _currentBGMSource.clip){
                bfrtime = 0;
                bfrclip = _currentBGMSource.clip;
            }
            // ワンショットからループに変更する場合
            if(bfrType != waitBgmUnitList[0].type){
                // The counter starts at one step's deltaTime so that the increment at the end of
                // this method keeps it growing; the current track starts fading out now.
                bfrFlag = true;
                bfrType = waitBgmUnitList[0].type;
                bfrCrossFadeDelay = Time.deltaTime;
                StopBGM(true, crossFadeDelay);
            }
            // クロスフェードに変更したのでクロスフェード処理
            if(bfrCrossFadeDelay > crossFadeDelay){
                // Example: crossFadeDelay 2 with a 0.02 s fixed step, so the counter passes 2
                // after about 100 steps. The head then starts on the other source and fades in
                // while the old one has already been fading out.
                bfrCrossFadeDelay = 0;
                playingBGMType = waitBgmUnitList[0].type;
                bfrFlag = false;
                PlayBGM(waitBgmUnitList[0].bgmList[0], true, crossFadeDelay, false, false);
                FirstWaitBGMRemove();
                bfrtime = 0;
            }
            // ループ変更なし              
            else if(!bfrFlag){
                // 曲最後までいった または 一度、time<bfrtimeになった場合
                if(_currentBGMSource.time > _currentBGMSource.clip.length - 0.05f ||  _currentBGMSource.time < bfrtime){
                    // Example: for a 30 s clip, a time of 29.97 passes 29.95 and triggers this; so
                    // does a time below the last reading when a looping clip restarts. The next
                    // pattern plays on the same source with no fade. If it equals currentBGM,
                    // PlayBGM returns early but the head is still removed.
                    PlayBGM(waitBgmUnitList[0].bgmList[0], false, 0f, false, true);                
                    FirstWaitBGMRemove();
                    bfrtime = 0;
                }          
            }
            if(bfrCrossFadeDelay > 0){
                bfrCrossFadeDelay += Time.deltaTime;
            }
            // Saved so that the next step can tell whether the playback time went backwards.
            bfrtime = _currentBGMSource.time;
        }
        void FirstWaitBGMRemove(){
            // Index 0 holds the first occurrence of its own value, so Remove drops exactly the
            // head.
            waitBgmUnitList[0].bgmList.Remove(waitBgmUnitList[0].bgmList[0]);       
            if(waitBgmUnitList[0].bgmList.Count == 0){
                waitBgmUnitList.Remove(waitBgmUnitList[0]);       
            }            
            if(waitBgmUnitList.Count >0){
                // While more entries wait, the current clip isn't set to repeat, so the end or
                // wrap check can hand over to the next one.
                _currentBGMSource.loop = false;
            }
        }

        public void UpdateAllVolume()
        {
            // Example: master 0.5, crossfade factor 0.4, quiet factor 1 gives a source volume of
            // 0.2.
            _bgmSource1.volume = _bgmVolume * _bgmTempVolume1 * _bgmQuietVolume;
            _bgmSource2.volume = _bgmVolume * _bgmTempVolume2 * _bgmQuietVolume;
        }

        private void TempVolume()
        {
            if (isFadein)
            {
                TempVolumeCheck(ref fadeInTime, ref isFadein, true);
            }

            if (isFadeout)
            {
                TempVolumeCheck(ref fadeOutTime, ref isFadeout, false);
            }

            UpdateAllVolume();
        }

        private void TempVolumeCheck(ref float checkTime, ref bool checkFlag, bool fadeIn)
        {
            // Example: with BGMFadeTime 3, after 1.5 s the fade-in factor is 0.5. When the timer
            // passes BGMFadeTime the flag clears and the factor stays at its last interpolated
            // value.
            checkTime += Time.deltaTime;

            if (checkTime > BGMFadeTime)
            {
                checkTime = 0.0f;
                checkFlag = false;
                return;
            }
            if (fadeIn)
            {
                if (fadeInBGMSource == _bgmSource1)
                {
                    _bgmTempVolume1 = Mathf.Lerp(0.0f, 1.0f, checkTime / BGMFadeTime);
                }
                else
                {
                    _bgmTempVolume2 = Mathf.Lerp(0.0f, 1.0f, checkTime / BGMFadeTime);
                }
            }
            else
            {
                if (fadeOutBGMSource == _bgmSource1)
                {
                    _bgmTempVolume1 = Mathf.Lerp(1.0f, 0.0f, checkTime / BGMFadeTime);
                }
                else
                {
                    _bgmTempVolume2 = Mathf.Lerp(1.0f, 0.0f, checkTime / BGMFadeTime);
                }
            }
        }

        private void QuietVolume()
        {
            if (isQuietFadein)
            {
                QuietVolumeCheck(ref quietFadeInTime, ref isQuietFadein, true);
            }

            if (isQuietFadeout)
            {
                QuietVolumeCheck(ref quietFadeOutTime, ref isQuietFadeout, false);
            }

            UpdateAllVolume();
        }

        private void QuietVolumeCheck(ref float checkTime, ref bool checkFlag, bool fadeIn)
        {
            // Works like TempVolumeCheck, but sets one factor shared by both sources instead of a
            // per-source factor.
            checkTime += Time.deltaTime;

            if (checkTime > BGMFadeTime)
            {
                checkTime = 0.0f;
                checkFlag = false;
                return;
            }
            if (fadeIn)
            {
                _bgmQuietVolume = Mathf.Lerp(0.0f, 1.0f, checkTime / BGMFadeTime);
            }
            else
            {
                _bgmQuietVolume = Mathf.Lerp(1.0f, 0.0f, checkTime / BGMFadeTime);
            }
        }

        // SetBgmList ... リストに追加
        public void SetBgmList(BgmPattern[] patternList)
        {
            // Patterns already cached are skipped. Paths that contain the one fixed Resources path
            // load synchronously; every other path is downloaded by a coroutine, so playback waits
            // until that download fills _bgmList.
            foreach (var pattern in patternList)
            {
                if (_bgmList.ContainsKey(pattern))
                {
                    continue;
                }
                string path = SoundPath.GetBgmPath(pattern);
                if (path != string.Empty && path != null)
                {
                    if(path.Contains("Sound/GLM_Music/GLM01_Main")){
                        _bgmList[pattern] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
                    }
                    else{
                        var assetsBundleObj = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
                        StartCoroutine(assetsBundleObj.DownloadBgmBundle("AssetBundleLocal/" + path + ".mp3", path, _bgmList, pattern));
                    }
                }
            }
        }

        // Bgm削除
        public void UnloadUnusedBgms(){
            // Keeps only the patterns in the head wait unit. Every other entry is removed,
            // including the pattern just started unless it is still queued; the playing source
            // keeps its own clip reference.
            List<BgmPattern> minusList = new List<BgmPattern>();
            List<BgmPattern> removeList = new List<BgmPattern>();
            if(waitBgmUnitList.Count != 0){
                minusList.AddRange(waitBgmUnitList[0].bgmList);
            }
            foreach (KeyValuePair<BgmPattern, AudioClip> item in _bgmList)
            {
                if( !minusList.Contains(item.Key) ){
                    removeList.Add(item.Key);
                }
            }
            foreach (var pattern in removeList)
            {
                _bgmList.Remove(pattern);
                Debug.Log("remove BGM cache:" + pattern);
            }
        }

        // BGM鳴らす
        // clearWaitList : 待機リストをクリアするかどうかの値
        // isChangeLoopBGM : trueのときは再生ソースを切り替えずに現在のソースで再生する
        public void PlayBGM(BgmPattern pattern,bool isCrossFade,float duration, bool clearWaitList = true,bool isChangeLoopBGM = false)
        {      
            // Direct calls cancel the queue by default; queue-driven calls from
            // CheckAndPlayWaitBGM pass false so the queue is kept.
            if(clearWaitList){
                waitBgmUnitList.Clear();
            }
            if (currentBGM == pattern)
            {
                Debug.Log("CancelBGM:" + pattern);
                return;
            }

            // With a crossfade, the old source is marked for fade-out here before the other source
            // is chosen for fade-in.
            StopBGM(isCrossFade, duration,isChangeLoopBGM);

            if(isChangeLoopBGM){
                // Reuses the current source; the queue passes isCrossFade false here, so the clip
                // is swapped without fades.
                currentBGMPlay(pattern,isCrossFade);
            } else {
                if (isCrossFade)
                {
                    _currentBGMSource = getNoCurrentBGMSource();
                }
                currentBGMPlay(pattern,isCrossFade);
            }


            UnloadUnusedBgms();
        }

        public void currentBGMPlay(BgmPattern pattern,bool isCrossFade){
            currentBGM = pattern;

            Debug.Log("Play BGM:" + currentBGM);

            // The pattern must already be in _bgmList; indexing a missing key throws
            // KeyNotFoundException.
            _currentBGMSource.clip = _bgmList[pattern];

            _currentBGMSource.loop = true;
            _currentBGMSource.Play();

            if (isCrossFade)
            {
                // TempVolumeCheck then ramps this source's factor up from 0 over BGMFadeTime.
                isFadein = true;
                fadeInBGMSource = _currentBGMSource;
            }
        }
        public AudioSource getNoCurrentBGMSource()
        {
            if (_currentBGMSource == _bgmSource1)
            {
                return _bgmSource2;
            }
            else
            {
                return _bgmSource1;
            }
        }

        public void PlayLoopBGM(BgmPlayType bType = BgmPlayType.NormalMain){
            // NormalMain is ignored while FirstMain is the active type, and so is a repeat request
            // for the active type. Either way the queue is left untouched.
            if(bType == BgmPlayType.NormalMain && playingBGMPattern == BgmPlayType.FirstMain){
               return;
            }
            if(playingBGMPattern == bType){
               return;
            }
            waitBgmUnitList.Clear();
            playingBGMPattern = bType;

            var bgmUnit = bgmUnitList.Find((a)=>{
                return a.type == bType;
            });
            if(bgmUnit == null){
                return;
            }
            // Copies the unit's list, so consuming the queue never changes bgmUnitList.
            waitBgmUnitList.Add(new WaitBgmUnit{
                type = bgmUnit.type,
                bgmList = new List<BgmPattern>(bgmUnit.bgmList)
            });

            
            for (var i = 0; i < bgmUnit.bgmList.Count; i++){
                SetBgmList(new BgmPattern[] { bgmUnit.bgmList[i] });
            }
        }
        public void StopBGM()
        {
            // Fades out the current track.
            StopBGM(true, 2.0f);
        }
        public void StopBGM(bool isFade, float duration, bool isChangeLoopBGM = false)
        {
			Debug.Log ("Call Stop BGM" + currentBGM);
            // Does nothing when no track is current. Afterwards currentBGM is None, so the next
            // PlayBGM with the same pattern isn't treated as a repeat.
            if (currentBGM != BgmPattern.None)
            {
				Debug.Log ("Stop BGM : " + currentBGM);
                if (isFade)
                {
                    isFadeout = true;
                    fadeOutBGMSource = _currentBGMSource;
                }
                else
                {
                    _currentBGMSource.Stop();
                }

                currentBGM = BgmPattern.None;
            }
        }

        // BGMを小さくして、duration秒後にBGMを元に戻します。
        public void MakeQuietBGM(float duration)
        {
            // The fade-out takes BGMFadeTime. The fade-in starts duration seconds after this call,
            // not after the fade-out ends.
            isQuietFadeout = true;

            LeanTween.delayedCall(duration, () =>
            {
                isQuietFadein = true;
            });
        }

        // SetSe ... リストに追加
        public void SetSE(SePattern pattern)
        {
            // Loads synchronously from Resources; a null or empty path adds nothing.
            if (!_seList.ContainsKey(pattern))
            {
                string path = SoundPath.GetSePath(pattern);
                if (path != string.Empty && path != null)
                {
                    _seList[pattern] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
                }
            }
        }

        public void SetSeList(SePattern[] patternList)
        {
            // Dictionaryにあるか探す
            foreach (var pattern in patternList)
            {
                if (!_seList.ContainsKey(pattern))
                {
                    string path = SoundPath.GetSePath(pattern);
                    if (path != string.Empty && path != null)
                    {
                        _seList[pattern] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
                    }
                }
            }
        }

        // GetSE ... リストにあるかどうか探す ... AudioClipを返す
        public AudioClip GetSE(SePattern pattern)
        {
            if (_seList.ContainsKey(pattern))
            {
                return _seList[pattern];
            }
            return null;
        }

        public void UnloadSE(SePattern pattern)
        {
            if (_seList.ContainsKey(pattern))
            {
                _seList.Remove(pattern);
            }
        }
        private void AddSeHistory(SePattern ptn)
        {
            // Keeps the history in recent-use order: the pattern moves to the end, and at 10
            // entries the oldest (index 0) is dropped first.
            seHistory.RemoveAll((a) => { return a == ptn; });
			if (seHistory.Count >= SE_CACHE_LIMIT) seHistory.Remove(seHistory[0]);
            seHistory.Add(ptn);
        }
        public void UnloadUnusedSEs()
        {
            // Example: 13 cached with a limit of 10 removes 3 patterns not in the history, in
            // dictionary order. The history holds at most 10, so there are always enough
            // candidates.
            if (_seList.Count <= SE_CACHE_LIMIT) return;

            var numToDel = _seList.Count - SE_CACHE_LIMIT;
            var remove_list = new List<SePattern>();
            foreach (KeyValuePair<SePattern, AudioClip> item in _seList)
            {
                if (!seHistory.Contains(item.Key))
                {
                    remove_list.Add(item.Key);
                    numToDel--;
                    if (numToDel <= 0) break;
                }
            }
            foreach (var pattern in remove_list)
            {
                _seList.Remove(pattern);
                Debug.Log("remove SE cache:" + pattern);
            }
        }

        public bool hasSE(SePattern pattern)
        {
            if ((_seList != null))
            {
                return _seList.ContainsKey(pattern);
            }
            return false;
        }

        // SE止める
        public void StopSE()
        {
            if (_seSource != null)
            {
                _seSource.Stop();
                _seSource.time = 0.0f;
                _seSource.clip = null;
            }
        }

        // SE鳴らす
        public void PlaySE(SePattern pattern, SePlayType SeLoop = SePlayType.Once)
        {
            // Sets the loop mode, then plays without single-instance suppression.
            if (SeLoop == SePlayType.Loop)
            {
                isSeLoopPlay = true;
            }
            else
            {
                isSeLoopPlay = false;
            }

            //鳴らす
            PlaySE(pattern, false);
        }

		public void PlayMiddleSE(){
        }
		
        // SEを鳴らす
        public void PlaySE(SePattern pattern, bool isSingularSe)
        {
            // 履歴の更新
            AddSeHistory(pattern);

            // リストとAudioClipを読み込み直す
            if (!_seList.ContainsKey(pattern))
            {
				// The coroutine calls this method again once the clip is cached.
				StartCoroutine (CoLoadSE (pattern, isSingularSe));
                return;
            }

            AudioClip clip = GetSE(pattern);
            Debug.Log("Play SE:" + pattern);

            // While an entry is unexpired, the same SE is skipped even when this call isn't
            // singular; only singular calls add entries.
            if (_singularSeExpireTime.ContainsKey(pattern))
            {
                Debug.Log("SE(" + pattern + ") is playing already.");
            }
            else
            {
                if (isSingularSe)
                {
                    _singularSeExpireTime.Add(pattern, Time.time + _seList[pattern].length);
                }

                if (isSeLoopPlay)
                {
                    PlaySELoop(clip);
                }
                else
                {
                    _seSource.PlayOneShot(clip);
                }
            }

            // The pattern just played is in the history, so this eviction keeps it.
            UnloadUnusedSEs();
		}

		public IEnumerator CoLoadSE(SePattern pattern, bool isSingularSe){
			// Loads synchronously, so the key is usually there at the first check. Otherwise it
			// polls once per second, up to 60 times, and then gives up without playing.
			SetSeList (new SePattern[]{ pattern });

			int waitcount = 60;
			while (waitcount > 0) {
				if (_seList.ContainsKey (pattern)) {
					break;

				}
				waitcount--;
				yield return new WaitForSeconds (1.0f);
			}
			if (waitcount <= 0) {
				yield break;
			}
			PlaySE (pattern, isSingularSe);
		}
        // SEを鳴らす
        public void PlaySE(AudioClip audioClip)
        {
            if (_seSource != null && audioClip != null)
            {
                _seSource.PlayOneShot(audioClip);
            }
            else
            {
                Debug.Log("Audio Clip is Null");
            }
        }

        /// <summary>
        /// Unlike PlaySE(AudioClip), this sets the source's clip, so StopSE can stop it and clear
        /// it.
        /// </summary>
        public void PlayAudio(AudioClip audioClip)
        {
            if (_seSource != null && audioClip != null)
            {
                _seSource.clip = audioClip;
                _seSource.Play();
            }
            else
            {
                Debug.Log("Audio Clip is Null");
            }
        }

        /// <summary>
        /// Update restarts this clip whenever it stops; only SeLoopStop ends it.
        /// </summary>
        public void PlaySELoop(AudioClip audioClip)
        {
            if (_seLoopSource != null && audioClip != null)
            {
                _seLoopSource.clip = audioClip;
                _seLoopSource.Play();
            }
            else
            {
                Debug.Log("Audio Clip is Null");
            }
        }

        public void SeLoopStop()
        {
            _seLoopSource.Stop();
            _seLoopSource.clip = null;
        }

        public  void PlayBGM(BgmPattern pattern)
        {
            // Plays without a crossfade and clears the queue, because clearWaitList defaults to
            // true.
            PlayBGM(pattern, false, 3f);
        }

        public void AddWaitLoopBGM(BgmPlayType bType){

            var bgmUnit = bgmUnitList.Find((a) =>
            {
                return a.type == bType;
            });
            if (bgmUnit == null)
            {
                return;
            }

            SetBgmList(bgmUnit.bgmList.ToArray());
            // With an empty waitBgmUnitList a new unit of this type is queued first.
            if (waitBgmUnitList.Count == 0)
            {
                waitBgmUnitList.Add(new WaitBgmUnit { type = bType });
            }
            // When the queue already has a head unit, the patterns are appended to it and play
            // under its type, whatever bType is.
            waitBgmUnitList[0].bgmList.AddRange(bgmUnit.bgmList);
        }
    }
}
