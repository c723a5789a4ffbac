/*
 * Tracks which main-view UI entries are still locked by function-unlock config and plays a fly-in
 * icon when one of them unlocks. Init groups SysFunctionTrailerVo rows by UI path into FunOpenVo
 * objects keyed by the found GameObject, keeping only those with ids still pending. CheckNeedOpen,
 * CheckFlyState and Test start MainView.ShowFunFlyIcon as a coroutine, replacing any running one.
 * OnRunEndHandler ends a run by firing the one-shot guide callback and calling Reset, which drops
 * trackers with nothing left pending. The instance is a lazy singleton that retries Init until
 * MainView has a GameObject.
 */
namespace Assets.Scripts.com.game.module.main
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.main;
    using global::com.game.module.map;
    using global::com.game.module.test;
    using global::com.game.module.SystemData;
    using global::com.game.module.Task;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class FunOpenMgr
    {
        /// <summary>
        /// Id of the function whose icon CheckFlyState started flying. It is zero when no such run
        /// is active.
        /// </summary>
        private uint CurFlyFunId;
        public static float t1 = 0.1f;
        public static float t2 = 0.15f;
        public static float t3 = 0.2f;
        public static float t4 = 0.25f;
        public static float AfterT = 0.5f;
        /// <summary>
        /// Coroutine handle for the fly animation. Both places that start a run call StopFlyTask
        /// first, so two runs never overlap.
        /// </summary>
        private CoroutineTask task;

        private Dictionary<uint, uint> allInfo = new Dictionary<uint, uint>();
        private FunOpenVo openVo;
        /// <summary>
        /// Maps each main-view widget to its unlock tracker. Only widgets with ids still pending
        /// are present, and Reset removes an entry once all its ids are open.
        /// </summary>
        private Dictionary<GameObject, FunOpenVo> dic;
        private static FunOpenMgr _instance;
        /// <summary>
        /// One-shot callback that OnRunEndHandler runs and then clears. AddGuideCallBack overwrites
        /// any earlier one, and calling it with no argument clears it.
        /// </summary>
        private Action guideCallBack;
        /// <summary>
        /// Guide ids of trailer rows that were still locked at Init, each stored once. ClearGuide
        /// removes them.
        /// </summary>
        private List<int> guides = new List<int>();

        public FunOpenMgr()
        {
            this.Init();
            // Notifies the task module whenever ServerTime reports a day change.
            ServerTime.dayChange += new ServerTime.DayChange(this.OnDayChanged);
        }

        public void AddGuideCallBack(Action callBack = null)
        {
            this.guideCallBack = callBack;
        }

        public void CheckNeedOpen()
        {
            uint num = 0;
            // Only the first tracker that reports a newly met id is used. Dictionary enumeration
            // order decides which tracker comes first. CheckOpenFunIdAndDelete also removes every
            // met id from that tracker, so each id is reported once.
            foreach (KeyValuePair<GameObject, FunOpenVo> pair in this.dic)
            {
                num = pair.Value.CheckOpenFunIdAndDelete();
                if (num != 0)
                {
                    break;
                }
            }
            // Id 12, or a scene change in progress, starts no animation here, although the id has
            // already been removed from its tracker.
            if ((num != 0) && (num != 12) && !Singleton<MapMode>.Instance.IsChangingScene)
            {
                this.Test(num);
            }
        }

        private void ClearData()
        {
            this.CurFlyFunId = 0;
            this.IsRunning = false;
            if (this.openVo != null)
            {
                this.openVo = null;
            }
        }

        /// <summary>
        /// Returns whether go is the target of the current fly run. With no run active, it may
        /// start one as a side effect: if go's tracker has a newly met id whose config has an icon,
        /// that id and tracker become the current run. A met id without an icon is still removed,
        /// but no run starts.
        /// </summary>
        private bool CheckFlyState(GameObject go)
        {
            if (this.openVo != null)
            {
                return (this.openVo.Target == go);
            }
            FunOpenVo vo = this.FindVoByTarget(go);
            if (vo == null)
            {
                return false;
            }
            uint num = vo.CheckOpenFunIdAndDelete();
            if (num != 0)
            {
                SysFunctionTrailerVo dataById = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(num);
                if (!string.IsNullOrEmpty(dataById.icon))
                {
                    this.CurFlyFunId = num;
                    this.openVo = vo;
                    this.StopFlyTask();
                    this.task = CoroutineManager.StartCoroutine(Singleton<MainView>.Instance.ShowFunFlyIcon(dataById, vo), true);
                    this.IsRunning = true;
                }
            }
            return ((this.openVo != null) && (this.openVo.Target == go));
        }

        public bool CheckIsOpen(GameObject go)
        {
            // Widgets without a tracker count as open.
            FunOpenVo vo = this.FindVoByTarget(go);
            if (vo == null)
            {
                return true;
            }
            return vo.IsOpend;
        }

        public bool CheckNeedAddToOpenList(GameObject go)
        {
            // Returns false while go is locked. For the widget currently flying, it returns false
            // while that tracker's IsNewOpend flag is set, which Reset clears. Every other open
            // widget returns true.
            if (!this.CheckIsOpen(go))
            {
                return false;
            }
            if (this.CheckFlyState(go))
            {
                FunOpenVo vo = this.FindVoByTarget(go);
                return !vo.IsNewOpend;
            }
            return true;
        }

        public FunOpenVo FindVoByTarget(GameObject go)
        {
            if (this.dic.ContainsKey(go))
            {
                return this.dic[go];
            }
            return null;
        }

        public bool havCallBack()
        {
            return (this.guideCallBack != null);
        }

        private void Init()
        {
            GameObject gameObject = Singleton<MainView>.Instance.gameObject;
            // Does nothing until MainView has a GameObject. The Instance getter calls this again
            // on each access until it succeeds.
            if (!this.IsInited && (gameObject != null))
            {
                this.IsInited = true;
                this.dic = new Dictionary<GameObject, FunOpenVo>();
                List<SysFunctionTrailerVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();
                Dictionary<string, FunOpenVo> voByPath = new Dictionary<string, FunOpenVo>();
                foreach (SysFunctionTrailerVo trailerVo in dataListByType)
                {
                    // A row already met at start marks its widget open instead of adding a pending
                    // id.
                    bool isOpen = OpenLevelLimitManager.CheckOpenStateByCondition(trailerVo.lvl, trailerVo.condition, false);
                    // Only guides of still-locked rows are recorded, and each guide id only once.
                    if ((trailerVo.guide != 0) && (!isOpen && !this.IsIncludeGuide(trailerVo.guide)))
                    {
                        this.guides.Add(trailerVo.guide);
                    }
                    // Several rows can share one path and one tracker, so one widget can wait on
                    // several ids.
                    if (voByPath.ContainsKey(trailerVo.path))
                    {
                        FunOpenVo sharedVo = voByPath[trailerVo.path];
                        if (isOpen)
                        {
                            sharedVo.IsOpend = true;
                        }
                        else
                        {
                            sharedVo.AddFunId(trailerVo.id);
                        }
                    }
                    else
                    {
                        GameObject target = NGUITools.FindChild(gameObject, trailerVo.path);
                        // When the path finds no child under MainView, the row is skipped, and a
                        // later row with the same path repeats the search.
                        if (target != null)
                        {
                            FunOpenVo newVo = new FunOpenVo(target, new List<uint>());
                            if (isOpen)
                            {
                                newVo.IsOpend = true;
                            }
                            else
                            {
                                newVo.AddFunId(trailerVo.id);
                            }
                            voByPath.Add(trailerVo.path, newVo);
                        }
                    }
                }
                // Widgets whose rows were all open already are left out of dic, so CheckIsOpen
                // reports them as open.
                foreach (FunOpenVo funOpenVo in voByPath.Values)
                {
                    if (funOpenVo.HasFunIds)
                    {
                        this.dic.Add(funOpenVo.Target, funOpenVo);
                    }
                }
                this.ClearData();
            }
        }

        public bool IsIncludeGuide(int guideId)
        {
            return (this.guides.IndexOf(guideId) != -1);
        }

        public void ClearGuide(int id)
        {
            if (IsIncludeGuide(id))
            {
                guides.Remove(id);
            }
        }

        public bool OnRunEndHandler()
        {
            bool flag = false;
            // Returns true only when a guide callback existed and ran. The callback is cleared
            // right after it runs, so it fires at most once per AddGuideCallBack.
            if (this.guideCallBack != null)
            {
                this.guideCallBack();
                this.guideCallBack = null;
                flag = true;
            }
            this.Reset();
            return flag;
        }

        private void OnDayChanged()
        {
            Singleton<TaskModel>.Instance.NotifyTaskChanged();
        }

        private void Reset()
        {
            this.ClearData();
            List<FunOpenVo> list = null;
            // Each tracker drops the ids met since the last check and clears IsNewOpend. Empty
            // trackers are collected here and removed after the loop, because removing from a
            // Dictionary during enumeration throws.
            foreach (FunOpenVo vo in this.dic.Values)
            {
                vo.Reset();
                if (!vo.HasFunIds)
                {
                    if (list == null)
                    {
                        list = new List<FunOpenVo>();
                    }
                    list.Add(vo);
                }
            }
            if (list != null)
            {
                foreach (FunOpenVo vo2 in list)
                {
                    this.dic.Remove(vo2.Target);
                }
            }
        }

        private void StopFlyTask()
        {
            if (this.task != null)
            {
                CoroutineManager.StopCoroutine(this.task);
                this.task = null;
            }
        }

        /// <summary>
        /// Starts the fly animation for a given unlock id without going through CheckFlyState. It
        /// finds the widget by the config path, flags its tracker as newly opened and restarts the
        /// coroutine, leaving openVo and CurFlyFunId unchanged.
        /// </summary>
        public void Test(uint id)
        {
            SysFunctionTrailerVo dataById = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(id);
            if (dataById != null)
            {
                FunOpenVo vo = this.FindVoByTarget(Singleton<MainView>.Instance.FindChild(dataById.path));
                if (vo != null)
                {
                    vo.IsNewOpend = true;
                    this.StopFlyTask();
                    this.task = CoroutineManager.StartCoroutine(Singleton<MainView>.Instance.ShowFunFlyIcon(dataById, vo), true);
                    this.IsRunning = true;
                }
            }
        }

        public static FunOpenMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FunOpenMgr();
                }
                // The constructor already runs Init. This check repeats it for an instance built
                // before MainView existed.
                if (!_instance.IsInited)
                {
                    _instance.Init();
                }
                return _instance;
            }
        }

        public bool IsInited { get; set; }

        public bool IsRunning { get; private set; }

        public static void Clear()
        {
            // Drops the instance, so the next Instance access builds a new one from the current
            // config.
            _instance = null;
        }
    }
}
