/*
 * Runs the loading screen that comes before the city scene. It downloads a resource file list and,
 * when one is listed, a resource zip. It then connects to the server, syncs config, logs in, loads
 * map data and loads the city scene. SetData starts the ProcessLogic coroutine, which waits on
 * flags (_resDownloaded, connected, configComplete, loginComplete) that are set by download
 * callbacks, the CONNECTED notification, server replies and worker threads. The progress bar jumps
 * to fixed milestones as each stage ends, with tweens filling the gaps while a stage waits. Config
 * blobs are cached in PlayerPrefs as Base64 and sent to the server as MD5 hashes; a failed read
 * clears that cache and retries.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UI;
using UI.main;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Text;
using config;
using nornera.proto;
using manager;
using bundleload;

namespace UI.main
{
    /// <summary>
    /// View bound to the UILoading component that InitUI takes from the scene's UIPanel; all UI
    /// access below goes through that component.
    /// </summary>
    public class LoadingView : BaseView<UILoading>
    {
        /// <summary>
        /// Progress-bar milestones on the 0–100 scale of UI.loading. The bar sits at 5 after
        /// connecting, tweens toward 60 during config, 70 during login and 85 during map data, and
        /// TimeProgress covers the last 15 from scene-load progress.
        /// </summary>
        private const float CONNECT_LOADING = 5;
        private const float CONFIG_LOADING = 60;
        private const float LOGIN_LOADING = 70;
        private const float DATA_LOADING = 85;
        /// <summary>
        /// Tips are removed once shown, so none repeats until the list is refilled.
        /// </summary>
        readonly List<string> _gameTipsArray = new List<string>();
        /// <summary>
        /// Filled by _initNetworkTips from key=value lines; keys are NewworkTipTextKey names as
        /// returned by ToString().
        /// </summary>
        private readonly Dictionary<string, string> _networkTipsDict = new Dictionary<string, string>();
        /// <summary>
        /// Set only by _connected; _network busy-waits on it after each Connect().
        /// </summary>
        private bool connected = false;
        private NetworkManager networkManager;
        private LocaleManager localeManager;
        private bool _startGameHelpTip = false;
        private GameObject _spineAnimation = null;
        private bool _spineStoped = false;
        /// <summary>
        /// ProcessLogic waits on this. The success, unzip-failure and no-zip paths set it; a failed
        /// zip download or an exhausted file-list retry does not, so loading stays parked behind
        /// the dialog.
        /// </summary>
        private bool _resDownloaded = false; //res download zip successfulled
        /// <summary>
        /// Set by either button of the failure dialog; afterwards _resDownloadFail no longer opens
        /// a dialog.
        /// </summary>
        private bool _resFailConfirm = false; // prevent retry click twice
        private bool _isNewGame = false;
        /// <summary>
        /// Set only when the player confirms a forced upgrade; ProcessLogic then reloads LoadScene
        /// instead of entering the city.
        /// </summary>
        private bool _isNotAllowEnterGame = false; // need upgrade
        /// <summary>
        /// Counts ChangeGameHelpTip calls once tips are enabled; a tip is shown on calls 0, 3, 6
        /// and so on.
        /// </summary>
        private float _changeTimePass = 0;
        /// <summary>
        /// Scene-load operation for CityScene; TimeProgress drives the bar from it once it is
        /// non-null.
        /// </summary>
        private AsyncOperation async;
        /// <summary>
        /// Gzip-compressed config bytes, first decoded from PlayerPrefs and then replaced by server
        /// data when sent; the hash fields hold MD5s of the cached bytes.
        /// </summary>
        private byte[] config;
        private byte[] configI18n;
        private string configHash;
        private string configI18nHash;
        private string locale;

        public LoadingView(){
        }

        /// <summary>
        /// Does not stop the animation at once: it adds a Complete handler, so the current loop
        /// finishes before the skeleton resets to its setup pose and its tracks are cleared.
        /// </summary>
        public void StopSpineAnimation()
        {
            if (_spineAnimation == null)
                return;
            var spineSke = _spineAnimation.GetComponent<Spine.Unity.SkeletonAnimation>();
            spineSke.AnimationState.Complete += (trackEntry) =>
            {
                spineSke.skeleton.SetToSetupPose();
                spineSke.AnimationState.ClearTracks();
                _spineStoped = true;
            };
        }

        void _initAllTextTip(){
            // Skips refilling when tips already exist, so a second call does not add them again.
            if (_gameTipsArray.Count == 0)
            {
                _initGameTips();
            }
            _initNetworkTips();
        }

        private void _showLoadingBarText(bool show){
            // Guards against a disposed or not-yet-built UI, where the bar or its "title" child
            // may be missing.
            if (UI != null && UI.displayObject != null && UI.loading.GetChild("title") != null){
                UI.loading.GetChild("title").visible = show;
            }
        }

        /// <summary>
        /// Leaves the current text unchanged when the key has no entry, while _getNetworkTip falls
        /// back to the key name itself.
        /// </summary>
        private void _showNetworkTip(NewworkTipTextKey key){
            var tip = key.ToString();
            if (_networkTipsDict.ContainsKey(tip)){
                UI.textTip.text = _networkTipsDict[tip];
            }
        }

        private string _getNetworkTip(NewworkTipTextKey key)
        {
            var tip = key.ToString();
            if (_networkTipsDict.ContainsKey(tip))
            {
                return _networkTipsDict[tip];
            }
            return tip;
        }

        private void _initNetworkTips(){
            var lines = UI.networkTip.text.Split('\n');
            foreach (var line in lines){
                var keyValue = line.Split('=');
                // Only lines with exactly one '=' are kept, and the first value seen for a key
                // wins; lines such as "a=b=c" or blank lines are skipped.
                if (keyValue.Length == 2 && !_networkTipsDict.ContainsKey(keyValue[0]))
                {
                    _networkTipsDict.Add(keyValue[0], keyValue[1]);
                }
            }
        }

        protected override UILoading InitUI()
        {
            // Requires a GameObject named "UIPanel" whose FairyGUI panel holds a UILoading. The
            // "as" cast yields null if the panel holds another type.
            GameObject go = GameObject.Find("UIPanel");
            var uiPanel = go.GetComponent<UIPanel>();
            UILoading view = uiPanel.ui as UILoading;
            return view;
        }

        protected override void BeforeData()
        {
            base.BeforeData();
            // Clears the icon cache only if IconManager was created, so a first launch does not
            // build it just to clear it.
            if (bundleload.IconManager.Inited())
                bundleload.IconManager.inst.Clear();
            UIManager.Inst.AddDefaultPackages();
            // Subscribes for the connection event that _network waits on; Dispose removes this
            // observer.
            GameNotification.Inst.AddObserver(NotificationType.CONNECTED, _connected);
            _initAllTextTip();
            _showLoadingBarText(false);
        }

        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(_connected);
            base.Dispose();
        }

        protected override void SetData()
        {   
            UI.versionTxt.text = Application.version;
            Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
            _initGameTips();
            UI.bgJpg.icon = "BackJpgs/back_loading";
            // The managers must be fetched before ProcessLogic starts, because _network,
            // InitConfig and Login use them.
            networkManager = GameSystem.Inst.GetManager<NetworkManager>();
            localeManager = GameSystem.Inst.GetManager<LocaleManager>();
            Timers.inst.StartCoroutine(ProcessLogic());
        }

        private void _downloadResFromWeb()
        {
            _showNetworkTip(NewworkTipTextKey.resCheck);
            var fileName = DownloadMgr.Inst.DownLoadFlistSavePath();
            var url = DownloadMgr.Inst.DownLoadFlistUrl();
            DownloadMgr.Inst.OnDownLoadStart();
            // On success ParseFlst reports zip details to _doDownlaodZip; a false result takes the
            // no-download path. Any error goes to _flistDownloadFail. The progress callback is
            // empty, so the bar does not move during the list download.
            DownloadMgr.Inst.AddDownloadEvent(url, fileName, (int errorCode, string errorMsg) => {
                if (errorCode == 0){
                    //下载成功
                    var result = DownloadMgr.Inst.ParseFlst((string fullVersion, string zipFile, int zipSize, string md5) =>{
                        _doDownlaodZip(fullVersion, zipFile, zipSize, md5);
                    });
                    if (!result){
                        _resDownloadDoNothing();
                    }
                    _showLoadingBarText(true);
                }
                else{
                    _flistDownloadFail();
                }
            }, (long curSize, long totalSize) => {
                
            });
        }

        private void _flistDownloadFail(){
            DownloadMgr.Inst.OnDownLoadFlistFail();
            // Retries recurse into _downloadResFromWeb while DownloadMgr allows it; after that the
            // only choice offered is to quit.
            if (DownloadMgr.Inst.NeedTryDownFlist()){
                _downloadResFromWeb();
            }
            else{
                //提示退出，重新打开
                var msg = _getNetworkTip(NewworkTipTextKey.networkFail);
                UIManager.Inst.PlainConfirm(msg, () =>{
                    GameSystem.Inst.Quit();
                });
                UI.loading.value = 0;
            }
        }

        private void _resDownloadFail(){
            DownloadMgr.Inst.OnDownLoadFail();
            UI.loading.value = 0;
            var msg = _getNetworkTip(NewworkTipTextKey.resDownloadFail);
            if (!_resFailConfirm){
                // The first button reloads LoadScene, which restarts the whole flow; the second
                // quits.
                UIManager.Inst.PlainConfirm(msg, () =>{
                    _resFailConfirm = true;
                    SceneManager.LoadScene("LoadScene");
                },() =>{
                    _resFailConfirm = true;
                    GameSystem.Inst.Quit();
                });
            }
        }

        private void _resUnzipFail(){
            DownloadMgr.Inst.OnUnzipFail();
            UI.loading.value = 0; 
            // Marks resources as done even though unzipping failed, so ProcessLogic goes on to the
            // network stage.
            _resDownloaded = true;
        }
        
        private void _resDownloadSuccess(string fullVersion, string md5){
            // Hands the version and MD5 to DownloadMgr before the flag releases ProcessLogic.
            DownloadMgr.Inst.OnDownLoadComplete(fullVersion, md5);
            UI.loading.value = 0;
            _resDownloaded = true;
        }

        private void _resDownloadDoNothing(){
            
            UI.loading.value = 0;
            _resDownloaded = true;
        }

        private void _doDownlaodZip(string fullVersion, string zipFile, int zipSize, string md5){
            _showNetworkTip(NewworkTipTextKey.resDownload);
            var url = DownloadMgr.Inst.DownLoadZipUrl(zipFile);
            var zipSavePath = DownloadMgr.Inst.DownLoadResZipSavePath();
            // A zip size of zero or less counts as nothing to fetch and takes the same path as a
            // file list with nothing to download.
            if (zipSize > 0){
                DownloadMgr.Inst.AddDownloadEvent(url, zipSavePath, md5, (int errorCode, string errorMsg) => {
                    if (errorCode == 0)
                    {
                        //下载成功
                        _showNetworkTip(NewworkTipTextKey.resUnzip);
                        var extractPath = DownloadMgr.Inst.UnzipDstPath();
                        DownloadMgr.Inst.UnZipFile(zipSavePath, extractPath, (errCode, errMsg) => {
                            if (errCode == 0){
                                //unzip successful
                                UI.loading.value = 100; 
                                _resDownloadSuccess(fullVersion, md5);
                            }
                            else{
                                UIManager.Inst.PlainTips("解压失败", GameTips.TIPSICON.ALERT);
                                _resUnzipFail();
                            }
                        });
                    }
                    else{
                        UIManager.Inst.PlainTips("下载zip失败", GameTips.TIPSICON.ALERT);
                        _resDownloadFail();
                    }
                }, (long curSize, long totalSize) => {
                    // Progress is capped at 99, so the bar reaches 100 only after the unzip
                    // succeeds.
                    DownloadMgr.Inst.OnDownLoadProgress(UI.loading, curSize, totalSize, 99);
                });
            }
            else{
                _resDownloadDoNothing();
            }
        }

        /// <summary>
        /// Stages run strictly in order. Login must follow InitConfig, because upgrade prompts read
        /// message text from the loaded config.
        /// </summary>
        IEnumerator ProcessLogic()
        {
            GetThing.Inst.Init();
            _downloadResFromWeb();
            while(!_resDownloaded){
                yield return null;
            }
            UI.loading.value = 0;
            yield return _network();

            UI.loading.value = CONNECT_LOADING;
            // Each tween runs during its stage and is then killed without completing; the bar is
            // set straight to the milestone. Config: from 5 to 60 over 55/8 ≈ 6.9 s.
            Tweener dataLoading = _tweenLoading(CONFIG_LOADING, 8);
            yield return InitConfig();
            DOTween.Kill(dataLoading, false);
            UI.loading.value = 60;
            
            Tweener loginLoadingTween = _tweenLoading(LOGIN_LOADING, 20);
            yield return Login();
            DOTween.Kill(loginLoadingTween, false);
            UI.loading.value = 70;

            // Purchase setup, analytics and map data run only for a player allowed to enter.
            if (!_isNotAllowEnterGame)
            {
                PurchaseManager.Inst.Init();
                AnalyticsService.Inst.AF_setCustomerUserID(data.Data.Inst.City.kingdom, data.Data.Inst.User.uid);
                if (_isNewGame){
                    AnalyticsService.Inst.AF_setCustomerLog(AF_CUSTOMER_EVENT.NewGame, null);
                }
                // Reports a completed payment only for paid totals above 0.1, sending the total as
                // revenue.
                if (data.Data.Inst.User.payDollar > 0.1){
                    AnalyticsService.Inst.AF_setCustomerLog(AF_CUSTOMER_EVENT.CompletedPayment,
                        new System.Collections.Generic.Dictionary<string, string>() {
                        {"af_revenue", data.Data.Inst.User.payDollar.ToString()}
                    });
                }
                var loginCompletedLoadingTween = _tweenLoading(DATA_LOADING, 20);
                yield return data.MapData.Inst.Init();
                DOTween.Kill(loginCompletedLoadingTween, false);
                UI.loading.value = 85;
                // Finishes only after TimeProgress allows scene activation and the load completes.
                yield return _loadCitySceneAsync();
                _saveAdid();

            }else{
                // no game entry, reload the loading scene
                SceneManager.LoadScene("LoadScene");
            }
        }

        Tweener _tweenLoading(float val, float normalize = 20)
        {
            // Duration is the remaining distance over normalize, so speed is the same whatever the
            // start value. For example, going from 70 to 85 with normalize 20 takes 15/20 = 0.75
            // s.
            return UI.loading.DoTweenValue(val, (val - (float)UI.loading.value) / normalize);
        }

        IEnumerator _network()
        {
            _showNetworkTip(NewworkTipTextKey.serverConnect);
            connected = false;
            // When Connect() returns false the wait is skipped and the coroutine carries on at
            // once.
            if(networkManager.Connect())
                while (!connected)
                    yield return null;
            UI.loading.value = 5;
            // Help tips start rotating only from here, after the connection stage.
            _startGameHelpTip = true; //服务器联通之后开始游戏提示
        }

        void _connected(Params _params)
        {
            connected = true;
        }

        void _initGameTips(){
            // Lines may keep a trailing '\r', which ChangeGameHelpTip trims when it shows them.
            _gameTipsArray.AddRange(UI.gameHelpTips.text.Split('\n'));
        }

        void ChangeGameHelpTip(){
            if (!_startGameHelpTip)
                return;
            // Picks a random remaining tip, shows it and removes it, so no tip repeats until the
            // list is refilled.
            if (_gameTipsArray.Count > 0 && _changeTimePass % 3 == 0)
            {
                int random = UnityEngine.Random.Range(0, _gameTipsArray.Count);
                UI.textTip.text = _gameTipsArray[random].TrimEnd('\r');
                _gameTipsArray.RemoveAt(random);
            }
            _changeTimePass++;
        }

        public override void TimeProgress()
        {
            if (async != null){
                // Unity holds progress at 0.9 while activation is off, so dividing by 0.9 maps
                // that range onto the last 15 points: 0.45 gives 92.5 and 0.9 gives 100.
                UI.loading.value = DATA_LOADING + 15 * async.progress / 0.9f;
                if (async.progress >= 0.9f)
                {
                    StopSpineAnimation();
                    // Allowing activation lets the load reach isDone, which ends
                    // _loadCitySceneAsync.
                    async.allowSceneActivation = true;
                }
            }
            ChangeGameHelpTip();
        }

        IEnumerator _loadCitySceneAsync () {
            async = SceneManager.LoadSceneAsync("CityScene");
            // Activation is held so the bar and the Spine stop can finish before the scene
            // switches; TimeProgress releases it.
            async.allowSceneActivation = false;
            while (!async.isDone) {
                yield return null;
            }
        }

        IEnumerator _readConfig(){
            bool complete = false;
            locale = localeManager.Language;
            var configString = PlayerPrefs.GetString("config");
            var configI18nString = PlayerPrefs.GetString("config_" + locale);
            // Base64 decoding and MD5 hashing run on a worker thread; the coroutine polls the flag
            // each frame so the main thread keeps rendering.
            var thread = new Thread(()=>{
                config = Convert.FromBase64String(configString);
                configI18n = Convert.FromBase64String(configI18nString);
                configHash = CryptoUtils.Md5(config);
                configI18nHash = CryptoUtils.Md5(configI18n);
                complete = true;
            });
            thread.Start();
            while (!complete){
                yield return null;
            }
        }

        /// <summary>
        /// The server replies SUCCESS with new blobs, CONFIG_NO_CHANGE when the hashes match, or
        /// another code. In every case the data now in memory is decompressed and parsed. A parse
        /// or request error clears both PlayerPrefs caches and calls InitConfig again, so the next
        /// attempt starts from an emptied cache.
        /// </summary>
        IEnumerator InitConfig(){
            bool configComplete = false;
            bool retry = false;
            yield return _readConfig();
            try
            {
                // Both stores are cleared before the request so stale entries do not mix with the
                // newly read config.
                data.LocalCache.Inst.Clear();
                global::config.Config.Inst.Clear();
                var req = new ConfigReq()
                {
                    configHash = this.configHash,
                    configI18nHash = this.configI18nHash,
                    locale = this.locale
                };
                networkManager.HandleProcess(MsgId.ID_CONFIG, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = ProtoUtils.ParseFrom<ConfigResp>(pbByteData);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // Each blob is replaced and cached only when the server sends non-empty
                        // data, so a reply carrying just one blob keeps the other from the cache.
                        if (resp.config != null && resp.config.Length > 0){
                            this.config = resp.config;
                            PlayerPrefs.SetString("config", Convert.ToBase64String(this.config));
                            LogUtils.D("fetch config remote");
                        }   
                        if (resp.configI18n != null && resp.configI18n.Length > 0)
                        {
                            configI18n = resp.configI18n;
                            PlayerPrefs.SetString("config_" + locale, Convert.ToBase64String(resp.configI18n));
                            LogUtils.D("fetch i18n config remote");
                        }
                    }
                    else if(resp.code == RetCode.CONFIG_NO_CHANGE){
                        LogUtils.D("fetch all config local");
                    }else
                    {
                        LogUtils.D("fetch config error");
                    }
                    // Parsing runs off the main thread. configComplete is set whether it succeeds
                    // or fails, so the coroutine always resumes when the thread finishes.
                    var thread = new Thread(() => {
                        try
                        {
                            global::config.Config.Inst.Read(Decompress(this.config), Decompress(configI18n));
                            global::config.Config.Inst.InitCustom();
                        }
                        catch (Exception ex)
                        {
                            LogUtils.E(ex);
                            retry = true;
                        }
                        configComplete = true;
                    });
                    thread.Start();
                });
            }
            catch (Exception e){
                // Covers exceptions thrown while clearing stores or building and sending the
                // request; the coroutine then retries as a parse failure does.
                LogUtils.E(e);
                PlayerPrefs.DeleteKey("config");
                PlayerPrefs.DeleteKey("config_" + locale);
                retry = true;
                configComplete = true;
            }
            while (!configComplete){
                yield return null;
            }
            if (retry){
                PlayerPrefs.DeleteKey("config");
                PlayerPrefs.DeleteKey("config_" + locale);
                yield return InitConfig();
            }
        }

        /// <summary>
        /// Uses the stored passport first, then the device id, then a new GUID; "n/a" from the
        /// device is treated as no id. The GUID is not stored here, so it persists only if the
        /// server returns a passport that Login saves.
        /// </summary>
        string _getPassport(){
            string passport = PlayerPrefs.GetString("passport");
            if(string.IsNullOrEmpty(passport)){
                passport = SystemInfo.deviceUniqueIdentifier;
            }
            if (string.IsNullOrEmpty(passport) || passport == "n/a")
            {
                passport = Guid.NewGuid().ToString();
            }
            return passport;
        }

        IEnumerator Login(){
            bool loginComplete = false;
            data.Data.Inst.Clear();
            var apkPlatform = "other";
            switch(Application.platform){
                case RuntimePlatform.Android:
                    apkPlatform = "android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    apkPlatform = "ios";
                    break;
            }
            var version = Application.version;
            int major = 0;
            int minor = 0;
            int build = 0;
            try{
                // "1.2.3" gives 1, 2 and 3. For a shorter or non-numeric version the exception is
                // only logged: parts parsed before the failure keep their values and the rest stay
                // 0, so "1.2" gives 1, 2 and 0.
                var versions = version.Split('.');
                major = int.Parse(versions[0]);
                minor = int.Parse(versions[1]);
                build = int.Parse(versions[2]);
            }catch(Exception e){
                LogUtils.D(e.Message);
            }
            
            var req = new LoginReq()
            {
                uid = PlayerPrefs.GetInt("uid"),
                bindingPassport = PlayerPrefs.GetString("bindingPassport"),
                passport = _getPassport(),
                locale = localeManager.Language,
                apkPlatform = apkPlatform,                
                deviceToken = PlayerPrefs.GetString("deviceToken"),
                timestamp = GameUtils.NowLocalWithoutTimeOffset(),
                deviceModel = SystemInfo.deviceModel,
                version = version,
                v1 = major,
                v2 = minor,
                v3 = build
            };
            networkManager.HandleProcess(MsgId.ID_LOGIN, req.ToArray(), (byte[] pbByteData) =>
            {
                AnalyticsService.Inst.LogLogin();
                var loginResp = ProtoUtils.ParseFrom<LoginResp>(pbByteData);
                // For SUCCESS or an upgrade notice: the APK URL is kept, a server-issued passport
                // replaces the stored one and drops the cached uid, and bindingPassport is kept
                // only for a binding-passport login.
                if (loginResp.code == RetCode.SUCCESS || loginResp.code == RetCode.VERSION_UPGRADE_NOTICE){
                    data.LocalCache.Inst.ApkUrl = loginResp.apkUrl;
                    if (!String.IsNullOrEmpty(loginResp.passport)){
                        PlayerPrefs.SetString("passport", loginResp.passport);
                        PlayerPrefs.DeleteKey("uid");
                    }
                    if (loginResp.loginType != LoginResp.LoginType.BINDING_PASSPORT){
                        PlayerPrefs.DeleteKey("bindingPassport");
                    }
                    // User data is filled on a worker thread, which also sets loginComplete. With
                    // an upgrade notice it starts from the callback passed as UpgradeConfirm's
                    // last argument instead of starting at once.
                    Thread userThread = new Thread(() =>
                    {
                        data.Data.Inst.TimeOffset = loginResp.timeOffset;
                        data.Data.Inst.Init(loginResp.userData);
                        data.Data.Inst.Init(loginResp.userListData);
                        data.Data.Inst.Init(loginResp.unionData);
                        data.Data.Inst.Init(loginResp.unionListData);
                        data.Data.Inst.Init(loginResp.customData);
                        data.Data.Inst.Init(loginResp.customListData);
                        _isNewGame = loginResp.loginType == LoginResp.LoginType.NEW_USER;
                        loginComplete = true;
                    });
                    if(loginResp.code == RetCode.VERSION_UPGRADE_NOTICE){
                        string upgradeLog = string.Empty;
                        if (!string.IsNullOrEmpty(loginResp.changeLog)){
                            upgradeLog = loginResp.changeLog;
                        }
                        else{
                            // Falls back to the config's notice text, turning literal "\n"
                            // sequences into newlines; this needs InitConfig to have run.
                            upgradeLog = global::config.Config.Inst.MessageTextHash[MessageKey.Upgrade_notice.ToString()].Text.Replace("\\n","\n");
                        }
                        
                        manager.UIManager.Inst.UpgradeConfirm(upgradeLog, ()=>{
                            if (!string.IsNullOrEmpty(data.LocalCache.Inst.ApkUrl)){
                                Application.OpenURL(data.LocalCache.Inst.ApkUrl);
                            }
                        }, false, () => {
                            userThread.Start();
                        });
                    }else{
                        userThread.Start();
                    }
                }else if(loginResp.code == RetCode.VERSION_UPGRADE_FORCE){
                    string upgradeLog = string.Empty;
                    if (!string.IsNullOrEmpty(loginResp.changeLog))
                    {
                        upgradeLog = loginResp.changeLog;
                    }
                    else
                    {
                        upgradeLog = global::config.Config.Inst.MessageTextHash[MessageKey.Upgrade_notice.ToString()].Text.Replace("\\n", "\n");
                    }
                    // For a forced upgrade the confirm callback marks the game as not enterable,
                    // ends the login wait and opens the APK URL when one is set.
                    manager.UIManager.Inst.UpgradeConfirm(upgradeLog, () =>
                    {
                        _isNotAllowEnterGame = true;
                        loginComplete = true;
                        if (!string.IsNullOrEmpty(data.LocalCache.Inst.ApkUrl))
                        {
                            Application.OpenURL(data.LocalCache.Inst.ApkUrl);
                        }
                    }, true);
                }else{
                    // Other codes are reported and loginComplete is not set, so the coroutine
                    // keeps waiting.
                    ReportNetError(loginResp.code);
                }
            });
            while (!loginComplete)
                yield return null;
        }

        /// <summary>
        /// Inflates gzip data in 1 KB chunks into memory and decodes the whole result as UTF-8.
        /// </summary>
        string Decompress(byte[] zippedData)
        {
            var inData = new MemoryStream(zippedData);
            var gzip = new GZipStream(inData, CompressionMode.Decompress);
            var outData = new MemoryStream();
            byte[] buffer = new byte[1024];
            while (true){
                int bytesRead = gzip.Read(buffer, 0, buffer.Length);
                if (bytesRead <= 0){
                    break;
                }
                else{
                    outData.Write(buffer, 0, bytesRead);
                }
            }
            gzip.Close();
            return Encoding.UTF8.GetString(outData.ToArray());
        }

        void _saveAdid()
        {
            // The id is sent only if the connection is still up when the async result arrives; the
            // request passes no reply handler.
            Application.RequestAdvertisingIdentifierAsync((_adid, trackable, error) => {
                if(networkManager.IsConnected){
                    var msg = new SaveAdidReq()
                    {
                        adid = _adid
                    };
                    networkManager.HandleProcess(MsgId.ID_SAVE_ADID, msg.ToArray());
                }
            });
        }
    }
}
