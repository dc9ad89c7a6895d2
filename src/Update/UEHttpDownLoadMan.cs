/*
 * Downloads a URL into a temporary file in the work directory, optionally checks its MD5, then
 * moves it over the target path. DownLoadSynchronous retries on the calling thread.
 * DownLoadAsynchronous stores the param and starts a worker thread, while the iOS methods retry
 * through UEPlatformUtil completion callbacks. Both asynchronous paths report only by setting the
 * param's LoadState; Tick, polled by the owner, runs the param's CallBack once that state is
 * SUCCED or ERROR and then releases it. mParam and mWebClient are shared between the owner's
 * thread and the worker, which stops trying once either is null.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using HttpProc;
using BelraVex;
using UEPlatform;

namespace Update
{
    public class UEHttpDownLoadMan
    {
        /// <summary>
        /// Milliseconds slept before a retry by the worker thread and by the iOS move-failure
        /// retry.
        /// </summary>
        private const int NEXT_TRY_SLEEP_CNT  = 1000;
        private string mWorkDirectory = "./";
        private HttpProc.WebClient mWebClient;
        /// <summary>
        /// One temp path per manager, written by all three download paths before the move to the
        /// target.
        /// </summary>
        private string mTmpDownloadFile;
        /// <summary>
        /// Guards the worker's final LoadState writes.
        /// </summary>
        private object mStateLocker = new object();
        private UEDownLoadParam mParam;
        /// <summary>
        /// Worker started by the last StartWebClient; it is joined before a new one starts.
        /// </summary>
        private Thread mWebClientThread;

        public UEHttpDownLoadMan(string workdir)
        {
            mWorkDirectory = workdir;
            // workdir is joined with no separator, so "./" gives "./tmpdownload"; workdir must end
            // with one.
            mTmpDownloadFile = workdir + "tmpdownload";
        }

        public void Release()
        {
            // Releases the pending param first, then cancels and drops the client, so a running
            // worker sees null at its next loop check.
            Reset();

            if (mWebClient != null)
            {
                mWebClient.Cancel();
                mWebClient = null;
            }
        }

        public void Reset()
        {
            if(mParam != null)
            {
                mParam.Release();
                mParam = null;
            }               
        }

        public void SetSpeedLimit(int uploadmax, int downloadmax)
        {
            if(mWebClient != null)
            {
                // Limits are given in KiB and stored in bytes: 200 becomes 204800. They reach only
                // the current client; with none yet the call does nothing, and a client created
                // later is not given them here.
                mWebClient.MaxDownloadSpeed = downloadmax * 1024;
                mWebClient.MaxUploadSpeed = uploadmax * 1024;
            }
        }

		/// <summary>
		/// Tries up to MaxTry times, or without bound when MaxTry is negative, with no pause
		/// between tries. Returns true on the first try whose download, MD5 check and move all
		/// succeed, and false after the last failure; a MaxTry of zero returns false without
		/// trying.
		/// </summary>
		public bool DownLoadSynchronous(UEDownLoadParam param)
		{
			bool bSucced = false;

			int trycnt = 0;
			string result = null;

			while (param.MaxTry < 0 || trycnt < param.MaxTry)
			{
				++trycnt;
				if(!bSucced)
				{
					if (mWebClient == null)
					{
						mWebClient = new HttpProc.WebClient();
					}

					// No progress callback is passed on this path.
					if(!mWebClient.DownloadFile(param.URL, mTmpDownloadFile, null))
					{
						UELogMan.LogError("DownLoadSynchronous error cant load from url: " + param.URL, LoggerFile.LF_DEFAULT);
						continue;
					}
					
					if (!string.IsNullOrEmpty(param.MD5))
					{
						result = null;
						// OpenOrCreate means a missing temp file is hashed as empty instead of
						// throwing.
						FileStream stream = new FileStream(mTmpDownloadFile, FileMode.OpenOrCreate);
						if (null != stream)
						{
							result = UESysUtil.GetMD5Str(stream);
                            stream.Close();
                            stream = null;
						}
						// Exact string comparison, so param.MD5 must use the same format GetMD5Str
						// returns; a mismatch uses up the try.
						if (param.MD5 != result)
						{
							continue;
						}
					}

					try
					{
						FileInfo info = new FileInfo(param.FilePathName);

						if (info.Exists)
						{
							// Attributes are reset to Normal first so a read-only target can be
							// deleted.
							info.Attributes = FileAttributes.Normal;
							info.Delete();
						}

						File.Move(mTmpDownloadFile, param.FilePathName);
					}
					catch(Exception e)
					{
						UELogMan.LogError("Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + param.FilePathName + "\"", LoggerFile.LF_DEFAULT);
						continue;
					}

					bSucced = true;
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Releases any pending param without calling its CallBack, then starts the worker; the
        /// result only says whether it started.
        /// </summary>
        public bool DownLoadAsynchronous(UEDownLoadParam param)
        {
            Reset();

            mParam = param;
            bool bSucced = true;
            bSucced = StartWebClient();

            return bSucced;
        }

        /// <summary>
        /// CallBack runs on whichever thread calls Tick, never on the worker, and only once,
        /// because the param is released and dropped right after; LOADING falls through CanCallBack
        /// and waits.
        /// </summary>
        public void Tick()
        {
            if (mParam == null)
            {
                return;
            }

            if (DOWN_LOAD_STATE.IDLE == mParam.LoadState)
            {
                return;
            }

            if (CanCallBack())
            {
                mParam.CallBack();
                mParam.Release();
                mParam = null;
            }
        }

        private bool CanCallBack()
        {
            return mParam.LoadState == DOWN_LOAD_STATE.SUCCED ||
                mParam.LoadState == DOWN_LOAD_STATE.ERROR;                
        }       
        
        // 开始ios下载
        private bool StartIOSDownLoad()
        {
            if (null == mParam)
            {
                UELogMan.LogError("StartWebClient null == mparam", LoggerFile.LF_DEFAULT);
                return false;
            }

            // LOADING must be set before the first try, because OnIOSDownLoaded ignores any
            // completion that finds another state.
            mParam.LoadState = DOWN_LOAD_STATE.LOADING;
            UELogMan.LogMsg("StartIOSDownLoad: " + mParam.URL, LoggerFile.LF_DEFAULT);
            // Fails only when MaxTry allows no try, for example MaxTry 0.
            if (!TryDownLoadForIOS())
            {
                mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                return false;
            }
            return true;
        }

        // 下载完成
        private void OnIOSDownLoaded(bool succed)
        {
            if (null == mParam)
            {
                UELogMan.LogError("OnIOSDownLoaded mParam is null: ", LoggerFile.LF_DEFAULT);
                return;
            }

            // A completion that arrives after the state left LOADING, such as after ERROR, is
            // logged and dropped.
            if (mParam.LoadState != DOWN_LOAD_STATE.LOADING)
            {
                UELogMan.LogError("OnIOSDownLoaded LoadState: " + mParam.LoadState + " maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
                return;
            }

            if (succed)
            {
                if (!string.IsNullOrEmpty(mParam.MD5))
                {
                    string result = null;
                    FileStream stream = new FileStream(mTmpDownloadFile, FileMode.OpenOrCreate);
                    if (null != stream)
                    {
                        result = UESysUtil.GetMD5Str(stream);
                        stream.Close();
                        stream = null;
                    }
                    // On mismatch another platform download is requested; if no tries remain the
                    // state becomes ERROR, which Tick then reports.
                    if (mParam.MD5 != result)
                    {
                        UELogMan.LogError("OnIOSDownLoaded download file md5 is not match of path: " + mParam.URL + " md5: " + mParam.MD5, LoggerFile.LF_DEFAULT);
                        if (!TryDownLoadForIOS())
                        {
                            mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                        }
                        return;
                    }
                }

                try
                {
                    if (File.Exists(mParam.FilePathName)) {
						File.Delete(mParam.FilePathName);
                    }
					
                    File.Move(mTmpDownloadFile, mParam.FilePathName);
                    
                        
                }
                catch (Exception e)
                {
                    UELogMan.LogError("OnIOSDownLoaded Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + mParam.FilePathName + "\"", LoggerFile.LF_DEFAULT);
                    // Blocks the thread running this completion for NEXT_TRY_SLEEP_CNT ms before
                    // asking for a new download.
                    Thread.Sleep(NEXT_TRY_SLEEP_CNT);
                    if(!TryDownLoadForIOS())
                    {
                        mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                    }
                    return;
                }

                mParam.LoadState = DOWN_LOAD_STATE.SUCCED;
                
                return;
            }
            else
            {
                if(!TryDownLoadForIOS())
                {
                    mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                }
            }
            return;
        }

        // 尝试ios下载
        private bool TryDownLoadForIOS()
        {
            if (null == mParam)
            {
                UELogMan.LogError("TryDownLoadForIOS mParam is null: ", LoggerFile.LF_DEFAULT);
                return false;
            }
            // TryCount lives on the param, so it counts across completions: with MaxTry 3, calls
            // at TryCount 0, 1 and 2 start downloads and the fourth returns false.
            if (mParam.MaxTry < 0 || mParam.TryCount < mParam.MaxTry)
            {
                UELogMan.LogMsg("SDKMan.GetInstance().DownloadAsyn: " + mParam.URL + " try: " + mParam.TryCount + " maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
                mParam.TryCount += 1;

                // OnIOSDownLoaded is the completion and calls back into this method to retry, so
                // each completion may start the next download.
                UEPlatform.UEPlatformUtil.Get().DownloadAsyn(mParam.URL, mTmpDownloadFile, mParam.DownLoadCallBack, OnIOSDownLoaded);

                return true;
            }

            return false;
        }

        // 开始网络下载
        private bool StartWebClient()
        {
            if (null == mParam)
            {
                UELogMan.LogError("StartWebClient null == mparam", LoggerFile.LF_DEFAULT);
                return false;
            }

            // A worker, sleeping between tries or not, ends them once its client is dropped, as on Release.
            if (mWebClientThread != null && mWebClientThread.IsAlive)
            {
                if (mWebClient != null)
                    mWebClient.Cancel();
                mWebClient = null;
                mWebClientThread.Join();
            }

            // Set before the thread starts, because the worker returns at once unless it sees
            // LOADING.
            mParam.LoadState = DOWN_LOAD_STATE.LOADING;
            if (null == mWebClient)
            {
                // A new client is made whenever the old one was dropped above or by Release.
                mWebClient = new HttpProc.WebClient();
            }
            
            mWebClientThread = new Thread(WebClientLoadingProc);
            mWebClientThread.Start();

            return true;
        }

        // 下载的进程方法
        void WebClientLoadingProc()
        {
            if (null == mParam)
            {
                UELogMan.LogError("WebClientLoadingProc mParam is null: ", LoggerFile.LF_DEFAULT);
                return;    
            }

            if (mParam.LoadState != DOWN_LOAD_STATE.LOADING)
            {
                UELogMan.LogError("WebClientLoadingProc LoadState: " + mParam.LoadState +" maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
                return;
            }

			bool bSucced = false;
			// A local count, unlike the iOS path's TryCount: with MaxTry 2, two failed downloads
			// end the loop and leave ERROR.
			int trycnt = 0;

			// Release ends the tries: it drops the param and the client that they read.
			while (mParam != null && mWebClient != null && (mParam.MaxTry < 0 || trycnt < mParam.MaxTry))
			{
                ++trycnt;

				if (!bSucced)
				{
					// The param's DownLoadCallBack is handed to the client for this download.
					if (!mWebClient.DownloadFile(mParam.URL, mTmpDownloadFile, mParam.DownLoadCallBack))
					{
						UELogMan.LogError("webclient download file error of path: " + mParam.URL +" maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
						Thread.Sleep(NEXT_TRY_SLEEP_CNT);
						continue;
					}
					else
					{
						if (!string.IsNullOrEmpty(mParam.MD5))
						{
							string result = null;
							FileStream stream = new FileStream(mTmpDownloadFile, FileMode.OpenOrCreate);
							if (null != stream)
							{
								result = UESysUtil.GetMD5Str(stream);
                                stream.Close();
                                stream = null;
							}
							if (mParam.MD5 != result) 
							{
								UELogMan.LogError("webclient download file md5 is not match of path: " + mParam.URL + " md5: " + mParam.MD5, LoggerFile.LF_DEFAULT);
								Thread.Sleep(NEXT_TRY_SLEEP_CNT);
								continue;
							}
						}

						try
						{
							FileInfo info = new FileInfo(mParam.FilePathName);

							if (info.Exists)
							{
								info.Attributes = FileAttributes.Normal;
								info.Delete();
							}

							File.Move(mTmpDownloadFile, mParam.FilePathName);
						}
						catch (Exception e)
						{
							UELogMan.LogError("Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + mParam.FilePathName + "\"", LoggerFile.LF_DEFAULT);
							Thread.Sleep(NEXT_TRY_SLEEP_CNT);
							continue;
						}

						// SUCCED is the worker's last write before returning; the next Tick then
						// invokes CallBack.
						lock (mStateLocker)
						{
							mParam.LoadState = DOWN_LOAD_STATE.SUCCED;
						}
						bSucced = true;
						return;
					}
				}
			}

			// Reached when tries run out or when Release dropped the param or client; the null
			// check covers a param already dropped.
			lock (mStateLocker)
			{
				if (mParam != null)
					mParam.LoadState = DOWN_LOAD_STATE.ERROR;
			}
		}
    }
}
