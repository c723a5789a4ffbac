/*
 * Holds the player's mysterious-places state, the layer reached and the rank list, both set by the
 * control's message handlers, which then call DataUpdate with UPDATE_LAYER or UPDATE_RANK so
 * listening views can redraw. The floor configs are read from the data manager on first use and
 * cached. The query methods compare layer against that list. Layer 0 is handled apart: it is never
 * the max floor, and its next floor is the first entry, while any other layer finds its next floor
 * by id layer + 1.
 */
using System.Collections.Generic;

using com.game.data;
using com.game.manager;
using PCustomDataType;
namespace com.game.module.test
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class MysteriousPlacesMode : BaseMode<MysteriousPlacesMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate; views check the code to decide which part to redraw.
        /// </summary>
        public const int UPDATE_LAYER = 0;
        public const int UPDATE_RANK = 1;
        /// <summary>
        /// 层数
        /// </summary>
        public uint layer;
        /// <summary>
        /// 排行榜列表
        /// </summary>
        public List<PMysteriousPlaceRank> rankList;

        /// <summary>
        /// 挑战成功后应该提示哪一层的信息
        /// </summary>
        public bool ChallengeResults = true;// 挑战结果，挑战失败前显示当前挑战关卡，因为挑战失败后对应的层数会提跳为下一层无法得到当前功卡信息，挑战通过显示层数+1

        /// <summary>
        /// Loaded on first access and kept afterwards; Clear does not reset it, so the config list
        /// survives a reset.
        /// </summary>
        List<SysMysteriousPlace> _placeList;
        private List<SysMysteriousPlace> PlaceList
        {
            get
            {
                if (_placeList == null)
                {
                    _placeList = BaseDataMgr.instance.GetDataListByType<SysMysteriousPlace>();
                }
                return _placeList;
            }
        }
        public bool hasGetRank = false;

        #region 接口
        /// <summary>
        /// Resets the rank flag and empties the rank list in place; this method itself does not
        /// touch layer.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            hasGetRank = false;
            if (rankList != null)
            {
                rankList.Clear();
            }
            else
            {
                rankList = null;
            }
        }



        public void UpdateMsg_8_77(uint layer)
        {
            this.layer = layer;
            DataUpdate(UPDATE_LAYER);
        }
        public void UpdateMsg_8_78(List<PMysteriousPlaceRank> rankList)
        {
            this.rankList = rankList;
            DataUpdate(UPDATE_RANK);
        }

        #region 界面相关
        /// <summary>
        /// 是否达到最高层
        /// </summary>
        /// <returns></returns>
        public bool IsMaxFloor()
        {
            // A missing or empty config list counts as max, so views fall back to the max panel.
            // Otherwise max means layer equals the id of the last config entry.
            if (PlaceList != null && PlaceList.Count > 0)
            {
                if (layer == 0)
                {
                    return false;
                }
                return PlaceList[PlaceList.Count - 1].id == layer;
            }
            return true;
        }
        /// <summary>
        /// 当前层数的信息
        /// </summary>
        /// <returns></returns>
        public SysMysteriousPlace GetCurFloorCfg()
        {
            // Yields null whenever ChallengeResults is false; otherwise the config whose id is
            // layer.
            return ChallengeResults ? BaseDataMgr.instance.GetDataById<SysMysteriousPlace>(layer) : null;
        }
        /// <summary>
        /// 获取下一层的配置
        /// </summary>
        /// <returns></returns>
        public SysMysteriousPlace GetNextFloorCfg()
        {
            if (PlaceList != null && PlaceList.Count > 0)
            {
                // Layer 0 yields the first entry; otherwise the entry with id layer + 1, so layer
                // 4 looks up id 5, and the result is null when no entry has that id, as past the
                // last floor.
                if (layer == 0)
                {
                    return PlaceList[0];
                }
                else
                {
                    return PlaceList.Find(x => x.id == layer + 1);
                }
            }
            return null;
        }
        /// <summary>
        /// 获取对应层数的索引
        /// </summary>
        /// <param name="floor"></param>
        /// <returns></returns>
        public int GetFloorIndex(uint floor)
        {
            // Returns the list position, or -1 from FindIndex when floor is absent; a missing or
            // empty list returns 0.
            if (PlaceList != null && PlaceList.Count > 0)
            {
                return PlaceList.FindIndex(x => x.id == floor);
            }
            return 0;
        }
        /// <summary>
        /// 获取下一个称号配置
        /// </summary>
        /// <returns></returns>
        public SysMysteriousPlace GetNextTitleCfg()
        {
            // Picks the config GetItem finds with an id above layer and getnew equal to 1, the
            // next floor that grants a title.
            return BaseDataMgr.instance.GetItem<SysMysteriousPlace>((x) =>
            {
                return x.id > layer && x.getnew == 1;
            });
        }
        /// <summary>
        /// 是否已经通关
        /// </summary>
        /// <returns></returns>
        public bool IsPassed(uint floor)
        {
            // Compares list positions, not ids: a floor counts as passed when its index is at or
            // before the index of layer. A floor absent from the list gets -1, which is at or
            // before any found index.
            int index = GetFloorIndex(floor);
            return index <= GetFloorIndex(layer);
        }
        #endregion
        #endregion
    }
}
