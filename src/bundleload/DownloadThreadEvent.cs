/*
 * Downloads one URL to a local file on the calling thread. It can resume from a leftover ".temp"
 * file when the expected size is known. It hashes the bytes with MD5 as they arrive and renames
 * the temp file into place once the hash is accepted. The constructor and write-only setters
 * configure the request, then DoDownload runs once and blocks until it finishes. Every outcome
 * goes to callbacks queued on the Unity main thread through Loom, so they run later there rather
 * than inside DoDownload. An existing target file whose MD5 already matches is reported as success
 * without any network request.
 */
using System;
using System.Net;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;


namespace bundleload
{
    public class DownloadThreadEvent : AbstractThreadEvent
    {
        private string _url = string.Empty;
        private string _path = string.Empty;
        /// <summary>
        /// Expected hash, compared case-insensitively with the computed digest; it is also used to
        /// accept an already existing target file.
        /// </summary>
        private string _md5 = string.Empty;
        /// <summary>
        /// Digest of the downloaded bytes as uppercase hex with dashes removed, filled in only
        /// after the response stream has been fully read.
        /// </summary>
        private string _realMd5 = string.Empty;
        private bool _isZip = false;
        private string _userAgent = "Mozilla/5.0";
        private string _saveDir = string.Empty;
        private string _fileName = string.Empty;
        private string _tempFileName = string.Empty;
        /// <summary>
        /// Expected total byte count; a leftover temp file is resumed or discarded only when this
        /// is above zero.
        /// </summary>
        public long _size;
        public bool _needMonitorProgress;
        private string _unZipPath = string.Empty;
        public Dictionary<string, string> _headers;
        private Action<long, long> _progressChange;
        private Action<int, string> _onComplete;
        private bool _needMd5Check = false;
        /// <summary>
        /// Bytes already in the temp file, used both as the resume offset and as the starting count
        /// for progress.
        /// </summary>
        private long _currentLength;
        /// <summary>
        /// Assigning Path here also derives the save directory, file name and temp file name; the
        /// remaining options are set afterwards through the write-only properties.
        /// </summary>
        public DownloadThreadEvent(string url, string path, Action<int, string> onComplete = null, Action<long, long> progressChange = null)
        {
            this.Key = "Download";
            this._url = url;
            this.Path = path;
            this._progressChange = progressChange;
            this._onComplete = onComplete;
        }

        public string UnZipPath
        {
            set { this._unZipPath = value; }
        }

        public string Md5
        {
            set { this._md5 = value; }
        }

        public bool NeedMd5Check
        {
            set { this._needMd5Check = value; }
        }

        public bool isZip
        {
            set { this._isZip = value; }
        }
        public Dictionary<string, string> Headers
        {
            set { this._headers = value; }
        }

        public string UserAgent
        {
            set { this._userAgent = value; }
        }
        public long Size
        {
            set { this._size = value; }
        }

        /// <summary>
        /// Splits at the last forward slash: "a/b/c.bundle" gives file name "c.bundle", save
        /// directory "a/b" and temp file "a/b/c.bundle.temp". A path without '/' leaves the
        /// directory and file name empty, and backslashes are not treated as separators.
        /// </summary>
        private void setPath(string path)
        {
            this._path = path;
            int last_slash_index = path.LastIndexOf('/');
            if (last_slash_index >= 0)
            {
                this._fileName = path.Substring(last_slash_index + 1);
                this._saveDir = path.Substring(0, last_slash_index);
            }
            this._tempFileName = this._path + ".temp";
        }

        private string Path
        {
            set { this.setPath(value); }
        }

