using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.RoleTitle
{
    /// <summary>
    /// 战力头衔: the title the player holds (132_1 / 132_2) and the magic medicines used (132_10).
    /// Code 1 is a plain refresh, 2 a title upgrade, 10 new medicine counts and 11 a medicine used.
    /// </summary>
    public class RoleTitleMode : BaseMode<RoleTitleMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_TITLE_UP = 2;
        public const int UPDATE_MEDICINE = 10;
        public const int UPDATE_USE_ITEM = 11;

        /// <summary>
        /// 当前头衔: its order in the tens and its grade in the units (SysFightPointTitleVo's two
        /// keys, e.g. 13 order 1 grade 3), 0: none
        /// </summary>
        public uint currentTitle;

        /// <summary>
        /// 已使用的丹药: key = item id, val = times used
        /// </summary>
        public List<PKeyValue> MedicineList = new List<PKeyValue>();

        /// <summary>
        /// Set by the mysterious-place tips when the title guide should follow.
        /// </summary>
        public bool ShowGuide;

        private List<SysFightPointTitleVo> titleList;

        /// <summary>
        /// Every title row, lowest first (order, then rank).
        /// </summary>
        public List<SysFightPointTitleVo> TitleList
        {
            get
            {
                if (titleList == null)
                {
                    titleList = BaseDataMgr.instance.GetDataListByType<SysFightPointTitleVo>(true);
                    titleList.Sort((a, b) => a.level != b.level ? a.level.CompareTo(b.level) : a.grade.CompareTo(b.grade));
                }
                return titleList;
            }
        }

        /// <summary>
        /// Index of the held title in TitleList, -1 when none is held.
        /// </summary>
        public int currentTitleIndex
        {
            get { return TitleList.FindIndex(o => o.level == currentTitle / 10 && o.grade == currentTitle % 10); }
        }

        public SysFightPointTitleVo currentTitleVo
        {
            get
            {
                int index = currentTitleIndex;
                return index < 0 ? null : TitleList[index];
            }
        }

        /// <summary>
        /// The title after the held one (the first title when none is held), null at the top.
        /// </summary>
        public SysFightPointTitleVo nextTitleVo
        {
            get
            {
                int index = currentTitleIndex + 1;
                return index < TitleList.Count ? TitleList[index] : null;
            }
        }

        /// <summary>
        /// 当前头衔的阶 (0 before any title is held)
        /// </summary>
        public uint currentOrder
        {
            get { return currentTitleVo != null ? currentTitleVo.level : 0; }
        }

        /// <summary>
        /// 当前头衔的等级 (1-5 within the order)
        /// </summary>
        public uint currentRank
        {
            get { return currentTitleVo != null ? currentTitleVo.grade : 0; }
        }

        public bool isMaxTitle
        {
            get { return nextTitleVo == null; }
        }

        /// <summary>
        /// The next title's floor is passed and its cost is in the bag.
        /// </summary>
        public bool isUpgradeAvailable
        {
            get
            {
                SysFightPointTitleVo next = nextTitleVo;
                if (next == null)
                {
                    return false;
                }
                if (next.floor != 0 && !Singleton<MysteriousPlacesMode>.Instance.IsPassed(next.floor))
                {
                    return false;
                }
                return Singleton<GoodsMode>.Instance.getGoodsCountInBag(next.goods1) >= next.goodsnum1;
            }
        }

        /// <summary>
        /// Whether title (order, rank) or a higher one is held.
        /// </summary>
        public bool IsGetTitle(uint order, uint rank)
        {
            return currentOrder > order || (currentOrder == order && currentRank >= rank);
        }

        public void UpdateRoleTitleHhhd(FightPointTitleInfoMsg_132_1 msg)
        {
            currentTitle = msg.fightPointTitle;
            UpdateMedicineTips();
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateTitleUpInfo(FightPointTitleUpMsg_132_2 msg)
        {
            currentTitle = msg.fightPointTitle;
            UpdateMedicineTips();
            DataUpdate(UPDATE_TITLE_UP);
        }

        public void UpdateRewardInfo(FightPointTitleGetRewardMsg_132_3 msg)
        {
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateMedicineInfo(FightPointTitleMedicineMsg_132_10 msg)
        {
            MedicineList = msg.medicineList;
            UpdateMedicineTips();
            DataUpdate(UPDATE_MEDICINE);
        }

        public void UpdateUseItem()
        {
            DataUpdate(UPDATE_USE_ITEM);
        }

        /// <summary>
        /// The red dot: some medicine is in the bag and below its cap for the held title.
        /// </summary>
        public void UpdateMedicineTips()
        {
            bool tips = false;
            SysFightPointTitleVo titleVo = currentTitleVo;
            if (titleVo != null && titleVo.medicine != null)
            {
                for (int i = 0; i < titleVo.medicine.Length && !tips; i++)
                {
                    uint id = titleVo.medicine[i][0];
                    PKeyValue data = MedicineList.Find(o => o.key == id);
                    uint used = data != null ? data.val : 0;
                    tips = used < titleVo.medicine[i][1] && Singleton<GoodsMode>.Instance.getGoodsCountInBag(id) > 0;
                }
            }
            ShowTips = tips;
        }
    }
}
