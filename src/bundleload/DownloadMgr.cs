/*
 * Decides whether a resource update is needed, picks the package to fetch, and builds the URLs and
 * local paths involved. DownloadMgr is a singleton created on first use. ParseFlst compares a
 * downloaded file list against a version and MD5 pair stored beside the unzipped resources, then
 * reports either a diff package or the full package through a callback. AddDownloadEvent hands the
 * transfer to Loom.RunAsync as a DownloadThreadEvent, and OnDownLoadComplete stores the new pair
 * so the next comparison matches. A retry counter shared by NeedTryDownFlist, OnDownLoadFlistFail
 * and DownLoadFlistUrl switches the file-list address after the first failure.
 */
namespace bundleload {
    using FairyGUI;
    using manager;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UI.main;
    using UnityEngine;

    /// <summary>
    /// Result codes grouped by sign: negative values for zip copy and extraction failures, zero for
    /// success, and positive values for name resolution, HTTP and file download failures.
    /// </summary>
    public class DownloadErrCode {

        public const int ZIP_COPY_FAIL = -3;
        public const int ZIP_EXTRA_EXCEPITON = -2;
        public const int ZIP_EXTRA_ERR = -1;
        public const int SUCC = 0;
        public const int NAME_RESOLUTION_FAILURE = 1;
        public const int HTTP_WEB_EXCEPTION = 2;
        public const int DOWNLOAD_FILE_EXCEPTION = 3;
    }

    public class ThreadEventType {

        public const string DOWNLOAD = "Download";
        public const string HTTPCLIENT = "HttpClient";
        public const string EXTRAZIP = "ExtraZip";
    }

    public abstract class AbstractThreadEvent {

        public string Key;
    }

    /// <summary>
    /// Read-only pair taken from the maintenance file, an integer end time and a content string,
    /// both set only through the constructor.
    /// </summary>
    public class MaintainInfo {

        private int endtime;
        private string content;

        public MaintainInfo(int endtime, string content) {
            this.endtime = endtime;
            this.content = content;
        }

        public int Endtime {
            get {
                return endtime;
            }
        }

        public string Content {
            get {
                return content;
            }
        }
    }

    public class DownloadMgr {

        readonly object m_lockObject = new object();
        /// <summary>
        /// Counts failed file-list downloads. At 0 DownLoadFlistUrl returns the first address, and
        /// once it reaches 2 NeedTryDownFlist stops allowing retries.
        /// </summary>
        int _flistTryCount = 0;
        static DownloadMgr _inst;
        /// <summary>
        /// Loading UI used by the progress, failure and completion hooks. Each hook checks it for
        /// null first, and completion removes it from GRoot and clears it.
        /// </summary>
        UIResLoading _resLoading = null;

        Queue<DownloadThreadEvent> _events = new Queue<DownloadThreadEvent>();// 事件执行队列
        /// <summary>
        /// Platform name placed in the file-list URL, set once in the constructor.
        /// </summary>
        public readonly string TARGET_PLATFORM = string.Empty;

