/*
 * Extracts a zip archive into a temporary directory beside the target, then copies the result over
 * the target directory. The target is therefore only written after extraction has succeeded.
 * OnExtraZip does the work synchronously on the calling thread and passes the result code to the
 * completion callback on the Unity main thread through Loom.
 */
using System;


using System.IO;
using UnityEngine;

namespace bundleload
{
    public class ExtraZipThreadEvent : AbstractThreadEvent
    {
        private string _zipFile = string.Empty;
        private string _path = string.Empty;
        private string _tmpPath = string.Empty;
        /// <summary>
        /// Passed by reference to the decompressor, which can update it while extraction runs.
        /// </summary>
        public int progress;
        private Action<int,string> _onComplete;
        /// <summary>
        /// The temp directory sits beside the target: "data/res/" and "data/res" both give
        /// "data/res_tmp_tmp/".
        /// </summary>
        public ExtraZipThreadEvent(string zipFile, string path, Action<int, string> onComplete)
        {
            this.Key = "ExtraZip";
            this._zipFile = zipFile;
            this._path = path;
            string p = path;
            if(p.EndsWith("/"))
            {
                int last_slash = path.LastIndexOf('/');
                if(last_slash > 0)
                {
                    p = p.Substring(0,last_slash);
                }
            }
            this._tmpPath = p + "_tmp_tmp/";
            this.progress = 0;
            _onComplete = onComplete;
        }

        /// <summary>
        /// The temp directory is deleted only after a successful copy, so a failed copy leaves it
        /// in place for the second attempt.
        /// </summary>
        private bool tryCopyUnzipContentToPath()
        {
            if(FileUtils.CopyDirectory(this._tmpPath,this._path))
            {
                FileUtils.DeleteFolder(_tmpPath);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tries the copy twice before reporting failure.
        /// </summary>
        private bool copyUnzipContentToPath()
        {
            LogUtils.D("Copy " + this._tmpPath + " to " + _path);
            bool success = true;
            if (!tryCopyUnzipContentToPath())
            {
                LogUtils.D("Copy last update content failed, try again");
                if (!tryCopyUnzipContentToPath())
                {
                    success = false;
                    Debug.Log("Copy last update content try again failed, too.");
                }
            }
            return success;
        }
        /// <summary>
        /// Result codes are 0 for success, -1 for a decompression failure (with the returned value
        /// as the message), -2 for an exception and -3 for a copy failure. Nothing is reported when
        /// no callback was given.
        /// </summary>
        public void OnExtraZip()
        {

            int errorCode = -1;
            string errorMsg = string.Empty;
            if (!Directory.Exists(_path))
            {
                Directory.CreateDirectory(_path);
            }
            if (!Directory.Exists(_path))
            {
                if (this._onComplete != null)
                {
                    Loom.QueueOnMainThread(() =>
                    {
                        errorMsg = "create dir fail";
                        this._onComplete(errorCode, errorMsg);
                    });
                }
                return;
            }
            try
            {
                if(!Directory.Exists(_path))
                {
                    Directory.CreateDirectory(_path);
                }
                // Leftovers from an earlier run are removed so the copy contains only this
                // archive's content.
                if(Directory.Exists(_tmpPath))
                {
                    FileUtils.DeleteFolder(_tmpPath);
                }
                Directory.CreateDirectory(_tmpPath);
                int ret = lzip.decompress_File(_zipFile,_tmpPath,ref progress);
                LogUtils.D("OnCompleteDownLoad " + ret);
                // Only a return value of 1 counts as success.
                bool isSuccess = (ret == 1);
                if(isSuccess)
                {
                    bool copySuccess = copyUnzipContentToPath();
                    if(copySuccess)
                    {
                        errorCode = 0;
                        errorMsg = string.Empty;
                    }
                    else
                    {
                        errorCode = -3;
                        errorMsg = "copy failed!!!";
                    }
                }
                else
                {
                    errorCode = -1;
                    errorMsg = ret.ToString();
                }
                   
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message);   
                errorCode = -2;
                errorMsg =  e.Message;
            }

            if (this._onComplete != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    this._onComplete(errorCode, errorMsg);
                });
            }

        }
    }
}
