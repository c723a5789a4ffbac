/*
 * Downloads sub-package asset files one at a time from a CDN folder into the persistent data path,
 * driven by repeated calls to DownLoad. The lazily created singleton builds a queue from the
 * subcontract config once base data is loaded. It skips files already on disk and sorts the queue
 * so the next item sits at the end of the list. Update takes that last item and either drops it,
 * if its file now exists, or starts a coroutine. The coroutine fetches the file, retries timeouts,
 * writes the bytes on a worker thread and unloads any asset bundle registered for replacement
 * under the same url. Failed items move to an error list, and forcing a url moves it to the end so
 * it is fetched next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Threading;
using com.game.module.map;
using com.game.vo;
using com.game.module.test;
using com.game.start;
using com.game.data;
using Assets.Scripts.com.game.utils;

namespace com.game.manager
{
    /// <summary>
    /// The queue lists and flags are changed only on the main thread; the worker thread started for
    /// a download touches only the FileCreateInfo it is given.
    /// </summary>
    public class GameDownLoadingManager
    {
        public delegate void ErrorHandler(string str);

        private static GameDownLoadingManager _instance;
        private static string FINISH_TAG = "IS_DOWNLOAD_FINISH";
        /// <summary>
        /// Set by StopDownload and never cleared in this class, so after a stop only AutoDownLoad
        /// or a forced download lets Update proceed.
        /// </summary>
        public bool clickStop = false;
        private bool isForceDown = false;
        public bool haveShowTip = false; //本次登录是否已经显示过提示

        private bool initData = false;
        

        /// <summary>
        /// Items moved up by DownLoadImmediately; an item leaves this list when Update finds its
        /// file already on disk.
        /// </summary>
        private List<DownLoadItem> unlimitList = new List<DownLoadItem>();

         /// <summary>
         /// Loaders keyed by url whose asset bundle is unloaded once a new copy of that file has
         /// been written.
         /// </summary>
         private Dictionary<string, AssetBundleLoader> replaceAssets = new Dictionary<string, AssetBundleLoader>();

        /// <summary>
        /// Downloading is off outside sub-package builds and while a scene change is in progress;
        /// otherwise it is allowed.
        /// </summary>
        private bool CanSubPackDownload()
        {
            if (!AppStart.isSubPackage)
                return false;
            if (Singleton<MapMode>.Instance.IsChangingScene)
                return false;

            if (IsUnlimit())
                return true;

            return true;
        }

        private bool NeesShowTip()
        {
            
            return false;
        }

        /// <summary>
        /// Checks whether the item Update would fetch next, the last in the queue, was marked by
        /// DownLoadImmediately.
        /// </summary>
        private bool IsUnlimit()
        {
            int index = _downList.Count - 1;
            if (index > 0)
            {
                DownLoadItem item = _downList[index];
                return unlimitList.Contains(item);
            }
            return false;
        }

        public void ShowDownLoadTip()
        {
            
        }

        public static string SubPkgDir
        {
            // Folder name on the CDN, for example version "1.0" and sub-package version 2 give
            // "1.0_2".
            get { return Main.Main.VersionStr + "_" + Main.Main.SubPkgVer; }
        }

        /// <summary>
        /// Meant to be called repeatedly. Each call advances the queue by at most one step, since
        /// Update either drops one finished item or starts one fetch.
        /// </summary>
        public void DownLoad()
        {
            if (CanSubPackDownload())
                instance.Update();
        }
              
        private List<string> downSortList;

        public static GameDownLoadingManager instance
        {
            get
            {
                // Creating the instance also sets up the lists and the CDN domain. InitData runs
                // on every access because base data may not be loaded yet, but it fills the queue
                // only once.
                if (_instance == null)
                {
                    _instance = new GameDownLoadingManager();
                    _instance.init();
                }

                _instance.InitData();

                return _instance;
            }
        }

        public void AddAssetBundleLoader(string key,AssetBundleLoader loader)
        {
            // The first loader registered for a key is kept; later ones for the same key are
            // ignored.
            if (!replaceAssets.ContainsKey(key))
            {
                replaceAssets.Add(key, loader);
            }
        }

        public bool IsReplaceAsset(string url)
        {
            return replaceAssets.ContainsKey(url);
        }

        /// <summary>
        /// Returns null when nothing is registered. Otherwise the entry is removed and handed to
        /// the caller.
        /// </summary>
        public AssetBundleLoader RemoveAssetBundleLoader(string key)
        {
            AssetBundleLoader rst = null;
            if (replaceAssets.ContainsKey(key))
            {
                rst = replaceAssets[key];
                replaceAssets.Remove(key);
                return rst;
            }
            return rst;
        }

        private void DownLoadForce(string url)
        {
            // The flag lets Update ignore both stop flags for this one call and is cleared right
            // after. If a fetch is already running, Update returns early, but the item stays at
            // the end of the queue and is taken next.
            isForceDown = true;
            DownLoadImmediately(url);
            Update();
            isForceDown = false;
        }

        private void RecordDownSort(string url)
        {
            // The list is created on the first record, so GetDownloadSort returns null until then;
            // a repeated url keeps its first position.
            if (downSortList == null)
            {
                downSortList = new List<string>();
            }
            if (downSortList.Contains(url))
            {
                return;
            }
            downSortList.Add(url);
        }

        public List<string> GetDownloadSort()
        {
            return downSortList;
        }

        public bool CheckNeedDownLoad(string url)
        {
            // Only urls still queued trigger a forced download; urls in the error list or not
            // listed at all return false.
            DownLoadItem item = this.FindItem(url);
            if (item != null)
            {
                DownLoadForce(url);
                return true;
            }
            return false;
        }

        private void Update()
        {
            // Does nothing before the queue is built or after it has emptied.
            if (_downloadFinish || !initData)
                return;
            bool isDown = !clickStop;
            // Proceeds when auto download is on, when the user has not pressed stop, or during a
            // forced download.
            if (!AutoDownLoad && !isDown && !isForceDown)
            {
                return;
            }

            // Only one fetch runs at a time; StartDownLoadItem clears this flag when it ends.
            if (_isLoading)
            {
                return;
            }

            // An empty queue marks the whole sub-package as finished, which stops all later Update
            // calls.
            if (_downList.Count == 0)
            {
                _downloadFinish = true;
                return;
            }

            // The queue is sorted so the item to fetch next is the last one; see SortDownList.
            int index = _downList.Count - 1;
            DownLoadItem item = _downList[index];

            bool isExist = IsExistInLocalPath(item.url);

            // A file that appeared on disk since the queue was built is dropped without a fetch.
            if (isExist)
            {
                _downList.RemoveAt(index);
                if (unlimitList.Contains(item))
                    unlimitList.Remove(item);
            }
            else
            {
                _isLoading = true;
                CoroutineManager.StartCoroutineNoManager(StartDownLoadItem(item));
            }
        }

        public void DownLoadImmediately(string url)
        {
            DownLoadItem item = FindItem(url);
            if (item != null)
            {
                // Moving the item to the end makes it the next one Update fetches; urls not in the
                // queue are ignored.
                _downList.Remove(item);
                _downList.Add(item);
                if (!unlimitList.Contains(item))
                    unlimitList.Add(item);
            }
        }

        public bool IsInSubPackage(string url)
        {
            return FindItemFromSubPackage(url) != null;
        }

        public DownLoadItem FindItemFromSubPackage(string url)
        {
            var item = FindItem(url);
            if (item == null)
                item = FindFromErrList(url);
            return item;
        }

        public DownLoadItem FindFromErrList(string url)
        {
            if (_errList == null || _errList.Count < 1)
            {
                return null;
            }
            return _errList.Find(o => o.url == url);
        }

        private DownLoadItem FindItem(string url)
        {
            if (_downList == null || _downList.Count < 1)
            {
                return null;
            }
            return _downList.Find(o => o.url == url);
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsExists(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            // True when the file is on disk or the url is not queued, so a url the sub-package
            // never lists counts as present. Reading instance here can trigger InitData.
            return File.Exists(AppStart.PersistentDataPath + "/" + url) || !IsExistDownList(url);
        }

        public static bool IsExistInLocalPath(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            return File.Exists(AppStart.PersistentDataPath + "/" + url);
        }

        /// <summary>
        /// 是否存在下载列表中
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static bool IsExistDownList(string url)
        {
            return instance.FindItem(url) != null;
        }


        /// <summary>
        /// 单个资源下载操作
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        
        private IEnumerator StartDownLoadItem(DownLoadItem item)
        {
            _currentItem = item;
            // Fetches from the CDN folder set in init, using the item's relative url.
            WWW www = new WWW(_domain + "/" + item.url);

            _currentWWW = www;

            float currentTime = Time.time;
            bool isTimeout = false;

            // The first attempt gets 40 seconds and each retry 60; the request is polled every 0.1
            // seconds.
            float timeOut = 40;
            if (item.times > 0)
            {
                timeOut = 60;
            }

            while (true)
            {
                if (Time.time - currentTime > timeOut)
                {
                    isTimeout = true;
                    break;
                }
                if (www.isDone)
                    break;
                yield return new WaitForSeconds(0.1f);
            }

            if (isTimeout)
            {
                // A timed-out item is re-inserted at the front of the queue, so it is fetched
                // after everything else. On the third timeout, with MAX_TIMES at 3, it goes to the
                // error list instead.
                item.times++;
                _downList.Remove(item);

                if (item.times >= DownLoadItem.MAX_TIMES)
                {
                    _errList.Add(item);
                    Debug.LogError("===资源请求超时" + _domain + "/" + item.url);
                }
                else
                {
                    Debug.LogError("===资源第" + item.times + "次请求超时" + _domain + "/" + item.url);
                    _downList.Insert(0, item);
                }
            }
            else if (www.error != null)
            {
                // Request errors go straight to the error list without a retry.
                _errList.Add(item);
                _downList.Remove(item);
                Debug.LogError("===资源不存在" + _domain + "/" + item.url);
            }
            else
            {
                string path = AppStart.PersistentDataPath;
                bool created = false;
                // The file is written on a worker thread while the coroutine yields each frame, so
                // a large write does not stall the main thread. Join after the loop returns at
                // once because the thread has already ended.
                ParameterizedThreadStart ts = new ParameterizedThreadStart((obj) =>
                {
                    created = CreateFile((FileCreateInfo)obj);
                });
                // Passed to the thread boxed as one object, carrying the item, the target root and
                // the downloaded bytes.
                FileCreateInfo info;
                info.item = item;
                info.path = path;
                info.bytes = www.bytes;
                Thread thread = new Thread(ts);
                thread.Start(info);
                while (thread.IsAlive)
                    yield return null;
                thread.Join();
                if (!created)
                {
                    GameUtils.Log("create file fail:" + item.url);
                    _errList.Add(item);
                }
                else
                {
                    // Once the new file is written, a loader registered for this url is removed,
                    // its cache entry dropped and its bundle unloaded.
                    AssetBundleLoader assetBundleLoader = this.RemoveAssetBundleLoader(item.url);
                    if (assetBundleLoader != null)
                    {
                        AssetManager.Instance.RemoveGCache(item.url);
                        assetBundleLoader.UnloadAssetBundle(false);
                    }
                }
            }

            // A timed-out item was already re-inserted at the front; removing it again here would
            // drop its retry.
            if (!isTimeout)
                _downList.Remove(item);
            // Clearing the flag lets the next Update call move on; the request is disposed and no
            // longer reported by the progress getters.
            _isLoading = false;
            www.Dispose();
            _currentWWW = null;
        }


        /// <summary>
        /// 线程中创建文件操作 文件写完之后再删除内存资源
        /// </summary>
        /// <param name="info"></param>
        private void CreateFileByThread(FileCreateInfo info)
        {
            if (!CreateFile( info))
            {
                GameUtils.Log("create file fail:" + info.item.url);
                _errList.Add(info.item);
            }
            else
            {
                AssetBundleLoader assetBundleLoader = this.RemoveAssetBundleLoader(info.item.url);
                if (assetBundleLoader != null)
                {
                    AssetManager.Instance.RemoveGCache(info.item.url);
                    assetBundleLoader.UnloadAssetBundle(false);
                }
            }

        }

        private bool CreateFile(FileCreateInfo info)
        {
            Stream stream = null;
            // The directory is everything before the last slash of the full path; for example,
            // root "/data" and url "a/b.unity3d" give "/data/a".
            string src = info.path + "/" + info.item.url;
            byte[] bytes = info.bytes;
            string dir = src.Substring(0, src.LastIndexOf("/"));
            bool isSuccess = false;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                FileInfo fileInfo = new FileInfo(src);
                // FileMode.Create overwrites any existing file of the same name.
                stream = new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.Write);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                // Success is set only after the full write and flush. An IOException leaves it
                // false, and the stream is closed either way.
                isSuccess = true;
            }
            catch (IOException)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Number of files queued when the data was built; files already on disk at that point are
        /// not counted.
        /// </summary>
        public int totalCount = 0;
        /// <summary>
        /// Sorted queue whose last element is fetched next.
        /// </summary>
        private List<DownLoadItem> _downList;
        /// <summary>
        /// 下载失败的资源
        /// </summary>
        private List<DownLoadItem> _errList;

        private bool _downloadFinish;

        private DownLoadItem _currentItem;

        private bool _isLoading;

        /// <summary>
        /// Base address for every fetch; debug builds use a fixed address.
        /// </summary>
        private string _domain;
        
        public WWW _currentWWW;

        private void init()
        {
            _downList = new List<DownLoadItem>();
            _errList = new List<DownLoadItem>();
            if (AppStart.IsDebug())
            {
                _domain = "http://203.0.113.10/android/v9.9.9_1";
            }
            else
            {
                _domain = AppStart.clientUpdate.domain + "/" + SubPkgDir;
            }
            GameUtils.Log("分包资源url:" + _domain);
        }

        public string CDNDomain
        {
            get { return _domain; }
        }

        


#region public methods

        private void InitData()
        {
            if (!AppStart.isSubPackage)
                return;

            // Runs once, and only after base data is loaded. Until then the queue stays empty and
            // Update returns early because initData is false.
            if (!initData && BaseDataMgr.instance.inited)
            {
                initData = true;
                List<SysSubcontractVo> subcontractVo = BaseDataMgr.instance.GetDataListByType<SysSubcontractVo>();
                int len = subcontractVo.Count;
                for (int i = 0; i < len; i++)
                {
                    if (IsExistInLocalPath(subcontractVo[i].url))
                    {
                        continue;
                    }
                    DownLoadItem downLoadItem = new DownLoadItem();
                    SysSubcontractVo vo = subcontractVo[i];
                    downLoadItem.url = vo.url;
                    downLoadItem.rePlaceUrl = vo.re_url;
                    downLoadItem.level = vo.priority;
                    downLoadItem.id = vo.id;
                    // A value of 1 in is_tan sets popTip; any other value leaves it false.
                    downLoadItem.popTip = vo.is_tan == 1;
                    _downList.Add(downLoadItem);
                }
                _downList.Sort(SortDownList);
                totalCount = _downList.Count;
                // If every listed file is already on disk, downloading counts as finished at once.
                _downloadFinish = totalCount == 0;
            }
        }

        /// <summary>
        /// Orders by descending level, then by descending id, so the lowest level, and within it
        /// the lowest id, ends up last and is fetched first. For example, levels 3 and 1 sort as
        /// [3, 1], and level 1 goes first.
        /// </summary>
        private int SortDownList(DownLoadItem a, DownLoadItem b)
        {
            if (a.level == b.level)
            {
                return a.id < b.id ? 1 : -1;
            }
            return a.level < b.level ? 1 : -1;
        }

        public int DownCount()
        {
            // For example, 10 files at the start, 6 still queued and 1 failed gives 3 done.
            int count = totalCount - _downList.Count - ErrorCount();
            return count;
        }

        public int ErrorCount()
        {
            return _errList.Count;
        }

        public DownLoadItem GetCurrDown()
        {
            return _currentItem;
        }

        public string GetCurrentItemUrl()
        {
            return _currentItem != null ? _currentItem.url : string.Empty;
        }

        public float GetCurrentProgress()
        {
            try
            {
                // Any exception while reading the request yields 0 instead of reaching the caller.
                return _currentWWW != null ? _currentWWW.progress : 0f;
            }
            catch
            {
                return 0f;
            }
        }

        public float GetCurrentDownloaded()
        {
            try
            {
                return _currentWWW != null ? _currentWWW.bytesDownloaded: 0f;
            }
            catch (Exception)
            {
                
            }
            return 0f;
        }

        /// <summary>
        /// 手动请求开始下载
        /// </summary>
        public void StartDownload()
        {
            // Turning auto download back on lets Update proceed even though clickStop stays true
            // after a stop.
            AutoDownLoad = true;
        }

        /// <summary>
        /// 手动停止下载
        /// </summary>
        public void StopDownload()
        {
            AutoDownLoad = false;
            clickStop = true;
        }

        /// <summary>
        /// 是否下载完整
        /// </summary>
        /// <returns></returns>
        public bool GetDownloadFinish()
        {
            return _downloadFinish;
        }

        /// <summary>
        /// 是否在下载
        /// </summary>
        /// <returns></returns>
        public bool IsDownloading()
        {
            // The same gate as in Update, without the force flag.
            bool isDown = !clickStop;
            if (!AutoDownLoad && !isDown)
            {
                return false;
            }
            return true;
        }
        #endregion
        public bool AutoDownLoad = false;

        
    }

    /// <summary>
    /// One queued file. The level field is the sort key, and a lower value is fetched sooner.
    /// </summary>
    public class DownLoadItem
    {
        public string url;
        public string rePlaceUrl = null;//无用
        public uint level;// 优先级
        public uint id;
        public bool popTip = false;
        /// <summary>
        /// Counts timeouts only; request errors do not increase it.
        /// </summary>
        public int times = 0;
        /// <summary>
        /// Number of timeouts after which the item moves to the error list.
        /// </summary>
        public const int MAX_TIMES = 3;
    }
}