        /// <summary>
        /// Windows players get the Windows name and iPhone players the iOS name. Both editors, like
        /// every other platform, fall back to the Android name, so an editor requests the Android
        /// file list.
        /// </summary>
        private DownloadMgr() {
            LogUtils.D("================>platform=" + Application.platform);
            if (Application.platform == RuntimePlatform.WindowsPlayer) {
                TARGET_PLATFORM = "StandaloneWindows";
            } else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                TARGET_PLATFORM = "Android";
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                TARGET_PLATFORM = "iOS";
            } else {
                TARGET_PLATFORM = "Android";
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards, so the platform detection in the
        /// constructor runs once per process.
        /// </summary>
        public static DownloadMgr Inst {
            get {
                if (_inst == null) {
                    _inst = new DownloadMgr();
                }
                return _inst;
            }
        }

        /// <summary>
        /// PlayerPrefs returns an empty string when this key has never been set.
        /// </summary>
        public string GetZipFileMd5 {
            get {
                return PlayerPrefs.GetString("epicear-res-md5");
            }
        }

        /// <summary>
        /// Reads the file written by SaveResVersionAndMd5, with the version on line one and the MD5
        /// on line two. Any other line count deletes the file and returns null. ParseFlst treats
        /// null as no installed version and therefore chooses the full package.
        /// </summary>
        private string[] ResVersionAndMd5InApk {
            get {
                string tempUnzipPath = UnzipDstPath();
                string versionPath = tempUnzipPath + "epicear-res-version";
                if (File.Exists(versionPath)) {
                    string[] text = File.ReadAllLines(versionPath);
                    if (text.Length != 2) {
                        File.Delete(versionPath);
                        return null;
                    }
                    return text;
                }
                return null;
            }
        }

        /// <summary>
        /// 保存版本标示
        /// </summary>
        /// <param name="version"></param>
        public void SaveResVersionAndMd5(string version, string md5) {
            string tempUnzipPath = UnzipDstPath();
            string versionPath = tempUnzipPath + "epicear-res-version";

            // The order must match the reader, which takes index 0 as the version and index 1 as
            // the MD5 and rejects files that do not have exactly two lines.
            string[] text = { version, md5 };
            if (File.Exists(versionPath)) {
                File.Delete(versionPath);
            }
            File.WriteAllLines(versionPath, text);
        }

        /// <summary>
        /// 判断是否需要重新下载
        /// </summary>
        /// <param name="versionInApk"></param>
        /// <param name="versionInFlist"></param>
        /// <returns></returns>
        bool _needDownloadZip(string versionInApk, string versionInFlist) {
            return false;
        }

        /// <summary>
        /// Returns null when the file is absent, or when JSON parsing, a missing key or a
        /// non-integer endtime throws. The exception is only logged.
        /// </summary>
        public MaintainInfo ParseMaintainFile() {
            string savePath = MaintainSavePath();
            if (File.Exists(savePath)) {
                try {
                    LitJson.JsonData json = LitJson.JsonMapper.ToObject(File.ReadAllText(savePath));
                    string endtimeStr = json["endtime"].ToString();
                    int endtime = int.Parse(endtimeStr);
                    string content = json["content"].ToString();

                    MaintainInfo maintainInfo = new MaintainInfo(endtime, content);
                    return maintainInfo;
                } catch (Exception e) {
                    LogUtils.D("........ Parse Maintain exception=" + e.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true only after calling action with the target version, zip name, size and MD5.
        /// Returns false when the list file is absent, when the stored pair already equals
        /// fullzip's version and MD5, or when reading the JSON throws.
        /// </summary>
        public bool ParseFlst(Action<string, string, int, string> action) {
            string savePath = DownLoadFlistSavePath();
            if (File.Exists(savePath)) {
                try {
                    LitJson.JsonData json = LitJson.JsonMapper.ToObject(File.ReadAllText(savePath));
                    LitJson.JsonData infoJson = json["fullzip"];

                    string fullVersion = infoJson["version"].ToString();
                    string fullMd5 = infoJson["md5"].ToString();
                    // 校验
                    string[] verMd5InApk = ResVersionAndMd5InApk;
                    string verInApk = string.Empty;
                    string md5InApk = string.Empty;
                    if (verMd5InApk != null) {
                        verInApk = verMd5InApk[0];
                        md5InApk = verMd5InApk[1];
                    }
                    // Example: stored version 3, fullzip version 5. Because the stored version is
                    // not empty, updateList is scanned for an entry whose version is 3. If one is
                    // found, action gets 5 plus that entry's name, size and md5. If none matches,
                    // or nothing was stored, the code falls through to the full package.
                    if (verInApk != fullVersion || md5InApk != fullMd5) { // 是否存在新版本
                        if (!string.IsNullOrEmpty(verInApk)) { // 有版本，则看是否增量更新，没有则整包更新
                            // 这里要优先找小包
                            LitJson.JsonData updateInfoList = json["updateList"];
                            foreach (LitJson.JsonData updateInfoJson in updateInfoList) {
                                string version = updateInfoJson["version"].ToString();
                                if (version == verInApk) {
                                    string zipName = updateInfoJson["name"].ToString();
                                    int zipSize = 0;
                                    // A size that fails to parse leaves zipSize at 0 and does not
                                    // stop the download from being reported.
                                    int.TryParse(updateInfoJson["size"].ToString(), out zipSize);
                                    string fileMd5 = updateInfoJson["md5"].ToString();
                                    LogUtils.D("++++++下载diff包 fileMd5=" + fileMd5);

                                    // The first argument is the fullzip version, not the diff
                                    // entry's version, so the caller receives the version the
                                    // install will reach.
                                    action(fullVersion, zipName, zipSize, fileMd5);
                                    return true;
                                }
                            }
                        }

                        Debug.Log("++++++下载整包");
                        string fileName = infoJson["name"].ToString();
                        int size = 0;
                        // As with the diff entry, an unparsable size becomes 0.
                        int.TryParse(infoJson["size"].ToString(), out size);
                        action(fullVersion, fileName, size, fullMd5);
                        return true;
                    }
                } catch (Exception e) {
                    LogUtils.D("........ ParseFlst exception=" + e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Calls OnExtraZip directly, without the Loom.RunAsync wrapper that the downloads use.
        /// </summary>
        public void UnZipFile(string zipFile, string dstPath, Action<int, string> onComplete) {
            ExtraZipThreadEvent evt = new ExtraZipThreadEvent(zipFile, dstPath, onComplete);
            evt.OnExtraZip();
        }

        public UIResLoading LoadingUI {
            get {
                return _resLoading;
            }
        }

        public void OnDownLoadStart() {
        }

        /// <summary>
        /// Percent is curSize*100/totalSize in integer math, capped at maxProgress. Example: 512 of
        /// 2048 with a cap of 90 gives 25, and 2048 of 2048 gives 100, capped to 90. totalSize must
        /// be non-zero, or the long division throws.
        /// </summary>
        public void OnDownLoadProgress(GProgressBar bar, long curSize, long totalSize, int maxProgress) {
            int percent = Mathf.Min(maxProgress, (int)(curSize * 100 / totalSize));
            bar.value = percent;
        }

        public void OnDownLoadProgress(long curSize, long totalSize, int maxProgress) {
            int percent = Mathf.Min(maxProgress, (int)(curSize * 100 / totalSize));
            // The cast to object compares the reference itself and bypasses any overloaded == on
            // the UI type.
            if ((object)_resLoading != null) {
                _resLoading.loadingBar.value = percent;
            }
        }

        public void OnDownLoadComplete() {
            if ((object)_resLoading != null) {
                GRoot.inst.RemoveChild(_resLoading);
                _resLoading = null;
            }
        }

        /// <summary>
        /// Stores the new version and MD5 before dropping the UI, so the next ParseFlst compares
        /// against them.
        /// </summary>
        public void OnDownLoadComplete(string fullVersion, string md5) {
            SaveResVersionAndMd5(fullVersion, md5);

            if ((object)_resLoading != null) {
                GRoot.inst.RemoveChild(_resLoading);
                _resLoading = null;
            }
        }

        /// <summary>
        /// Permits an attempt while fewer than two failures have been counted. OnDownLoadFlistFail
        /// is the only place the counter increases.
        /// </summary>
        public bool NeedTryDownFlist() {
            return _flistTryCount < 2;
        }

        public void OnDownLoadFlistFail() {
            _flistTryCount++;
        }

        /// <summary>
        /// Failure only shows the UI's failure group. The UI stays attached so the user can see it.
        /// </summary>
        public void OnDownLoadFail() {
            if ((object)_resLoading != null) {
                _resLoading.loadFailGp.visible = true;
            }
        }

        public void OnUnzipFail() {
            if ((object)_resLoading != null) {
                _resLoading.loadFailGp.visible = true;
            }
        }

        /// <summary>
        /// Uses the GAME_WEB base, or a default, then adds a maintenance path ending in
        /// LocaleManager's current language.
        /// </summary>
        public string DownLoadMaintainUrl() {
            LocaleManager mgr = GameSystem.Inst.GetManager<LocaleManager>();
            return (Environment.GetEnvironmentVariable("GAME_WEB") ?? "https://log-server.example:8080") + "/maintain.epicwar." + mgr.Language;
        }

        public string DownLoadFlistUrl() {
            // The first attempt uses one default base. After any failure, a different default base
            // with an extra folder segment is used. When GAME_WEB is set, both attempts share that
            // base and differ only in path.
            if (_flistTryCount == 0) {
                return (Environment.GetEnvironmentVariable("GAME_WEB") ?? "https://log-server.example:8080") + "/epicwar-" + TARGET_PLATFORM + ".flist";
            } else {
                return (Environment.GetEnvironmentVariable("GAME_WEB") ?? "https://cdn-server.example") + "/epicwar/epicwar-" + TARGET_PLATFORM + ".flist";
            }
        }

        public string DownLoadZipUrl(string zipName) {
            // Zips live under the same folder segment as the fallback file list.
            return (Environment.GetEnvironmentVariable("GAME_WEB") ?? "https://cdn-server.example") + "/epicwar/" + zipName;
        }

        /// <summary>
        /// 解压的目标目录
        /// </summary>
        public string UnzipDstPath() {
            string file = string.Empty;
            // Mobile uses persistentDataPath and the macOS editor uses the parent of the Assets
            // data folder. Every other platform gets an empty string.
            if (Application.isMobilePlatform) {
                file = Application.persistentDataPath + "/epicwar_res/";
            } else if (Application.platform == RuntimePlatform.OSXEditor) {
                int num = Application.dataPath.LastIndexOf('/');
                file = Application.dataPath.Substring(0, num + 1) + "/epicwar_res/";
            }
            return file;
        }

        /// <summary>
        /// 维护文件的保存地址
        /// </summary>
        /// <returns></returns>
        public string MaintainSavePath() {
            string file = string.Empty;
            string versionName = "epicwar";
            if (Application.isMobilePlatform) {
                file = Application.persistentDataPath + "/" + versionName + "/maintain";
            } else if (Application.platform == RuntimePlatform.OSXEditor) {
                // Example: for dataPath /proj/Assets the last slash is at index 5, so Substring(0,
                // 6) gives /proj/, and the folder and maintain are appended to it.
                int num = Application.dataPath.LastIndexOf('/');
                file = Application.dataPath.Substring(0, num + 1) + versionName + "/maintain";
            }
            return file;
        }

        /// <summary>
        /// flist文件的保存地址
        /// </summary>
        public string DownLoadFlistSavePath() {
            string verName = "epicwar";
            string file = string.Empty;
            if (Application.isMobilePlatform) {
                file = Application.persistentDataPath + "/" + verName + "/flist";
            } else if (Application.platform == RuntimePlatform.OSXEditor) {
                int num = Application.dataPath.LastIndexOf('/');
                file = Application.dataPath.Substring(0, num + 1) + verName + "/flist";
            }
            return file;
        }

        /// <summary>
        /// 下载bin包的保存地址
        /// </summary>
        /// <returns></returns>
        public string DownLoadResZipSavePath() {
            string verName = "epicwar";
            string file = string.Empty;
            if (Application.isMobilePlatform) {
                file = Application.persistentDataPath + "/" + verName + "/res.epicwar";
            } else if (Application.platform == RuntimePlatform.OSXEditor) {
                int num = Application.dataPath.LastIndexOf('/');
                file = Application.dataPath.Substring(0, num + 1) + verName + "/res.epicwar";
            }
            return file;
        }

        /// <summary>
        /// The default empty unzipPath means no extraction. Any other value marks the event as a
        /// zip and passes the target folder. This overload turns MD5 checking off.
        /// </summary>
        public void AddDownloadEvent(string url, string path, Action<int, string> onComplete, Action<long, long> onProgressChanged = null, Dictionary<string, string> headers = null, string unzipPath = "") {
            Loom.RunAsync(() => {
                DownloadThreadEvent evt = new DownloadThreadEvent(url, path, onComplete, onProgressChanged);
                evt.NeedMd5Check = false;
                evt.Headers = headers;
                if (unzipPath != string.Empty) {
                    evt.isZip = true;
                    evt.UnZipPath = unzipPath;
                }
                evt.DoDownload();
            });
        }

        //md5校验
        public void AddDownloadEvent(string url, string path, string md5, Action<int, string> onComplete, Action<long, long> onProgressChanged = null, Dictionary<string, string> headers = null, string unzipPath = "") {
            LogUtils.D("AddDownloadEvent " + url);
            // Same setup as the overload above, except that the expected md5 is stored and
            // checking is turned on.
            Loom.RunAsync(() => {
                DownloadThreadEvent evt = new DownloadThreadEvent(url, path, onComplete, onProgressChanged);
                evt.Md5 = md5;
                evt.NeedMd5Check = true;
                evt.Headers = headers;
                if (unzipPath != string.Empty) {
                    evt.isZip = true;
                    evt.UnZipPath = unzipPath;
                }
                evt.DoDownload();
            });
        }
    }
}