        /// <summary>
        /// Both sides are uppercased, so a lowercase expected hash still matches the uppercase
        /// digest.
        /// </summary>
        private bool checkMd5()
        {
            return _realMd5.ToUpper().Equals(_md5.ToUpper());
        }
        /// <summary>
        /// Returns false only when the URL is empty or the save directory is missing after
        /// creation; every other outcome returns true. The completion callback then carries the
        /// result: 0 for success, 1 for a name resolution failure, 2 for other network errors, 3
        /// for other exceptions, the HTTP status for an unaccepted response, or -1 for a hash
        /// mismatch.
        /// </summary>
        public bool DoDownload()
        {
            int errorCode = -1;
            string successMessage = string.Empty;
            string errorMsg = string.Empty;
            Debug.Log("download File start " + _url);


            if (_url == string.Empty)
            {
                errorMsg = "url error";
                Loom.QueueOnMainThread(() =>
                {
                    if (_onComplete != null)
                    {
                        _onComplete(errorCode, errorMsg);
                    }

                });
                return false;
            }
            if (!Directory.Exists(_saveDir))
            {
                Directory.CreateDirectory(_saveDir);
            }
            if (!Directory.Exists(_saveDir))
            {
                Loom.QueueOnMainThread(() =>
                {
                    errorMsg = _saveDir + " directory create fail";
                    if (_onComplete != null)
                    {
                        _onComplete(errorCode, errorMsg);
                    }

                });
                return false;
            }
            FileStream fileStream = null;
            HttpWebResponse response = null;
            try
            {
                bool isFileSame = false;
                // An existing target is checked against the expected hash whether or not
                // NeedMd5Check is set; a mismatch deletes it and the file is downloaded again.
                if (File.Exists(_path))
                {

                    string md5 = GameUtils.md5file(_path);
                    if (md5.ToUpper().Equals(_md5.ToUpper()))
                    {
                        errorCode = 0;
                        successMessage = "succ";
                        isFileSame = true;
                    }
                    else
                    {
                        LogUtils.D("exits file md5 check error delete redownload");
                        FileUtils.DeleteFile(_path);
                    }
                }
                if (isFileSame == false)
                {
                    const int bufSize = 1024 * 16;
                    // One incremental hasher covers both the resumed prefix and the new bytes, so
                    // the final digest is of the whole file.
                    HashAlgorithm MD5Managed = new MD5CryptoServiceProvider();
                    byte[] buf = new byte[bufSize];
                    bool isRetryDown = false;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                    request.Method = "GET";
                    request.UserAgent = this._userAgent;
                    if (this._headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in this._headers)
                        {
                            request.Headers[header.Key] = header.Value;
                        }
                    }
                    // Resume applies only when the expected size is set. A shorter temp file is
                    // resumed, while one that already reaches or passes _size is recreated empty
                    // and downloaded from zero.
                    if (File.Exists(_tempFileName))
                    {
                        fileStream = File.Open(_tempFileName, FileMode.Open, FileAccess.ReadWrite);
                        _currentLength = fileStream.Length;
                        if (_size > 0)
                        {
                            if (_currentLength < _size)
                            {
                                isRetryDown = true;
                                // Asks for bytes from the current length onward, then feeds the
                                // existing part through the hasher; reading to the end also leaves
                                // the stream positioned there, so new bytes are appended.
                                request.AddRange((int)_currentLength);
                                byte[] tempBuffer = new byte[bufSize];
                                int readMd5Size = 0;
                                while ((readMd5Size = fileStream.Read(tempBuffer, 0, bufSize)) > 0)
                                {
                                    MD5Managed.TransformBlock(tempBuffer, 0, readMd5Size, buf, 0);
                                }


                            }
                            else if (_currentLength >= _size)
                            {
                                fileStream.Close();
                                FileUtils.DeleteFile(_tempFileName);
                                fileStream = new FileStream(_tempFileName, FileMode.Create, FileAccess.Write);
                                _currentLength = 0;
                            }
                        }
                    }
                    else
                    {
                        fileStream = new FileStream(_tempFileName, FileMode.Create, FileAccess.Write);
                        _currentLength = 0;
                    }
                    // Ten seconds for obtaining the response; the body read timeout is set
                    // separately below.
                    request.Timeout = 10000;
                    response = request.GetResponse() as HttpWebResponse;
                    Debug.Log("request.GetResponse() " + response.StatusCode);
                    // 200 is always accepted, but 206 Partial Content only when a range was
                    // requested.
                    if (response.StatusCode == HttpStatusCode.OK || (isRetryDown && response.StatusCode == HttpStatusCode.PartialContent))
                    {
                        // A server that ignores the range answers 200 with the whole file, so the
                        // temp file, its length and the hash are all reset to start over.
                        if (isRetryDown && response.StatusCode == HttpStatusCode.OK)
                        {
                            fileStream.SetLength(0);
                            fileStream.Position = 0;
                            _currentLength = 0;
                            MD5Managed.Initialize();
                        }
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            // ContentLength counts only this response's body, so the resumed
                            // offset is added: 4000 bytes on disk plus a 6000-byte body gives
                            // 10000.
                            long totalLength = response.ContentLength + _currentLength;
                            Debug.Log("totalLength: " + totalLength);
                            // .NET's HTTP response streams have no read timeout (setting one throws)
                            if (responseStream.CanTimeout)
                            {
                                responseStream.ReadTimeout = 10000;
                            }
                            byte[] buffer = new byte[bufSize];

                            int size = 0;
                            long curSize = _currentLength;


                            while ((size = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                curSize = curSize + size;
                                fileStream.Write(buffer, 0, size);
                                float percent = curSize * 1.0f / totalLength;
                                MD5Managed.TransformBlock(buffer, 0, size, buf, 0);
                                // The lambda captures curSize itself, so each queued progress call
                                // reports whatever value it holds when the main thread runs it.
                                Loom.QueueOnMainThread(() =>
                                {
                                    if (_progressChange != null)
                                    {
                                        _progressChange(curSize, totalLength);
                                    }

                                });

                            }
                            // An empty final block completes the hash. The digest bytes become hex
                            // joined by dashes, which are then stripped, so "9E-10" becomes
                            // "9E10".
                            MD5Managed.TransformFinalBlock(buffer, 0, 0);
                            _realMd5 = BitConverter.ToString(MD5Managed.Hash);
                            _realMd5 = _realMd5.Replace("-", string.Empty);
                            MD5Managed.Clear();
                            LogUtils.D("Download succ " + GameUtils.NowUTC());
                            // Closed and cleared before the move or delete so the file isn't held
                            // open and the finally block skips it.
                            fileStream.Close();
                            fileStream = null;

                            bool isMd5Right = checkMd5();
                            // With checking off, any fully read response is accepted regardless of
                            // the digest.
                            if (_needMd5Check == false)
                            {
                                isMd5Right = true;
                            }
                            Debug.Log("checkMd5 succ " + GameUtils.NowUTC());
                            Debug.Log("file real md5: " + _realMd5);
                            Debug.Log("need md5: " + _md5);

                            // A mismatching temp file is deleted so the next attempt starts from
                            // zero instead of resuming from its contents.
                            if (isMd5Right == false)
                            {
                                FileUtils.DeleteFile(_tempFileName);
                                errorCode = -1;
                                errorMsg = "download incomplete file";
                            }
                            else
                            {
                                LogUtils.D("" + _tempFileName);
                                FileInfo fileInfo = new FileInfo(_tempFileName);
                                // The temp file is renamed into place only after the hash is
                                // accepted, so _path is only written by a completed, accepted
                                // download.
                                fileInfo.MoveTo(_path);
                                LogUtils.D("" + _path);
                                LogUtils.D("copy succ:  " + _path);
                                errorCode = 0;
                                successMessage = "succ";
                            }
                        }


                    }
                    else
                    {
                        // Any other status is passed back as its numeric code, with the server's
                        // description as the message.
                        errorCode = (int)response.StatusCode;
                        errorMsg = response.StatusDescription;
                    }
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                    if (request != null)
                    {
                        request.Abort();
                        request = null;
                    }


                }
            }
            catch (System.Net.WebException e)
            {
                Debug.LogWarning("httpclient network error " + e.Status);
                // Name resolution failures get code 1; every other WebException status gets 2.
                if (e.Status == WebExceptionStatus.NameResolutionFailure)
                    errorCode = 1;
                else
                    errorCode = 2;//other error
                errorMsg = e.Message;
            }
            catch (Exception e)
            {
                Debug.LogWarning("download File Exception: " + e.ToString());
                errorMsg = "download File Exception";
                errorCode = 3;
            }
            finally
            {
                // Closes whatever is still open after an exception; on the normal path both were
                // already closed and set to null.
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
                if (response != null)
                {
                    response.Close();
                    response = null;
                }

            }
            // Only the final outcome is reported here; the early returns above queue their own
            // callback.
            Loom.QueueOnMainThread(() =>
            {
                if (_onComplete != null)
                {
                    _onComplete(errorCode, errorMsg);
                }

            });
            return true;

        }
    }
}
