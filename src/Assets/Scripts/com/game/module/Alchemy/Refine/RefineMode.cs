/*
 * Holds refine data for the views. Received replies are passed on through DataUpdateWithParam or
 * DataUpdate with one of the update codes declared here, so listeners can tell refine results
 * (UPDATE_PART_INFO, 2) from add-rate refreshes (UPDATE_ADD_RATE, 1). The add-rate list from the
 * server is kept in ListAddRate for listeners to read.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;

using Assets.Scripts.com.game.consts;

using PCustomDataType;
using Proto;


namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    /// <summary>
    /// 精修
    /// </summary>
    class RefineMode : BaseMode<RefineMode>
    {
        /// <summary>
        /// 更新精修数据
        /// </summary>
        public const int RefineUpdate = 100;

        /// <summary>
        /// 单次属性刷新
        /// </summary>
        public const int UPDATE_PART_INFO = 2;

        /// <summary>
        /// 附加刷新
        /// </summary>
        public byte UPDATE_ADD_RATE = 1;

        /// <summary>
        /// 购物操作提示
        /// </summary>
        public bool AutoBuyTips = true;
        /// <summary>
        /// 是否自动门店购买
        /// </summary>
        public bool AutoBuyItem = false;

        public int GetRate(uint star)
        {
            return 0;
        }
        /// <summary>
        /// 更新精练说明
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateRefineInfo(SmeltRefineMsg_14_3 msg)
        {
            // Listeners receive the full reply as the parameter, tagged with UPDATE_PART_INFO.
            DataUpdateWithParam(UPDATE_PART_INFO, msg);
        }

        public Dictionary<PropertyConst, int> GetAttrAddByPGoods(uint equipId, PEquipPos equipPos)
        {
            Dictionary<PropertyConst, int> dicVo = new Dictionary<PropertyConst, int>();
            return dicVo;
        }


        public double GetEquipStrenPowerAdd(PGoods pGoods)
        {
            return 0;
        }

        public int GetCostMoney(uint star)
        {
            return 0;
        }

        public uint[][] GetItemCost(uint star)
        {
            return null;
        }

        internal void UpdateAddRateList(List<PKeyValue> list)
        {
            // The list reference is stored as it is. DataUpdate then signals code 1 without a
            // parameter, so listeners must read ListAddRate themselves.
            ListAddRate=list;
            DataUpdate(UPDATE_ADD_RATE);
        }

        /// <summary>
        /// Stays null until the first add-rate reply arrives through UpdateAddRateList.
        /// </summary>
        public List<PKeyValue> ListAddRate;
    }
}
