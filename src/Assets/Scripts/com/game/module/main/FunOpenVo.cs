/*
 * Holds one main-view widget and the unlock ids it still waits for, and answers whether the widget
 * is open and which ids have just opened. Each id is checked by looking up its
 * SysFunctionTrailerVo row and passing that row's level and condition to OpenLevelLimitManager.
 * isOpend becomes true the first time any id is met, and this class never sets it back. IsNewOpend
 * marks that transition until Reset clears it. FunOpenMgr keeps these objects and removes one once
 * HasFunIds turns false.
 */
namespace Assets.Scripts.com.game.module.main
{
    using global::com.game.data;
    using global::com.game.manager;
    using System.Collections.Generic;
    using UnityEngine;

    public class FunOpenVo
    {
        private List<uint> funIds;
        private GameObject go;
        private bool isOpend;

        public FunOpenVo(GameObject go, List<uint> funIds)
        {
            this.go = go;
            this.funIds = funIds;
        }

        public void AddFunId(uint funId)
        {
            // Creates the list lazily, with room for two ids, when the constructor received null.
            if (this.funIds == null)
            {
                this.funIds = new List<uint>(2) { funId };
            }
            else
            {
                this.funIds.Add(funId);
            }
        }

        public void ChangeTarget(GameObject go)
        {
            this.go = go;
        }

        /// <summary>
        /// Returns the first met id in list order, or 0 when none is met or the list is empty, and
        /// removes every met id. Example: pending [3, 5, 8] with 5 and 8 met returns 5 and leaves
        /// [3]. Removal waits until after the scan so indexes don't shift during the loop.
        /// </summary>
        public uint CheckOpenFunIdAndDelete()
        {
            List<uint> openIds = null;
            uint funId = 0;
            uint firstOpenId = 0;
            if (!this.HasFunIds)
            {
                return 0;
            }
            int count = this.funIds.Count;
            for (int i = 0; i < count; i++)
            {
                funId = this.funIds[i];
                if (this.IsOpenFunId(funId))
                {
                    if (openIds == null)
                    {
                        openIds = new List<uint>();
                    }
                    openIds.Add(funId);
                    if (firstOpenId == 0)
                    {
                        firstOpenId = funId;
                        // Only the closed-to-open transition raises IsNewOpend. Later met ids on
                        // an already open widget do not raise it.
                        if (!this.isOpend)
                        {
                            this.isOpend = true;
                            this.IsNewOpend = true;
                        }
                    }
                }
            }
            if (openIds != null)
            {
                foreach (uint openId in openIds)
                {
                    this.funIds.Remove(openId);
                }
            }
            return firstOpenId;
        }

        public bool IsOpenFunId(uint funId)
        {
            SysFunctionTrailerVo dataById = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(funId);
            return OpenLevelLimitManager.CheckOpenStateByCondition(dataById.lvl, dataById.condition, false);
        }

        public void Reset()
        {
            // Consumes any ids met since the last check, then clears IsNewOpend, so a transition
            // found here leaves no new flag behind.
            this.CheckOpenFunIdAndDelete();
            this.IsNewOpend = false;
        }

        public bool HasFunIds
        {
            get
            {
                return ((this.funIds != null) && (this.funIds.Count > 0));
            }
        }

        public bool IsAllOpen
        {
            get
            {
                // True when nothing is pending. Unlike CheckOpenFunIdAndDelete, this removes no
                // ids.
                if (!this.HasFunIds)
                {
                    return true;
                }
                foreach (uint num in this.funIds)
                {
                    if (!this.IsOpenFunId(num))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool IsNewOpend { get; set; }

        public bool IsOpend
        {
            get
            {
                // A closed widget is rechecked on every read. The first met id opens it and raises
                // IsNewOpend but stays in the list for CheckOpenFunIdAndDelete to remove.
                if (!this.isOpend)
                {
                    foreach (uint num in this.funIds)
                    {
                        if (this.IsOpenFunId(num))
                        {
                            this.IsOpend = true;
                            this.IsNewOpend = true;
                            return true;
                        }
                    }
                    return false;
                }
                return true;
            }
            set
            {
                this.isOpend = value;
            }
        }

        public GameObject Target
        {
            get
            {
                return this.go;
            }
        }
    }
}
